/*
 * Holds the saved layouts of the matter search grid and the selection grid as byte arrays,
 * serialized as data members alongside the base configuration.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Configuration;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [DataContract]
    internal class InvoiceSelectMatterViewConfig : BaseConfig
    {
        [DataMember]
        public byte[] SearchViewLayout { get; set; }

        [DataMember]
        public byte[] SelectionViewLayout { get; set; } 
    }
}
