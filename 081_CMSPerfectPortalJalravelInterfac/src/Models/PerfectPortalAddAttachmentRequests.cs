/*
 * Request body for adding attachments: a wrapper whose "file" array lists each file's name, size
 * and type, with JSON keys fixed by JsonProperty.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    [Serializable]
    public class PerfectPortalAddAttachmentRequests
    {
        [JsonProperty("file")]
        public List<PerfectPortalAddAttachmentRequest> file { get; set; }
    }

    [Serializable]
    public class PerfectPortalAddAttachmentRequest
    {
        [JsonProperty("name")]
        public string name { get; set; }

        /// <summary>
        /// size is a long, so values beyond the int range are accepted.
        /// </summary>
        [JsonProperty("size")]
        public long size { get; set; }

        [JsonProperty("type")]
        public string type { get; set; }
    }
}
