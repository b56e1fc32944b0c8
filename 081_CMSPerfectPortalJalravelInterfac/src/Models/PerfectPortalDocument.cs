/*
 * Holds a document read from the pdf key as a string.
 */
using Newtonsoft.Json;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    public class PerfectPortalDocument
    {
        [JsonProperty("pdf")]
        public string Pdf { get; set; }
    }
}
