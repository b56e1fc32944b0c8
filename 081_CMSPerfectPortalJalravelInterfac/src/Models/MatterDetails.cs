/*
 * Result envelope for a batch of MatterDetail items, with overall success and fatal-error flags,
 * messages and a version string.
 */
using System;
using System.Collections.Generic;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    [Serializable]
    public class MatterDetails
    {
        public MatterDetails()
        {
            // A new result starts as successful with no fatal error and empty lists, so code that
            // finds a failure must set Success to false.
            this.Success = true;
            this.Messages = new List<string>();
            this.FatalError = false;
            this.Details = new List<MatterDetail>();
        }

        public bool Success { get; set; }
        public List<string> Messages { get; set; }
        public bool FatalError { get; set; }
        public List<MatterDetail> Details { get; set; }
        public string PerfectPortalVersion { get; set; }
    }
}
