/*
 * Sets the "Selection" integer of an Animator. Before setting it, it picks the received or
 * submitted content layer by the name of this object's parent.
 */
using UnityEngine;

public class AnimChanger : MonoBehaviour
{
    public Animator SwastikaController;
    public void RecivedButtonAnim(int AnimID)
    {
        // If the parent name matches neither, the Animator assigned in the Inspector is used as
        // is.
        if(transform.parent.name.Contains("Recevied"))
        {
            SwastikaController = GameObject.Find("Recevied Content Layer").GetComponent<Animator>();
        }
        else if (transform.parent.name.Contains("Submitted"))
        {
            SwastikaController = GameObject.Find("Submitted Content Layer").GetComponent<Animator>();
        }
        SwastikaController.SetInteger("Selection", AnimID);

    }

}
