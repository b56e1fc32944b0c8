using System;
using System.Runtime.Serialization;

namespace IxmeVex.Infrastructure.Licensing.Interface
{

    /// <summary>
    /// Class represents a license (it's signed).
    /// </summary>
    [DataContract]
    public class LicenseDataSet
    {

        /// <summary>
        /// Gets or sets the SiteID associated with the license.
        /// </summary>
        [DataMember]
        public Guid SiteID { get; set; }

        /// <summary>
        /// Gets or sets the name of the ILicenseProcessor associated with the license.
        /// </summary>
        [DataMember]
        public String ServiceName { get; set; }


        /// <summary>
        /// Gets or sets the effective date of the License.
        /// </summary>
        [DataMember]
        public DateTime IssuedOn { get; set; }

        /// <summary>
        /// Gets or sets the date the License expires.
        /// </summary>
        [DataMember]
        public DateTime ExpiresOn { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the license has been suspended.
        /// </summary>
        [DataMember]
        public bool Suspended { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the license is data's violation checking is suspended.
        /// </summary>
        [DataMember]
        public bool DoNotDeny { get; set; }

        /// <summary>
        /// Gets or sets the License Message.
        /// </summary>
        [DataMember]
        public String LicenseData { get; set; }

        /// <summary>
        /// Gets or sets the Timestamp shared by all licenses of this site.
        /// </summary>
        [DataMember]
        public Byte[] Timestamp { get; set; }
    }
}
