/*
 * Carries aged debtors report options from the parameter view to AgedDebtorsReportController,
 * which sends SearchCriteria to the service and copies Grouping, ShowInvoiceListing and
 * ShowComment onto the report.
 */
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using SelbeRa.SmartClient.Accounting.Report.Controllers;

namespace SelbeRa.SmartClient.Accounting.Report.ReportParameterEntities
{
    public class AgedDebtorsReportParameter
    {
        public AgedDebtorsReportCriteria SearchCriteria { get; set; }
        public AgedDebtorsReportController.GroupByProperty Grouping { get; set; }
        public AgedDebtorsReportData ReportData { get; set; }
        public bool ShowInvoiceListing { get; set; }
        public bool ShowComment { get; set; }
    }
}
