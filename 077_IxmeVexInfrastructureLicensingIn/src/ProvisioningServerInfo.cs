using System;
using System.Runtime.Serialization;

namespace IxmeVex.Infrastructure.Licensing.Interface
{
    /// <summary>
    /// Details of the provisioning server.
    /// </summary>
    [DataContract]
    public class ProvisioningServerInfo
    {

        /// <summary>
        /// Gets or sets the name of the site.
        /// </summary>
        [DataMember]
        public string Name { get; set; }


        /// <summary>
        /// Gets or sets the provisioning site guid.
        /// </summary>
        [DataMember]
        public Guid SiteID { get; set; }


        /// <summary>
        /// Gets or sets the shared secret.
        /// </summary>
        [DataMember]
        public String Secret { get; set; }

        /// <summary>
        /// Gets or sets the URL for the licensing and logging services.
        /// </summary>
        [DataMember]
        public String ServicesURL { get; set; }

    }
}
