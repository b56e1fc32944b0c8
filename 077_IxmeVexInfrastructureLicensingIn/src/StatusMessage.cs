using System;
using System.Runtime.Serialization;

namespace IxmeVex.Infrastructure.Licensing.Interface
{
    /// <summary>
    /// Status message reported by a site to the licensing server.
    /// </summary>
    [DataContract] 
    public class StatusMessage
    {

        /// <summary>
        /// Gets or sets the The site id.
        /// </summary>
        [DataMember]
        public string SiteId { get; set; }

        /// <summary>
        /// Gets or sets the name of the site.
        /// </summary>
        [DataMember]
        public string SiteName { get; set; }

        /// <summary>
        /// Gets or sets The reporting client's jurisdictional region.
        /// </summary>
        [DataMember]
        public string SiteRegion { get; set; }

        /// <summary>
        /// Gets or sets the Machine name.
        /// </summary>
        [DataMember]
        public string MachineName { get; set; }

        /// <summary>
        /// Gets or sets the status data as a JSON string.
        /// </summary>
        [DataMember]
        public string StatusData { get; set; }

        /// <summary>
        /// Gets or sets the Date and time of the event.
        /// </summary>
        [DataMember]
        public string EventTime { get; set; }

        /// <summary>
        /// Gets or sets the Logging message.
        /// </summary>
        [DataMember]
        public String Message { get; set; }

        

    }
}
