/*
 * Holds aged-disbursements report settings as a data-contract config: one boolean flag and three
 * nullable day thresholds, which the constructor sets to 7, 30 and 60.
 */
using LANBEREX.Infrastructure.Interface.Configuration;
using System.Runtime.Serialization;

namespace SelbeRa.SmartClient.Accounting.Report
{
    [DataContract]
    internal class AgedDisbursementsReportParameterConfig : BaseConfig
    {
        /// <summary>
        /// These defaults apply only to objects created with new; DataContractSerializer skips
        /// constructors, so deserialized objects get their values from the stored members.
        /// </summary>
        public AgedDisbursementsReportParameterConfig()
        {
            var dateRange1 = 7;    //'## days:  Defaults to 7
            var dateRange2 = 30;   //'## days:  Defaults to 30
            var dateRange3 = 60;   //'## days:  Defaults to 60

            DateRange1 = dateRange1;
            DateRange2 = dateRange2;
            DateRange3 = dateRange3;
        }

        [DataMember]
        public bool DateRangeSelected { get; set; }
        [DataMember]
        public decimal? DateRange1 { get; set; }
        [DataMember]
        public decimal? DateRange2 { get; set; }
        [DataMember]
        public decimal? DateRange3 { get; set; }
    }
}
