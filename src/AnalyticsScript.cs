/*
 * Mirrors the lead counts and user profile held by a SeeAndEditLead component into on-screen text.
 * It rewrites them every frame, so the labels follow whatever that component last loaded.
 */
using Proyecto26;
using TMPro;
using UnityEngine;

public class AnalyticsScript : MonoBehaviour
{
    public SeeAndEditLead SeeAndEditLead;
    public TextMeshProUGUI TotalLeads;
    public TextMeshProUGUI RecivedLeads;
    public TextMeshProUGUI SubmittedLeads;

    public TextMeshProUGUI UserName;
    public TextMeshProUGUI Department;
    public TextMeshProUGUI CoporateID;

    // Update is called once per frame
    void Update()
    {
        RecivedLeads.text = "" + SeeAndEditLead.NoRecieved;
        SubmittedLeads.text = "" + SeeAndEditLead.NoSubmitted;
        // The total is the sum of the two counts. For example, 3 submitted and 4 received show 7.
        TotalLeads.text = "" + (SeeAndEditLead.NoSubmitted + SeeAndEditLead.NoRecieved);

        UserName.text = SeeAndEditLead.user.UserName;
        Department.text = SeeAndEditLead.user.OpCo;
        // Stored IDs use "dot" in place of each period, and every "dot" is turned back before
        // display.
        CoporateID.text = SeeAndEditLead.user.UserCoorporateID.Replace("dot",".");
    }
}
