/*
 * Backs one row in a lead list. Each frame it finds which entry of the received-leads list its row
 * stands for, and when clicked it fills the received-lead pop-up with that lead's fields. The row
 * index is the row's position among its ContentAdder's instantiated objects. That index refers to
 * the received list or to the filtered list, depending on which ContentAdder owns the row, and the
 * match to the received list is made by LinkOfReciver. Show then hands this row to
 * LeadStatusChanger, which sets the action panels from the lead's status.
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

public class LeadOptionScript2 : MonoBehaviour
{
    public Lead thisLead ;
    public SeeAndEditLead seeAndEditLead ;
    /// <summary>
    /// Index into seeAndEditLead.LeadRecieved of this row's lead; it keeps its last value, 0 at
    /// first, in any frame where no match is found.
    /// </summary>
    int SearchedResult;
    void Start()
    {
        seeAndEditLead = GameObject.Find("Canvas").GetComponent<SeeAndEditLead>();
    }

    void Update()
    {
        ContentAdder Rows = transform.parent.parent.GetComponent<ContentAdder>();
        // IndexOf gives -1 when the row's parent is not among the instantiated objects, and the
        // range check below then rejects every match.
        int Row = Rows.InstantiatedObjects.IndexOf(transform.parent.gameObject);
        // Rows of the received ContentAdder index LeadRecieved directly; any other ContentAdder is
        // taken to show FilteredLeads.
        List<Lead> Shown = Rows == seeAndEditLead.RecivedContentAdder ? seeAndEditLead.LeadRecieved : seeAndEditLead.FilteredLeads;
        for (int i = 0; i < seeAndEditLead.LeadRecieved.Count; i++)
        {
            // Example: row 2 of the filtered list whose LinkOfReciver equals that of
            // LeadRecieved[5] sets SearchedResult to 5; if links repeat, the last matching index
            // wins.
            if (Row >= 0 && Row < Shown.Count && seeAndEditLead.LeadRecieved[i].LinkOfReciver == Shown[Row].LinkOfReciver)
            {
                SearchedResult = i;
            }
        }
    }

    public void Show()
    {
        // Relies on Update having run after the lists were filled, so that SearchedResult points
        // at this row's lead.
        thisLead = seeAndEditLead.LeadRecieved[SearchedResult];
        // Renames this GameObject to the customer name, which is then stored under the "Choosen
        // One" preference key.
        name = thisLead.CustomerName;
        PlayerPrefs.SetString("Choosen One",name);
        Transform PopUp = GameObject.FindGameObjectWithTag("Recived Pop Up").transform;

        PopUp.GetChild(1).GetComponent<TextMeshProUGUI>().text = thisLead.SegmentDetails;
        PopUp.GetChild(3).GetComponent<TextMeshProUGUI>().text = thisLead.CustomerName;
        PopUp.GetChild(4).GetComponent<TextMeshProUGUI>().text = thisLead.CurrentStatus;
        // Child 7 shows the timestamp that matches the current status, with dashes turned into
        // dots and the three-space gap into a bar; a status outside the four known values leaves
        // child 7 unchanged.
        PopUp.GetChild(6).GetComponent<TextMeshProUGUI>().text = thisLead.CurrentStatus + " TimeStamp";
        if(thisLead.CurrentStatus == "Open")
        {
            PopUp.GetChild(7).GetComponent<TextMeshProUGUI>().text = thisLead.OpenTimeStamp.Replace("-",".").Replace("   "," | ");
            print(thisLead.CurrentStatus);
        }
        else if(thisLead.CurrentStatus == "Closed")
        {
            PopUp.GetChild(7).GetComponent<TextMeshProUGUI>().text = thisLead.ClosedTimeStamp.Replace("-",".").Replace("   "," | ");
            print(thisLead.CurrentStatus);
        }
        else if(thisLead.CurrentStatus == "Validated")
        {
            PopUp.GetChild(7).GetComponent<TextMeshProUGUI>().text = thisLead.ValidatedTimeStamp.Replace("-",".").Replace("   "," | ");
            print(thisLead.CurrentStatus);
        }
        else if(thisLead.CurrentStatus == "Rejected")
        {
            PopUp.GetChild(7).GetComponent<TextMeshProUGUI>().text = thisLead.RejectedTimeStamp.Replace("-",".").Replace("   "," | ");
            print(thisLead.CurrentStatus);
        }
        PopUp.GetChild(9).GetComponent<TextMeshProUGUI>().text = thisLead.UserCorporateID;
        PopUp.GetChild(11).GetComponent<TextMeshProUGUI>().text = thisLead.ReciverCorporateID;
        PopUp.GetChild(13).GetComponent<TextMeshProUGUI>().text = thisLead.ValueOfLead;
        PopUp.GetChild(15).GetComponent<TextMeshProUGUI>().text = thisLead.ProjectDetails;
        // leadChoosen must be set before LeadStatus runs, because LeadStatus reads
        // leadChoosen.thisLead.
        LeadStatusChanger statusChanger = FindObjectOfType<LeadStatusChanger>();
        statusChanger.leadChoosen = this;
        statusChanger.LeadStatus();
    }
}
