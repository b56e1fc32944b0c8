/*
 * JSON body for updating a case: a status type id plus a custom reference wrapped in its own
 * object, so it serializes as {"reference": ...} under custom_reference.
 */
using Newtonsoft.Json;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    public class PerfectPortalCaseUpdate
    {
        [JsonProperty("case_status_type_id")]
        public int CaseStatusTypeId { get; set; }

        [JsonProperty("custom_reference")]
        public CustomReference CustomReference { get; set; }
    }

    public class CustomReference
    {
        [JsonProperty("reference")]
        public string Reference { get; set; }
    }
}
