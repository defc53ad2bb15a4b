/*
 * Fills the submitted-lead pop-up with the details of the lead this row stands for. Each frame,
 * Update finds this row's parent in the SubmittedContentAdder list and keeps its index. Show
 * copies that lead's fields into fixed child slots of the object tagged "Submitted Pop Up".
 */
using Models;
using Proyecto26;
using TMPro;
using UnityEngine;

public class LeadOptionScript : MonoBehaviour
{
    public Lead thisLead;
    public SeeAndEditLead seeAndEditLead;
    /// <summary>
    /// Stays 0 when the parent is not found, so Show would then display the first lead.
    /// </summary>
    int SearchedResult;
    // Start is called before the first frame update
    void Start()
    {
        seeAndEditLead = GameObject.Find("Canvas").GetComponent<SeeAndEditLead>();
    }

    // Update is called once per frame
    void Update()
    {
        // A match counts only for indices below LeadSubmitted.Count, so Show's lookup stays in
        // range.
        for (int i =0; i < seeAndEditLead.LeadSubmitted.Count; i++)
        {
            if(seeAndEditLead.SubmittedContentAdder.InstantiatedObjects.IndexOf(transform.parent.gameObject) == i)
            {
                SearchedResult = i;
            }
        }
    }

    public void Show()
    {
        thisLead = seeAndEditLead.LeadSubmitted[SearchedResult];
        // The child indices must match the pop-up's layout, and children at the skipped indices
        // are left untouched.
        Transform PopUp = GameObject.FindGameObjectWithTag("Submitted Pop Up").transform;
        PopUp.GetChild(1).GetComponent<TextMeshProUGUI>().text =thisLead.SegmentDetails ;
        PopUp.GetChild(3).GetComponent<TextMeshProUGUI>().text =thisLead.CustomerName ;
        PopUp.GetChild(4).GetComponent<TextMeshProUGUI>().text =thisLead.CurrentStatus ;
        // Rewrites the stored timestamp for display, turning the dashes into dots and the three
        // spaces into " | ".
        PopUp.GetChild(7).GetComponent<TextMeshProUGUI>().text = thisLead.OpenTimeStamp.Replace("-",".").Replace("   "," | ") ;
        PopUp.GetChild(9).GetComponent<TextMeshProUGUI>().text =thisLead.UserCorporateID;
        PopUp.GetChild(11).GetComponent<TextMeshProUGUI>().text =thisLead.ReciverCorporateID ;
        PopUp.GetChild(13).GetComponent<TextMeshProUGUI>().text =thisLead.ValueOfLead ;
        PopUp.GetChild(15).GetComponent<TextMeshProUGUI>().text =thisLead.ProjectDetails;
    }

}
