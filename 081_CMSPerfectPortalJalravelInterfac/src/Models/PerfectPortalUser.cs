using Newtonsoft.Json;
using System;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    /// <summary>
    /// Represents a user in PerfectPortal.
    /// </summary>
    public class PerfectPortalUser
    {
        /// <summary>
        /// The unique PerfectPortal GUID.
        /// </summary>
        [JsonProperty(PropertyName = "user_guid")]
        public Guid UserGuid { get; set; }


        /// <summary>
        /// They PerfectPortal matching property to pair users across the two systems.
        /// </summary>
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }


        /// <summary>
        /// The readable name of the user.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}
