/*
 * Registers a user from three text fields by writing a Register record under the corporate ID. On
 * success, it reads the shared comma-separated user list, appends that ID and writes the list
 * back. Once that write succeeds, it saves the ID locally and opens the home scene.
 */
using Proyecto26;
using System.Collections.Generic;
using UnityEngine;
using Models;
using TMPro;
using System;

public class UserCreater : MonoBehaviour
{
    public TextMeshProUGUI Username;
    public TextMeshProUGUI CoporateID;
    public TextMeshProUGUI CoOp;

    public string PresentList;

    public void RegisterFunction()
    {
        // Every dot becomes the text "dot", so "a.b" turns into "adotb"; this same form is both
        // the record key and the list entry.
        string CiD = CoporateID.text.Replace(".", "dot");
        Register newUser = new Register();
        newUser.UserName = Username.text.Replace(".", "dot");
        newUser.UserCoorporateID = CiD;
        newUser.OpCo = CoOp.text.Replace(".", "dot");
        newUser.NoOfLRecived = 0;
        newUser.NoOfLSubmitted = 0;
        RestClient.Put("https://leads-db.example/Users/" + Uri.EscapeDataString(CiD) + "/.json", newUser).Then(response =>
        {
            CheckAndRegisterDatabase(CiD);

        }).Catch(RegisterFailed);
    }
   private void CheckAndRegisterDatabase(string NewRegisterer)
    {
        RestClient.Get<UserList>("https://leads-db.example/UserList//.json").Then(res =>
        {
            PresentList = res.List;
            UserList NewList = new UserList();
            // An existing list "u1,u2" with the new ID "u3" becomes "u1,u2,u3".
            NewList.List = PresentList + "," + NewRegisterer;
            RestClient.Put("https://leads-db.example/UserList//.json", NewList).Then(response =>
            {
                PlayerPrefs.SetString("UserID", NewRegisterer);
                PlayerPrefs.SetInt("Sign Up Done", 1);
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Home new");
            }).Catch(response =>
            {
                print("Error!");
                print("https://leads-db.example/UserList/.json");
                RegisterFailed(response);
            });
        }).Catch(RegisterFailed);
        }

    // Hides the loading and lets Continue be tapped again, to register once more.
    void RegisterFailed(Exception error)
    {
        print(error);
        SignUpScript signUpScript = FindObjectOfType<SignUpScript>();
        signUpScript.LoadingObject.SetActive(false);
        signUpScript.ContinueButton.interactable = true;
    }
    
}
