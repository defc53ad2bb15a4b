/*
 * Exports the received or submitted leads of a SeeAndEditLead component to a CSV file in
 * persistent storage, then asks the platform to open it. Each public entry point copies its lead
 * list into parallel column lists, sets the file name and calls StoreFile. StoreFile writes one
 * header row plus one row per index. The column lists are shared, so each export replaces the
 * previous one's data.
 */
using Proyecto26;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;

public class CSVCreater : MonoBehaviour
{
    public SeeAndEditLead SeeAndEditLead;
    /// <summary>
    /// Rows gathered by the last export, taken from the count field rather than from the lead
    /// list's length.
    /// </summary>
    public int Entries;
    /// <summary>
    /// Twelve column lists filled in step, where index i of each belongs to the same lead.
    /// StoreFile needs them all to be at least as long as SrNo.
    /// </summary>
    public List<string> SrNo = new List<string>();
    public List<string> CustomerName = new List<string>();
    public List<string> SegmentDetails = new List<string>();
    public List<string> ProjectName = new List<string>();
    public List<string> SenderCoporateID = new List<string>();
    public List<string> ReciverCoporateID = new List<string>();
    public List<string> CurrentStatus = new List<string>();
    public List<string> OpenTimeStamp = new List<string>();
    public List<string> ClosedTimeStamp = new List<string>();
    public List<string> ValidatedTimeStamp = new List<string>();
    public List<string> RejectedTimeStamp = new List<string>();
    public List<string> ProjectDetails = new List<string>();

    string FileName;

    public void RecivedInputData()
    {
        // Entries comes from NoRecieved, so LeadRecieved must hold at least that many items or the
        // indexing below throws.
        Entries = SeeAndEditLead.NoRecieved;
        // Clearing first keeps rows from an earlier export out of this file.
        SrNo.Clear();
        CustomerName.Clear();
        SegmentDetails.Clear();
        ProjectName.Clear();
        SenderCoporateID.Clear();
        ReciverCoporateID.Clear();
        CurrentStatus.Clear();
        OpenTimeStamp.Clear();
        ClosedTimeStamp.Clear();
        ValidatedTimeStamp.Clear();
        RejectedTimeStamp.Clear();
        ProjectDetails.Clear();

        for (int i=0; i < Entries; i++)
        {
            // Serial numbers start at 1, so the third lead gets "3".
            SrNo.Add("" + (i + 1));
            CustomerName.Add(SeeAndEditLead.LeadRecieved[i].CustomerName);
            SegmentDetails.Add(SeeAndEditLead.LeadRecieved[i].SegmentDetails);
            ProjectName.Add(SeeAndEditLead.LeadRecieved[i].ProjectName);
            // Sender and receiver IDs are turned back from "dot" form to periods for the sheet.
            SenderCoporateID.Add(SeeAndEditLead.LeadRecieved[i].UserCorporateID.Replace("dot", "."));
            ReciverCoporateID.Add(SeeAndEditLead.LeadRecieved[i].ReciverCorporateID.Replace("dot", "."));
            CurrentStatus.Add(SeeAndEditLead.LeadRecieved[i].CurrentStatus);
            OpenTimeStamp.Add(SeeAndEditLead.LeadRecieved[i].OpenTimeStamp);
            ClosedTimeStamp.Add(SeeAndEditLead.LeadRecieved[i].ClosedTimeStamp);
            ValidatedTimeStamp.Add(SeeAndEditLead.LeadRecieved[i].ValidatedTimeStamp);
            RejectedTimeStamp.Add(SeeAndEditLead.LeadRecieved[i].RejectedTimeStamp);
            ProjectDetails.Add(SeeAndEditLead.LeadRecieved[i].ProjectDetails);
        }

        // FileName must be set before StoreFile, because getPath reads it.
        FileName = "RecivedFile.csv";
        StoreFile();
    }

