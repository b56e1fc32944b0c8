/*
 * Settings for reaching Perfect Portal: enable flag, endpoint, credentials, optional DaysSince and
 * PEIdentifier, and the case mappings as one string.
 */
using System;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    public class PerfectPortalConfig
    {
        public bool Enabled { get; set; }
        public string Endpoint { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int? DaysSince { get; set; }
        public Guid? PEIdentifier { get; set; }
        public string CaseMappings { get; set; }
    }
}
