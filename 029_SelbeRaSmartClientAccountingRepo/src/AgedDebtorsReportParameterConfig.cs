using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Configuration;

namespace SelbeRa.SmartClient.Accounting.Report
{
    /// <summary>
    /// This holds the user's remembered choices for the age limits and whether they are
    /// switched on. It is stored through SaveViewConfig and read back through GetViewConfig, so
    /// only members marked DataMember persist.
    /// </summary>
    [DataContract]
    public class AgedDebtorsReportParameterConfig : BaseConfig
    {
        /// <summary>
        /// These defaults match the designer values of the four spin edits, so a first run
        /// looks the same whether or not config is applied.
        /// </summary>
        public AgedDebtorsReportParameterConfig()
        {
            DateRange1 = 7;
            DateRange2 = 30;
            DateRange3 = 60;
            DateRange4 = 90;
        }

        /// <summary>
        /// This defaults to false, so age brackets stay off until a user turns them on and runs
        /// the report.
        /// </summary>
        [DataMember]
        public bool DateRangeSelected { get; set; }

        [DataMember]
        public decimal? DateRange1 { get; set; }

        [DataMember]
        public decimal? DateRange2 { get; set; }

        [DataMember]
        public decimal? DateRange3 { get; set; }

        [DataMember]
        public decimal? DateRange4 { get; set; }
    }
}
