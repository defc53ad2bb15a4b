/*
 * Loads the signed-in user's submitted and received leads from a REST backend and fills two lists
 * of UI rows, plus a third list filtered by status. Start clears the state and calls
 * LeadSearchFunction, which fetches the user record for the counts, sizes both ContentAdders, then
 * sends one GET per lead. Each reply appends to its list, and the Show methods fill rows only once
 * every reply of that kind has arrived. processingDone becomes 1 when both kinds are complete,
 * which LeadStatusChanger polls. ShowFilteredRecived prepares the filtered view, and Update fills
 * it when CheckerTillClean is 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Simple2DSlider.Example;
using Simple2DSlider;
using Proyecto26;
using Models;


public class SeeAndEditLead : MonoBehaviour
{
    public string UserID ;
    public List<Lead> LeadRecieved ;
    public List<Lead> LeadSubmitted ;
    public int NoRecieved;
    public int NoSubmitted;
    public TextMeshProUGUI SubmittedLeadsText;
    public TextMeshProUGUI RecivedLeadsText;
    public ContentAdder SubmittedContentAdder;
    public ContentAdder RecivedContentAdder;
    public int SubmitAdder , RecivedAdder;
    public GameObject Loading;
    public Register user ;
    public int processingDone ;
    public List<Lead> FilteredLeads ;
    public GameObject FilteredContent;
    public int CheckerTillClean;
    ContentAdder FilteredContentAdder ; 
    string FilterSubstitute;
    public Image FilterImage ;
    public AnimChanger animChanger;
    public GameObject FilterBox ;
    
    /// <summary>
    /// The ID argument is not used; leads are fetched for the current UserID.
    /// </summary>
    public void GetLeads(int ID)
    {
        LeadSearchFunction();
    }
    /// <summary>
    /// Public so that LeadStatusChanger can call it to reload after a status change.
    /// </summary>
    public void Start()
    {        
        Loading.SetActive(true);
        NoRecieved = 0;
        NoSubmitted = 0;
        SubmitAdder = 0;
        RecivedAdder = 0;
        processingDone = 0;
        for (int i = 0; i < LeadRecieved.Count; i++)
        {
            LeadRecieved.Remove(LeadRecieved[i]);
        }
        for (int i = 0; i < LeadSubmitted.Count; i++)
        {
            LeadSubmitted.Remove(LeadSubmitted[i]);
        }
        RecivedContentAdder.RemoveAllContent();
        SubmittedContentAdder.RemoveAllContent();
        // UserID comes from PlayerPrefs, so it must have been stored before this runs.
        UserID = PlayerPrefs.GetString("UserID");
        LeadSearchFunction();
    }

    void LeadSearchFunction()
    {
        // New lists replace the old ones, so replies from this load are appended to empty lists.
        LeadRecieved = new List<Lead>();
        LeadSubmitted = new List<Lead>();
        RestClient.Get<Register>("https://leads-db.example/Users/"+UserID+"/.json").Then(response=>{
            user = response;
            NoRecieved = response.NoOfLRecived;
            NoSubmitted = response.NoOfLSubmitted;
            // Rows are created before any lead arrives, one per count in the user record.
            SubmittedContentAdder.Size = NoSubmitted;
            RecivedContentAdder.Size = NoRecieved;
            SubmittedContentAdder.AddContent();
            RecivedContentAdder.AddContent();
            for (int i = 0; i < NoSubmitted; i++)
            {
                // Lead keys are 1-based: the third submitted lead is fetched as 3SubmittedLead.
                RestClient.Get<Lead>("https://leads-db.example/Leads/"+UserID+"/"+(i+1)+"SubmittedLead/.json").Then(Submitresponse=>{
                    // Replies are appended in arrival order, so LeadSubmitted[i] need not be lead
                    // i+1, and row order can differ between loads.
                    LeadSubmitted.Add(Submitresponse);
                    SubmitAdder ++;
                    // Rows are filled only when SubmitAdder equals NoSubmitted; a failed request
                    // never increments it, so the rows then stay empty and only LoadFailed hides
                    // the loading indicator.
                    ShowSubmittedLeads();
                }).Catch(LoadFailed);
            }
            for (int i = 0; i < NoRecieved; i++)
            {
                RestClient.Get<Lead>("https://leads-db.example/Leads/"+UserID+"/"+(i+1)+"RecievedLead/.json").Then(ReciveRespond=>{
                    LeadRecieved.Add(ReciveRespond);
                    RecivedAdder++;
                    ShowRecivedLeads();
                }).Catch(LoadFailed);
            }
            // With no leads at all no reply ever arrives, so completion is flagged here.
            if(NoRecieved == 0 && NoSubmitted == 0)
            {
                Loading.SetActive(false);
                processingDone = 1;
            }
            
        }).Catch(LoadFailed);
        
    }
    void LoadFailed(System.Exception error)
    {
        Loading.SetActive(false);
        print(error);
    }
    public void ShowSubmittedLeads()
    {
        // Completion is checked inside the row loop, so this method can set processingDone only
        // when there is at least one submitted lead; with none, ShowRecivedLeads sets it.
        if(SubmitAdder == NoSubmitted)
        {
            for (int i = 0; i < NoSubmitted; i++)
            {
                SubmittedContentAdder.InstantiatedObjects[i].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = LeadSubmitted[i].CustomerName;
                SubmittedContentAdder.InstantiatedObjects[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = LeadSubmitted[i].SegmentDetails;
                SubmittedContentAdder.InstantiatedObjects[i].transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = LeadSubmitted[i].CurrentStatus;
                if(RecivedAdder == NoRecieved)
                {
                    Loading.SetActive(false);
                    processingDone = 1;
                }
            }
        } 
    }
    public void ShowRecivedLeads()
    {
        if(RecivedAdder == NoRecieved)
        {
            for (int i = 0; i < NoRecieved; i++)
            {
                RecivedContentAdder.InstantiatedObjects[i].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = LeadRecieved[i].CustomerName;
                RecivedContentAdder.InstantiatedObjects[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = LeadRecieved[i].SegmentDetails;
                RecivedContentAdder.InstantiatedObjects[i].transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = LeadRecieved[i].CurrentStatus;
                if(SubmitAdder == NoSubmitted)
                {
                    Loading.SetActive(false);
                    processingDone = 1;
                }
            }
        } 
    }
    public void HideFilterRecived()
    {
        FilteredContent.SetActive(false);
    }
    /// <summary>
    /// Only resets the filtered view, its badge and its label; Update builds the filtered rows when
    /// CheckerTillClean is 1.
    /// </summary>
    public void ShowFilteredRecived(string Filter)
    {
        FilterSubstitute = Filter;
        FilteredContent.SetActive(true);
        // Looked up by name on each call; the field is then also used by Update.
        FilteredContentAdder = GameObject.Find("Filtered Recived Content").GetComponent<ContentAdder>();
        FilteredLeads.Clear();
        FilteredContentAdder.RemoveAllContent();
        FilterImage.gameObject.SetActive(true);
        // Each of the four known statuses gets its own badge colour, and any other filter keeps
        // the previous colour.
        if(FilterSubstitute == "Validated")
        {
            FilterImage.color = new Color(83f/255f,215f/255f,105f/255f);
        }
        if(FilterSubstitute == "Rejected")
        {
            FilterImage.color = new Color(217f/255f,65f/255f,65f/255f);
        }
        if(FilterSubstitute == "Closed")
        {
            FilterImage.color = new Color(0,122f/255f,1);
        }
        if(FilterSubstitute == "Open")
        {
            FilterImage.color = new Color(209f/255f,206f/255f,109f/255f);
        }
        FilterBox.SetActive(true);
        // Size starts at 0, and Update adds one per matching lead before calling AddContent.
        FilteredContentAdder.Size = 0;
        FilterBox.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Filter : "+FilterSubstitute;

    }
    void Update()
    {
        // Runs once each time the flag is set, and clears the flag at the end.
        if(CheckerTillClean == 1)
        {
            print("Oh My!");
            for (int i = 0; i < LeadRecieved.Count; i++)
            {
                if(LeadRecieved[i].CurrentStatus == FilterSubstitute)
                {
                    print("Adding");
                    FilteredLeads.Add(LeadRecieved[i]);
                    FilteredContentAdder.Size++;
                }                
            }
            FilteredContentAdder.AddContent();
            // Rows are paired with FilteredLeads by index, in the order the leads appear in
            // LeadRecieved.
            for (int i = 0; i < FilteredContentAdder.InstantiatedObjects.Count; i++)
            {
                FilteredContentAdder.InstantiatedObjects[i].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = FilteredLeads[i].CustomerName;
                FilteredContentAdder.InstantiatedObjects[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = FilteredLeads[i].SegmentDetails;
                FilteredContentAdder.InstantiatedObjects[i].transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = FilteredLeads[i].CurrentStatus;
            }
            animChanger.RecivedButtonAnim(-1);
            CheckerTillClean = 0;
        }
    }
}