    public void SubmittedInputData()
    {
        // Same gathering as RecivedInputData, but from LeadSubmitted and NoSubmitted.
        Entries = SeeAndEditLead.NoSubmitted;
        SrNo.Clear();
        CustomerName.Clear();
        SegmentDetails.Clear();
        ProjectName.Clear();
        SenderCoporateID.Clear();
        ReciverCoporateID.Clear();
        CurrentStatus.Clear();
        OpenTimeStamp.Clear();
        ClosedTimeStamp.Clear();
        ValidatedTimeStamp.Clear();
        RejectedTimeStamp.Clear();
        ProjectDetails.Clear();

        for (int i = 0; i < Entries; i++)
        {
            SrNo.Add("" + (i + 1));
            CustomerName.Add(SeeAndEditLead.LeadSubmitted[i].CustomerName);
            SegmentDetails.Add(SeeAndEditLead.LeadSubmitted[i].SegmentDetails);
            ProjectName.Add(SeeAndEditLead.LeadSubmitted[i].ProjectName);
            SenderCoporateID.Add(SeeAndEditLead.LeadSubmitted[i].UserCorporateID.Replace("dot", "."));
            ReciverCoporateID.Add(SeeAndEditLead.LeadSubmitted[i].ReciverCorporateID.Replace("dot", "."));
            CurrentStatus.Add(SeeAndEditLead.LeadSubmitted[i].CurrentStatus);
            OpenTimeStamp.Add(SeeAndEditLead.LeadSubmitted[i].OpenTimeStamp);
            ClosedTimeStamp.Add(SeeAndEditLead.LeadSubmitted[i].ClosedTimeStamp);
            ValidatedTimeStamp.Add(SeeAndEditLead.LeadSubmitted[i].ValidatedTimeStamp);
            RejectedTimeStamp.Add(SeeAndEditLead.LeadSubmitted[i].RejectedTimeStamp);
            ProjectDetails.Add(SeeAndEditLead.LeadSubmitted[i].ProjectDetails);
        }

        FileName = "SubmittedFile.csv";
        StoreFile();
    }


    /// <summary>
    /// Writes the current column lists to the file path. The StreamWriter constructor replaces any
    /// existing file of that name.
    /// </summary>
    void StoreFile()
    {
        string path = getPath();

        StreamWriter writer = new StreamWriter(path);
        // The header's column order must match the concatenation order of each row below, and the
        // Department column receives the SegmentDetails values.
        writer.WriteLine("Sr.No,Customer Name,Department,Project Name,Sender CoporateID,Reciver CoporateID,Current Status,Open TimeStamp,Closed TimeStamp,Validated TimeStamp,Rejected TimeStamp,Project Details");
        // The row count follows SrNo.
        for (int i=0; i < SrNo.Count; i++)
        {
            // Serial numbers are written unescaped because they hold only digits.
            writer.WriteLine(SrNo[i] + "," + Escape(CustomerName[i]) + "," + Escape(SegmentDetails[i]) + "," + Escape(ProjectName[i]) + "," + Escape(SenderCoporateID[i]) + "," + Escape(ReciverCoporateID[i]) + "," + Escape(CurrentStatus[i]) + "," + Escape(OpenTimeStamp[i]) + "," + Escape(ClosedTimeStamp[i]) + "," + Escape(ValidatedTimeStamp[i]) + "," + Escape(RejectedTimeStamp[i]) + "," + Escape(ProjectDetails[i]));
        }

        // Flushing and closing before OpenContent puts the whole file on disk before another app
        // reads it.
        writer.Flush();
        writer.Close();
        AndroidContentOpenerWrapper.OpenContent(path);
        print(path);
    }

    /// <summary>
    /// For example, the field say "hi", ok becomes "say ""hi"", ok". Null and plain fields pass
    /// through unchanged, and a null concatenates as empty text.
    /// </summary>
    string Escape(string field)
    {
        // A field with a comma, quote or line break goes in quotes, with its quotes doubled.
        return field != null && field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + field.Replace("\"", "\"\"") + "\"" : field;
    }

    string getPath()
    {
        // The file lands directly in Application.persistentDataPath, e.g. <persistent
        // path>/RecivedFile.csv.
        return Path.Combine(Application.persistentDataPath, FileName);
    }
}
