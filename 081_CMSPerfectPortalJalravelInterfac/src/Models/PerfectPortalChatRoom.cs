/*
 * Holds the pre-signed URL read from pre_signed_url.
 */
using Newtonsoft.Json;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    public class PerfectPortalChatRoom
    {
        [JsonProperty("pre_signed_url")]
        public string PreSignedUrl { get; set; }
    }
}
