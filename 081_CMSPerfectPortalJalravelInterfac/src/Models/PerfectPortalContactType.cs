/*
 * Pairs a Perfect Portal contact type id with its name; CaseContact.ContactTypeID uses the same
 * id.
 */
using System;
using Newtonsoft.Json;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    [Serializable]
    public class PerfectPortalContactType
    {
        [JsonProperty("contact_type_id")]
        public int ContactTypeID { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
