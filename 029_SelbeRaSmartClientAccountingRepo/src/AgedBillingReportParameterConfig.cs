using System;
using LANBEREX.Infrastructure.Interface.Configuration;
using System.Runtime.Serialization;

namespace SelbeRa.SmartClient.Accounting.Report
{
    [DataContract]
    class AgedBillingReportParameterConfig : BaseConfig
    {
        /// <summary>
        /// DataContractSerializer does not run this constructor, so the 7 and 30 day defaults apply
        /// only to new instances; boundaries missing from saved data stay null.
        /// </summary>
        public AgedBillingReportParameterConfig() : base()
        {
            int dateRange1 = 7;
            int dateRange2 = 30;
            DateRange1 = Convert.ToDecimal(dateRange1);
            DateRange2 = Convert.ToDecimal(dateRange2);
        }

        [DataMember]
        public bool DateRangeSelected { get; set; }

        [DataMember]
        public decimal? DateRange1 { get; set; }

        [DataMember]
        public decimal? DateRange2 { get; set; }

    }
}
