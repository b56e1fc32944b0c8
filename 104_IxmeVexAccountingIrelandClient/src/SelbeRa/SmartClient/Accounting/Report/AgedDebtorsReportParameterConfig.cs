/*
 * Holds aged-debtors parameter settings, serialized as a data contract: a flag plus three nullable
 * decimal ranges. The constructor presets the ranges to 7, 30 and 60.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Configuration;

namespace SelbeRa.SmartClient.Accounting.Report
{
    [DataContract]
    internal class AgedDebtorsReportParameterConfig : BaseConfig
    {
        public AgedDebtorsReportParameterConfig()
        {
            int dateRangeOne = 7;
            int dateRangeTwo = 30;
            int dateRangeThree = 60;

            // Every newly built config starts with these bounds, e.g. DateRange2 is 30.
            // OnApplyMySettings relies on this when no saved config is found.
            DateRange1 = dateRangeOne;
            DateRange2 = dateRangeTwo;
            DateRange3 = dateRangeThree;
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
