/*
 * Holds one lead in fourteen string fields, status and timestamps included; [Serializable] makes
 * Engine.Fill create a component's public Lead field with empty strings.
 */
using System;

namespace Models
{
    [Serializable]
    public class Lead
    {
        public string LinkOfSubmitter;
        public string LinkOfReciver;
        public string UserCorporateID;
        public string ReciverCorporateID;
        public string CustomerName;
        public string ProjectName;
        public string ProjectDetails;
        public string ValueOfLead;
        public string SegmentDetails;
        public string CurrentStatus;
        public string OpenTimeStamp;
        public string ClosedTimeStamp;
        public string ValidatedTimeStamp;
        public string RejectedTimeStamp;
    }
}
