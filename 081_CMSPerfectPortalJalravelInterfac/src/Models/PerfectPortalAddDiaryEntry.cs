/*
 * JSON body for a diary entry on a case, with description, content, who made the update and a list
 * of file GUIDs.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    [Serializable]
    public class PerfectPortalAddDiaryEntry
    {
        [JsonProperty("description")]
        public string description { get; set; }

        [JsonProperty("content")]
        public string content { get; set; }

        /// <summary>
        /// send_to_client is an int, not a bool, so it is written as a number in the JSON.
        /// </summary>
        [JsonProperty("send_to_client")]
        public int send_to_client { get; set; }

        [JsonProperty("update_by")]
        public Guid update_by { get; set; }

        [JsonProperty("files")]
        public List<Guid> files { get; set; }
    }
}
