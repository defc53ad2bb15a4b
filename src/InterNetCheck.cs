/*
 * Every five seconds, starting at once, requests a web page. It shows a warning object when the
 * request fails and hides it when the request succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InterNetCheck : MonoBehaviour
{
    public GameObject InternetObject;
    IEnumerator checkInternetConnection(System.Action<bool> action)
    {
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error != null)
        {
            action(false);
            InternetObject.SetActive(true);

        }
        else
        {
            action(true);
            InternetObject.SetActive(false);

        }
        www.Dispose();
    }
    void Start()
    {
       
        // InvokeRepeating finds the method by its name string, so renaming
        // ContinuosInternetChecker would stop the checks.
        InvokeRepeating("ContinuosInternetChecker", 0f, 5f);
        
    }

    private void ContinuosInternetChecker()
    {
        // The callback does nothing, so only the object toggling has an effect.
        StartCoroutine(checkInternetConnection((isConnected) =>
        {}
        ));
    }

}
