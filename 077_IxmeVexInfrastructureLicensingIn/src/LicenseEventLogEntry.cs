using System;
using System.Runtime.Serialization;

namespace IxmeVex.Infrastructure.Licensing.Interface
{
    /// <summary>
    /// EventLog Entry
    /// </summary>
    [DataContract]
    public class LicenseEventLogEntry
    {
        /// <summary>
        /// Gets or sets the site guid.
        /// </summary>
        [DataMember]
        public Guid SiteGuid { get; set; }

        /// <summary>
        /// Gets or sets the site name.
        /// </summary>
        [DataMember]
        public String SiteName { get; set; }

        /// <summary>
        /// Gets or sets the service name.
        /// </summary>
        [DataMember]
        public String ServiceName { get; set; }

        /// <summary>
        /// Gets or sets the entry date.
        /// </summary>
        [DataMember]
        public DateTime EntryDate { get; set; }

        /// <summary>
        /// Gets or sets the entry category.
        /// </summary>
        [DataMember]
        public String Category { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        [DataMember]
        public String Message { get; set; }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        [DataMember]
        public String Data { get; set; }
    }
}
