/*
 * Holds two layout byte arrays as data-contract members, so that both layouts of the disbursement
 * view serialize together with the base configuration.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Configuration;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [DataContract]
    internal class MatterDisbursementViewConfig : BaseConfig
    {
        public MatterDisbursementViewConfig()
        {
        }

        [DataMember]
        public byte[] DisbursementViewLayout { get; set; }
        [DataMember]
        public byte[] DisbursementSelectorViewLayout { get; set; }
    }
}
