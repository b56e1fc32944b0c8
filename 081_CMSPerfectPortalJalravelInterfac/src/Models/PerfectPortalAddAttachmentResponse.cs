/*
 * Response to an attachment request: the attachment GUID and a pre-signed URL, whose JSON key is
 * camel case unlike most keys here.
 */
using System;
using Newtonsoft.Json;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    [Serializable]
    public class PerfectPortalAddAttachmentResponse
    {
        [JsonProperty("attachment_guid")]
        public Guid AttachmentGuid { get; set; }

        [JsonProperty("preSignedUrl")]
        public string PreSignedUrl { get; set; }
    }
}
