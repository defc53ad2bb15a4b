/*
 * Each frame, colours this Text white while its parent's Toggle is on and black otherwise, so the
 * parent must have a Toggle and this object a Text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DanielLochner.Assets.SimpleScrollSnap
{
    public class FileSelected : MonoBehaviour
    {

        // Update is called once per frame
        void Update()
        {
            if (transform.parent.GetComponent<Toggle>().isOn)
            {
                GetComponent<Text>().color = Color.white;
            }
            else
            {
                GetComponent<Text>().color = Color.black;
            }
        }
    }
}
