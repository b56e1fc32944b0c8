/*
 * Key stage types: a stage with its completion state, the body for updating a stage, and the
 * update's reply.
 */
using Newtonsoft.Json;
using System;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    public class PerfectPortalCaseKeyStage
    {
        [JsonProperty("key_stage_id")]
        public int KeyStageID { get; set; }

        [JsonProperty("key_stage_guid")]
        public Guid KeyStageGuid { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("completed")]
        public bool Completed { get; set; }

        /// <summary>
        /// CompletedDate is a nullable long and UpdateDate a long, so dates travel as numbers, not
        /// DateTime.
        /// </summary>
        [JsonProperty("completed_date")]
        public long? CompletedDate { get; set; }
    }

    public class PerfectPortalCaseKeyStageUpdate
    {
        [JsonProperty("update_by")]
        public Guid UpdatedBy { get; set; }

        [JsonProperty("update_date")]
        public long UpdateDate { get; set; }
    }

    public class PerfectPortalCaseKeyStageUpdateResponse
    {
        /// <summary>
        /// Completed here is a string, while the key stage's Completed is a bool.
        /// </summary>
        [JsonProperty("completed")]
        public string Completed { get; set; }
    }
}
