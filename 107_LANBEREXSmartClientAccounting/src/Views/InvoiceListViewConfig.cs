using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Configuration;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Persisted layout state for the invoice list, one grid layout for each place the list is shown, raw bytes serialized
    /// through the data contract.
    /// </summary>
    [DataContract]
    internal class InvoiceListViewConfig : BaseConfig
    {
        [DataMember]
        public byte[] SelectorInvoiceViewLayout { get; set; }

        [DataMember]
        public byte[] ManagementInvoiceViewLayout { get; set; }

        [DataMember]
        public byte[] MatterInvoiceViewLayout { get; set; }

        [DataMember]
        public byte[] ClientInvoiceViewLayout { get; set; }
    }
}
