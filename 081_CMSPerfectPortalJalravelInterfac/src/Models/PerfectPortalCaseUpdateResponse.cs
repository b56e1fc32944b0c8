/*
 * Reply to a case update, holding one bool per field under updates_completed.
 */
using Newtonsoft.Json;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    public class PerfectPortalCaseUpdateResponse
    {
        [JsonProperty("updates_completed")]
        public UpdatesCompleted UpdatesCompleted { get; set; }
    }

    public class UpdatesCompleted
    {
        /// <summary>
        /// CaseStatusTypeId and CustomReference match the fields sent in PerfectPortalCaseUpdate;
        /// the date and owner flags have no counterpart there.
        /// </summary>
        [JsonProperty("case_status_type_id")]
        public bool CaseStatusTypeId { get; set; }

        [JsonProperty("estimated_completion_date")]
        public bool EstimatedCompletionDate { get; set; }

        [JsonProperty("owner_guid")]
        public bool OwnerGuid { get; set; }

        [JsonProperty("custom_reference")]
        public bool CustomReference { get; set; }
    }
}
