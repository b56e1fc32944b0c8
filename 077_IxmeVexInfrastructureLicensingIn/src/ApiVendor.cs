using System;
using System.Runtime.Serialization;

namespace IxmeVex.Infrastructure.Licensing.Interface
{
    /// <summary>
    /// Links an API key with a specific vendor.
    /// </summary>
    [DataContract]
    public class ApiVendor
    {

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [DataMember]
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the API key.
        /// </summary>
        [DataMember]
        public Guid ApiKey { get; set; }

        /// <summary>
        /// Gets or sets the active.
        /// </summary>
        [DataMember]
        public bool Active { get; set; }

        /// <summary>
        /// Gets or sets the valid until date/time.
        /// </summary>
        [DataMember]
        public DateTime? ValidUntil { get; set; }

    }
}
