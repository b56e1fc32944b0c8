/*
 * Holds the office receipt view's layout as a byte array that data contract serialization can save
 * and restore.
 */
using LANBEREX.Infrastructure.Interface.Configuration;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [DataContract]
    class OfficeReceiptViewConfig : BaseConfig
    {
        public OfficeReceiptViewConfig()
        {
        }

        /// <summary>
        /// Under DataContract, only members marked DataMember are serialized, so removing this
        /// attribute would drop the layout.
        /// </summary>
        [DataMember]
        public byte[] OfficeReceiptViewLayout { get; set; }
    }
}
