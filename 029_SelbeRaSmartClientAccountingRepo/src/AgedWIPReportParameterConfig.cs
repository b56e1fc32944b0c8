/*
 * Stores the aged WIP report's parameter settings as a data contract: a flag for whether a date
 * range is selected, and three nullable decimal range values.
 */
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Interface.Configuration;

namespace SelbeRa.SmartClient.Accounting.Report
{
    [DataContract]
    class AgedWIPReportParameterConfig : BaseConfig
    {
        public AgedWIPReportParameterConfig()
        {
            // New instances start with the ranges 7, 30 and 60, while a stored config may leave
            // any of them null.
            var date1 = 7;
            var date2 = 30;
            var date3 = 60;
            this.DateRange1 = date1;
            this.DateRange2 = date2;
            this.DateRange3 = date3;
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
