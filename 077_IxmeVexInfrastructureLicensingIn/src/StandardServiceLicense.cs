using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Infrastructure.Licensing.Interface
{
    /// <summary>
    /// Standard service license definition for services which specifies the number of users allowed
    /// and the API vendor keys allowed.
    /// </summary>
    [DataContract]
    public class StandardServiceLicense
    {
       
        /// <summary>
        /// Gets or sets the SiteID associated with the license.
        /// </summary>
        [DataMember]
        public Guid SiteID { get; set; }

        /// <summary>
        /// Gets or sets the name of the site associated with the license.
        /// </summary>
        [DataMember]
        public String SiteName { get; set; }


        /// <summary>
        /// Gets or sets the description of the service license.
        /// </summary>
        [DataMember]
        public String Description { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of concurrent users before restricting access to the service.
        /// </summary>
        [DataMember]
        public int? MaxConcurrentUsers { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of users before restricting access to the service.
        /// </summary>
        [DataMember]
        public int? MaxUsers { get; set; }

        /// <summary>
        /// Gets the api vendors key restrictions (series of vendor/key pairs)
        /// </summary>
        [DataMember]
        public List<ApiVendor> ApiVendors { get; set; } = new List<ApiVendor>();


        /// <summary>
        /// Gets or sets the unique client identifier
        /// </summary>
        [DataMember]
        public int ClientID { get; set; }
    }
}
