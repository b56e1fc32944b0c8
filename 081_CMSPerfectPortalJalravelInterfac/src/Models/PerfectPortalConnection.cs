/*
 * Result of a connection check: api, version, connection and authenticated_user are bound from
 * JSON, while ErrorMessage and Success carry no JsonProperty and match only keys named like the
 * properties.
 */
using System;
using Newtonsoft.Json;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    [Serializable]
    public class PerfectPortalConnection
    {
        [JsonProperty("api")]
        public string Api { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("connection")]
        public string Connection { get; set; }

        [JsonProperty("authenticated_user")]
        public string AuthenticatedUser { get; set; }

        public string ErrorMessage { get; set; }
        public bool Success { get; set; }
    }
}
