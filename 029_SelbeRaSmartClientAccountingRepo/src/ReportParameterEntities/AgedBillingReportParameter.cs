/*
 * Carries aged billing report search criteria, the grouping that the controller assigns to the
 * report, and report data.
 */
using LANBEREX.Accounting.Interface.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.ReportParameterEntities
{
    public class AgedBillingReportParameter
    {
        public AgedBillingReportCriteria SearchCriteria { get; set; }
        public AgedBillingReportGrouping Grouping { get; set; }
        public AgedBillingReportData ReportData { get; set; }
    }
}
