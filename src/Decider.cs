/*
 * Routes startup to the sign-up or home scene by a saved "Sign Up Done" flag.
 */
using UnityEngine;

public class Decider : MonoBehaviour
{
    private void Awake()
    {
        // A missing key reads as 0, so a first run goes to sign-up, and values other than 0 or 1
        // load neither scene.
        if(PlayerPrefs.GetInt("Sign Up Done")== 0)
        {

            UnityEngine.SceneManagement.SceneManager.LoadScene("Sign Up");


        }
        else if (PlayerPrefs.GetInt("Sign Up Done") == 1)
        {

            UnityEngine.SceneManagement.SceneManager.LoadScene("Home new");

        }
    }
}
