/*
 * Minimal case entry with just the numeric id and GUID, bound to the same keys PerfectPortalCase
 * uses.
 */
using Newtonsoft.Json;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    public class PerfectPortalCases
    {
        [JsonProperty("case_id")]
        public int CaseID { get; set; }

        [JsonProperty("guid")]
        public System.Guid CaseGuid { get; set; }
    }
}
