/*
 * Holds the bulk payment screen's serializable view settings: the saved layout bytes for its
 * search grid and its selection grid.
 */
using LANBEREX.Infrastructure.Interface.Configuration;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [DataContract]
    internal class BulkPaymentViewConfig : BaseConfig
    {
        public BulkPaymentViewConfig()
        {
        }

        [DataMember]
        public byte[] SearchViewLayout { get; set; }

        [DataMember]
        public byte[] SelectionViewLayout { get; set; }
    }
}
