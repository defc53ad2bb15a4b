using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Simple2DSlider.Example;
using Simple2DSlider;
using Proyecto26;
using Models;

public class LeadOptionScript2 : MonoBehaviour
{
    public Lead thisUser ;
    public SeeAndEditLead seeAndEditLead ;
    int SearchedResult;
    void Start()
    {
        seeAndEditLead = GameObject.Find("Canvas").GetComponent<SeeAndEditLead>();
    }

    void Update()
    {
        ContentAdder Rows = transform.parent.parent.GetComponent<ContentAdder>();
        int Row = Rows.InstantiatedObjects.IndexOf(transform.parent.gameObject);
        List<Lead> Shown = Rows == seeAndEditLead.RecivedContentAdder ? seeAndEditLead.LeadRecieved : seeAndEditLead.FilteredLeads;
        for (int i = 0; i < seeAndEditLead.LeadRecieved.Count; i++)
        {
            if (Row >= 0 && Row < Shown.Count && seeAndEditLead.LeadRecieved[i].LinkOfReciver == Shown[Row].LinkOfReciver)
            {
                SearchedResult = i;
            }
        }
    }

    public void Show()
    {
        thisUser = seeAndEditLead.LeadRecieved[SearchedResult];
        name = thisUser.CustomerName;
        PlayerPrefs.SetString("Choosen One",name);
        Transform PopUp = GameObject.FindGameObjectWithTag("Recived Pop Up").transform;

        PopUp.GetChild(1).GetComponent<TextMeshProUGUI>().text = thisUser.SegmentDetails;
        PopUp.GetChild(3).GetComponent<TextMeshProUGUI>().text = thisUser.CustomerName;
        PopUp.GetChild(4).GetComponent<TextMeshProUGUI>().text = thisUser.CurrentStatus;
        PopUp.GetChild(6).GetComponent<TextMeshProUGUI>().text = thisUser.CurrentStatus + " TimeStamp";
        if(thisUser.CurrentStatus == "Open")
        {
            PopUp.GetChild(7).GetComponent<TextMeshProUGUI>().text = thisUser.OpenTimeStamp.Replace("-",".").Replace("   "," | ");
            print(thisUser.CurrentStatus);
        }
        else if(thisUser.CurrentStatus == "Closed")
        {
            PopUp.GetChild(7).GetComponent<TextMeshProUGUI>().text = thisUser.ClosedTimeStamp.Replace("-",".").Replace("   "," | ");
            print(thisUser.CurrentStatus);
        }
        else if(thisUser.CurrentStatus == "Validated")
        {
            PopUp.GetChild(7).GetComponent<TextMeshProUGUI>().text = thisUser.ValidatedTimeStamp.Replace("-",".").Replace("   "," | ");
            print(thisUser.CurrentStatus);
        }
        else if(thisUser.CurrentStatus == "Rejected")
        {
            PopUp.GetChild(7).GetComponent<TextMeshProUGUI>().text = thisUser.RejectedTimeStamp.Replace("-",".").Replace("   "," | ");
            print(thisUser.CurrentStatus);
        }
        PopUp.GetChild(9).GetComponent<TextMeshProUGUI>().text = thisUser.UserCorporateID;
        PopUp.GetChild(11).GetComponent<TextMeshProUGUI>().text = thisUser.ReciverCorporateID;
        PopUp.GetChild(13).GetComponent<TextMeshProUGUI>().text = thisUser.ValueOfLead;
        PopUp.GetChild(15).GetComponent<TextMeshProUGUI>().text = thisUser.ProjectDetails;
        LeadStatusChanger thisScript = FindObjectOfType<LeadStatusChanger>();
        thisScript.leadChoosen = GetComponent<LeadOptionScript2>();
        thisScript.LeadStatus();
    }
}
