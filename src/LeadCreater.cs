/*
 * Creates a lead from the current user to a chosen receiver through a chain of REST calls. It
 * raises the sender's submitted count and the receiver's received count by one each. It then
 * writes the same lead under both users at paths numbered by those new counts. Each step starts
 * only after the previous one succeeds, and a failure stops the chain and hides the loading
 * indicator while earlier writes stay in place. IDs in request paths use "dot" in place of each
 * period.
 */
using Models;
using Proyecto26;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LeadCreater : MonoBehaviour
{
    /// <summary>
    /// A single Lead object reused for every submission, with its fields overwritten each time.
    /// </summary>
    public Lead NewLead = new Lead();
    public GetTest getTest;

    /// <summary>
    /// The receiver ID in "dot" form, as used in request paths.
    /// </summary>
    string ReciverString;
    public string UserID;
    public string ReciverID;
    /// <summary>
    /// The counts after raising them, which also number the lead paths: a count raised from 4 to 5
    /// stores the lead under 5SubmittedLead.
    /// </summary>
    int OldLeadSubmitted, OldLeadRecieved;
    public TextMeshProUGUI ReciverAddress;
    public TextMeshProUGUI CustomerName;
    public TextMeshProUGUI ProjectName;
    public TextMeshProUGUI ProjectDetails;
    public TextMeshProUGUI ProjectValue;

    public TextMeshProUGUI SegmentDetails;
    public GameObject Loading;
    public AnimationController animationController;
    private void Awake()
    {
        // Read once here, so the sender ID stays fixed for this object's life.
        UserID = PlayerPrefs.GetString("UserID");

    }

    public void ChangeReciver(int ID)
    {
        // ID indexes the list GetTest loaded, so it must be below splitString.Length.
        ReciverAddress.text = getTest.splitString[ID];
        ReciverString = ReciverAddress.text;
        // The field shows periods, and CreateLead converts them back.
        ReciverAddress.text = ReciverAddress.text.Replace("dot", ".");
    }

    public void StatusChecker()
    { 
        // With no receiver chosen, the field's first sibling image turns red and nothing is sent.
        if(ReciverAddress.text == "")
        {
            ReciverAddress.transform.parent.transform.GetChild(0).GetComponent<Image>().color = Color.red;
        }
        else
        {
            Loading.SetActive(true);
            ReciverAddress.transform.parent.transform.GetChild(0).GetComponent<Image>().color = Color.white;
            CreateLead();
        }
    }

    public void CreateLead()
    {
        // Periods become "dot" again, so an ID shown as a.b is requested as adotb.
        ReciverString = ReciverAddress.text.Replace(".", "dot");
        print(UserID);
        print(ReciverString);
        print("https://leads-db.example/Users/" + UserID + "/.json");
        RestClient.Get<Register>("https://leads-db.example/Users/" + UserID + "/.json").Then(response =>
        {
            // The whole user record is read, its count raised and the record written back by Put.
            OldLeadSubmitted = response.NoOfLSubmitted;
            OldLeadSubmitted += 1;
            response.NoOfLSubmitted = OldLeadSubmitted;

            RestClient.Put("https://leads-db.example/Users/" + UserID + "/.json", response)
            .Then(RefreshedResponseSubmit => {
                print(RefreshedResponseSubmit.Text);
            
            
            
            RestClient.Get<Register>("https://leads-db.example/Users/" + ReciverString + "/.json").Then(Reciverresponse =>
            {
                // The same read, raise and write for the receiver's received count.
                OldLeadRecieved = Reciverresponse.NoOfLRecived;
                OldLeadRecieved += 1;
                Reciverresponse.NoOfLRecived = OldLeadRecieved;

                RestClient.Put("https://leads-db.example/Users/" + ReciverString + "/.json", Reciverresponse)
                .Then(RefreshedResponseRecived => {
                    print(RefreshedResponseRecived.Text);
                    // These links record the two paths LeadSubmitter writes the lead to.
                    NewLead.LinkOfSubmitter = "https://leads-db.example/Leads/" + UserID + "/" + OldLeadSubmitted + "SubmittedLead/.json";
                    NewLead.LinkOfReciver = "https://leads-db.example/Leads/" + ReciverString + "/" + OldLeadRecieved + "RecievedLead/.json";
                    NewLead.UserCorporateID = UserID;
                    NewLead.ReciverCorporateID = ReciverString;
                    NewLead.CustomerName = CustomerName.text;
                    NewLead.ProjectName = ProjectName.text;
                    NewLead.ProjectDetails = ProjectDetails.text;
                    NewLead.ValueOfLead = ProjectValue.text;
                    NewLead.SegmentDetails = SegmentDetails.text;
                    NewLead.CurrentStatus = "Open";
                    // The pattern is day-month-year, three spaces, then hour-minute-second.
                    // LeadOptionScript turns the dashes into dots and the spaces into " | ".
                    NewLead.OpenTimeStamp = DateTime.Now.ToString("dd-MM-yy   HH-mm-ss");
                    print(NewLead);
                    LeadSubmitter();
                }).Catch(LeadFailed);


            }).Catch(LeadFailed);
            }).Catch(LeadFailed);
        }).Catch(LeadFailed);


    }

    public void LeadSubmitter()
    {
        // Writes the sender's copy first, then the receiver's. The form is cleared and the add
        // panel sent away only after both writes succeed.
        RestClient.Put("https://leads-db.example/Leads/" + UserID + "/" + OldLeadSubmitted + "SubmittedLead/.json", NewLead)
        .Then(LeadSubmittion => {
            print(LeadSubmittion.Text);
            RestClient.Put("https://leads-db.example/Leads/" + ReciverString + "/" + OldLeadRecieved + "RecievedLead/.json", NewLead)
        .Then(LeadReciverSub => {
            Loading.SetActive(false);
            ReciverAddress.text = "";
            CustomerName.text = "";
            ProjectName.text = "";
            ProjectDetails.text = "";
            ProjectValue.text = "";
            SegmentDetails.text = "";
            // AnimPoint 10 slides AddContent to DownBack.
            animationController.AnimPoint = 10;

            print(LeadReciverSub.Text);
        }).Catch(LeadFailed);
        }).Catch(LeadFailed);
    }

    /// <summary>
    /// The failure handler shared by every step of the chain.
    /// </summary>
    void LeadFailed(Exception error)
    {
        Loading.SetActive(false);
        print(error);
    }

}
