/*
 * Describes one matter linked to a Perfect Portal case, pairing local matter identifiers with the
 * portal case's integer id and GUID, creation time, status and messages.
 */
using System;
using System.Collections.Generic;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    [Serializable]
    public class MatterDetail
    {
        public MatterDetail()
        {
            // Messages starts as an empty list so callers can add to it without a null check.
            this.Messages = new List<string>();
        }

        public int MatterId { get; set; }
        public string MatterReference { get; set; }
        public string MatterType { get; set; }
        public string Name { get; set; }
        public int PerfectPortalCaseId { get; set; }
        public Guid PerfectPortalCaseGuid { get; set; }
        public DateTime Created { get; set; }
        public string CaseStatus { get; set; }
        public List<string> Messages { get; set; }
    }
}
