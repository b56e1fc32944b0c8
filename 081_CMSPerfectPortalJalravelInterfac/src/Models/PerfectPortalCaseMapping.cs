/*
 * Container for a list of field mappings, each linking a PECaseType and PEField to a PPField, with
 * version and status.
 */
using System;
using System.Collections.Generic;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    public class PerfectPortalCaseMappings
    {

        public string Version { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
        public bool FatalError { get; set; }
        public List<PerfectPortalCaseMapping> CaseMappings { get; set; }

        public PerfectPortalCaseMappings()
        {
            // Strings start empty and the list empty to spare null checks, and Success starts
            // false, unlike MatterDetails.
            Version = string.Empty;
            Success = false;
            Message = string.Empty;
            CaseMappings = new List<PerfectPortalCaseMapping>();
        }
    }

    public class PerfectPortalCaseMapping
    {
        public string PECaseType { get; set; }
        public string PEField { get; set; }
        public string PPField { get; set; }
    }
}
