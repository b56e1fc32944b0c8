/*
 * Stores the aged cost recoveries report's serializable parameters: a flag for whether date ranges
 * were selected and three nullable decimal day limits.
 */
using LANBEREX.Infrastructure.Interface.Configuration;
using System.Runtime.Serialization;

namespace SelbeRa.SmartClient.Accounting.Report
{

    [DataContract]
    class AgedCostRecoveriesReportParameterConfig : BaseConfig
    {

        public AgedCostRecoveriesReportParameterConfig()
        {
            // New instances start with limits of 7, 30 and 60 days; each int converts implicitly
            // to decimal? on assignment.
            int firstDays = 7;
            int secondDays = 30;
            int thirdDays = 60;
            DateRange1 = firstDays;
            DateRange2 = secondDays;
            DateRange3 = thirdDays;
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
