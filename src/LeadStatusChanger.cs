/*
 * Changes the status of the lead chosen in the received-lead pop-up and keeps the pop-up's action
 * panels in step with that status. Validated, Rejected and ClosedFunction each stamp the lead and
 * write it with two chained PUTs, first to the submitter's copy and then to the receiver's. They
 * then restart SeeAndEditLead's reload and raise CheckProcessing. Update waits until the reload
 * reports processingDone, then refreshes the pop-up text from CurrentLead and re-applies
 * LeadStatus. leadChoosen has to be set, as LeadOptionScript2.Show does, before any of these run.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Simple2DSlider.Example;
using Simple2DSlider;
using Proyecto26;
using Models;

public class LeadStatusChanger : MonoBehaviour
{
    public LeadOptionScript2 leadChoosen ;
    public SeeAndEditLead seeAndEditLead;
    public AnimChanger animChanger;
    public GameObject UnClosed ;
    public GameObject Closed;
    public GameObject Edit;
    public Lead CurrentLead ;
    /// <summary>
    /// Is 1 while a status change waits for the reload to finish; Update clears it after refreshing
    /// the pop-up once.
    /// </summary>
    int CheckProcessing ;
    void Update()
    {
        // seeAndEditLead.Start sets processingDone to 0 before reloading, so this fires only after
        // the reloaded lists have been shown.
        if(CheckProcessing == 1 && seeAndEditLead.processingDone == 1)
        {
            Transform PopUp = GameObject.FindGameObjectWithTag("Recived Pop Up").transform;

            PopUp.GetChild(1).GetComponent<TextMeshProUGUI>().text = CurrentLead.SegmentDetails;
            PopUp.GetChild(3).GetComponent<TextMeshProUGUI>().text = CurrentLead.CustomerName;
            PopUp.GetChild(4).GetComponent<TextMeshProUGUI>().text = CurrentLead.CurrentStatus;
            // Child 7 gets OpenTimeStamp here whatever the new status is.
            PopUp.GetChild(7).GetComponent<TextMeshProUGUI>().text = CurrentLead.OpenTimeStamp.Replace("-",".").Replace("   "," | ");
            PopUp.GetChild(9).GetComponent<TextMeshProUGUI>().text = CurrentLead.UserCorporateID;
            PopUp.GetChild(11).GetComponent<TextMeshProUGUI>().text = CurrentLead.ReciverCorporateID;
            PopUp.GetChild(13).GetComponent<TextMeshProUGUI>().text = CurrentLead.ValueOfLead;
            PopUp.GetChild(15).GetComponent<TextMeshProUGUI>().text = CurrentLead.ProjectDetails;
            LeadStatus();
            CheckProcessing = 0;
        }
        
    }
    public void Validated()
    {
        CurrentLead = leadChoosen.thisLead;
        // The format is day-month-two-digit-year with dashes, three spaces, then
        // hour-minute-second with dashes; the pop-up later rewrites the dashes as dots and the gap
        // as a bar.
        CurrentLead.ValidatedTimeStamp = System.DateTime.Now.ToString("dd-MM-yy   HH-mm-ss");
        CurrentLead.CurrentStatus = "Validated";
        // The receiver copy is written only after the submitter PUT resolves, so if the first
        // request fails, neither the second PUT nor the reload runs.
        RestClient.Put<Lead>(CurrentLead.LinkOfSubmitter,CurrentLead).Then(SubmitRespond=>{
            RestClient.Put<Lead>(CurrentLead.LinkOfReciver,CurrentLead).Then(ReciveRespond=>{
                // Start reloads both lead lists from scratch, and CheckProcessing, set in the same
                // callback, makes Update wait for that reload.
                seeAndEditLead.Start();
                animChanger.RecivedButtonAnim(-1);
                CheckProcessing =1 ; Edit.SetActive(false); UnClosed.SetActive(true); Closed.SetActive(false);
            });
        });
    }
    public void Rejected()
    {
        CurrentLead = leadChoosen.thisLead;
        CurrentLead.RejectedTimeStamp = System.DateTime.Now.ToString("dd-MM-yy   HH-mm-ss");
        CurrentLead.CurrentStatus = "Rejected";
        RestClient.Put<Lead>(CurrentLead.LinkOfSubmitter,CurrentLead).Then(SubmitRespond=>{
            RestClient.Put<Lead>(CurrentLead.LinkOfReciver,CurrentLead).Then(ReciveRespond=>{
                seeAndEditLead.Start();
                animChanger.RecivedButtonAnim(-1);
                // Rejected only hides Edit here; UnClosed and Closed are set later by LeadStatus,
                // called from Update.
                CheckProcessing =1 ; Edit.SetActive(false);
            });
        });
    }
    public void ClosedFunction()
    {
        CurrentLead = leadChoosen.thisLead;
        CurrentLead.ClosedTimeStamp = System.DateTime.Now.ToString("dd-MM-yy   HH-mm-ss");
        CurrentLead.CurrentStatus = "Closed";
        RestClient.Put<Lead>(CurrentLead.LinkOfSubmitter,CurrentLead).Then(SubmitRespond=>{
            RestClient.Put<Lead>(CurrentLead.LinkOfReciver,CurrentLead).Then(ReciveRespond=>{
                seeAndEditLead.Start();
                animChanger.RecivedButtonAnim(-1);
                CheckProcessing =1 ; Edit.SetActive(false); UnClosed.SetActive(false); Closed.SetActive(true);
            });
        });
    }
    /// <summary>
    /// Maps status to panels: Open shows Edit, Closed shows Closed, Validated shows UnClosed and
    /// Rejected shows none. Any other status leaves the panels as they are, and nothing happens
    /// when no lead is chosen.
    /// </summary>
    public void LeadStatus()
    {
        if(leadChoosen != null)
        {
            if(leadChoosen.thisLead.CurrentStatus == "Open")
            {
                Edit.SetActive(true);
                Closed.SetActive(false);
                UnClosed.SetActive(false);
            }
            else if(leadChoosen.thisLead.CurrentStatus == "Closed")
            {
                Edit.SetActive(false);
                Closed.SetActive(true);
                UnClosed.SetActive(false);
            }
            else if(leadChoosen.thisLead.CurrentStatus == "Validated")
            {
                Edit.SetActive(false);
                Closed.SetActive(false);
                UnClosed.SetActive(true);
            }
            else if(leadChoosen.thisLead.CurrentStatus == "Rejected")
            {
                Edit.SetActive(false);
                Closed.SetActive(false);
                UnClosed.SetActive(false);
            }
        }
    }
}
