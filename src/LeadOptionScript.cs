using Models;
using Proyecto26;
using TMPro;
using UnityEngine;

public class LeadOptionScript : MonoBehaviour
{
    public Lead thisUser;
    public SeeAndEditLead seeAndEditLead;
    int SearchedResult;
    // Start is called before the first frame update
    void Start()
    {
        seeAndEditLead = GameObject.Find("Canvas").GetComponent<SeeAndEditLead>();
    }

    // Update is called once per frame
    void Update()
    {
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
        thisUser = seeAndEditLead.LeadSubmitted[SearchedResult];
        Transform Submit = GameObject.FindGameObjectWithTag("Submitted Pop Up").transform;
        Submit.GetChild(1).GetComponent<TextMeshProUGUI>().text =thisUser.SegmentDetails ;
        Submit.GetChild(3).GetComponent<TextMeshProUGUI>().text =thisUser.CustomerName ;
        Submit.GetChild(4).GetComponent<TextMeshProUGUI>().text =thisUser.CurrentStatus ;
        Submit.GetChild(7).GetComponent<TextMeshProUGUI>().text = thisUser.OpenTimeStamp.Replace("-",".").Replace("   "," | ") ;
        Submit.GetChild(9).GetComponent<TextMeshProUGUI>().text =thisUser.UserCorporateID;
        Submit.GetChild(11).GetComponent<TextMeshProUGUI>().text =thisUser.ReciverCorporateID ;
        Submit.GetChild(13).GetComponent<TextMeshProUGUI>().text =thisUser.ValueOfLead ;
        Submit.GetChild(15).GetComponent<TextMeshProUGUI>().text =thisUser.ProjectDetails;
    }

}
