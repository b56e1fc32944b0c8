/*
 * Holds recovery rates report options: fee earner WIP, billing and collection criteria, a grouping
 * taken from the enum nested in RecoveryRatesReportController, and report data.
 */
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using SelbeRa.SmartClient.Accounting.Report.Controllers;

namespace SelbeRa.SmartClient.Accounting.Report.ReportParameterEntities
{
    public class RecoveryRatesReportParameter
    {
        public FeeEarnerWIPBillingCollectionReportCriteria SearchCriteria { get; set; }
        public RecoveryRatesReportController.GroupByProperty Grouping { get; set; }
        public RecoveryRatesReportData ReportData { get; set; }
    }
}
