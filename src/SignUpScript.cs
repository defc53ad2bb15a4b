/*
 * Steps through sign-up pages. Each frame it eases the current page toward Centre and the previous
 * one toward Left. Incrementer advances the page or, on the last page, disables Continue, starts
 * registration and shows loading.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Simple2DSlider.Example;
using Simple2DSlider;

public class SignUpScript : MonoBehaviour
{
    public Transform[] Content ;
    public Transform Centre , Left ;
    public int i ;
    public UserCreater userCreater;
    public Button ContinueButton;
    public GameObject LoadingObject;
    void Update()
    {
        // A lerp factor of 0.1 moves the page a tenth of the remaining distance each frame, so its
        // speed depends on frame rate.
        Content[i].position = Vector3.Lerp(Content[i].position,Centre.position,0.1f);
        if(i!=0)
        {
            Content[i - 1].position = Vector3.Lerp(Content[i - 1].position,Left.position,0.1f);
        }
    }
    public void Incrementer()
    {
        if (i != Content.Length-1)
        {
            i++;
        }
        else
        {
           ContinueButton.interactable = false;
            userCreater.RegisterFunction();
            LoadingObject.SetActive(true);
        }
        
    }
}
