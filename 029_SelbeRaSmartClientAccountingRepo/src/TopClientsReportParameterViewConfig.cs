/*
 * Serializable settings pairing a flag for whether a selected count applies with an optional count
 * value, both persisted as data members.
 */
using LANBEREX.Infrastructure.Interface.Configuration;
using System.Runtime.Serialization;

namespace SelbeRa.SmartClient.Accounting.Report
{
    [DataContract]
    class TopClientsReportParameterViewConfig : BaseConfig
    {
        public TopClientsReportParameterViewConfig()
        {
            // Only new instances get this default, because DataContractSerializer skips
            // constructors when deserializing.
            SelectedCountEnabled = false;
        }

        [DataMember]
        public bool SelectedCountEnabled { get; set; }

        [DataMember]
        public int? SelectedCount { get; set; }
    }
}
