using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The anticipated disbursements report in its plainest form: the filters and period, then a line a
    /// disbursement with its matter's category and client balance.
    /// </summary>
    public class AnticipatedDisbursementsReport : AccountingListReport
    {
        public AnticipatedDisbursementsReport()
            : base("Anticipated Disbursements")
        {
        }

        public void SetData(DisbursementsReportData reportData, MattersSummaryReportData matterSummaryData)
        {
            var data = new UIAnticipatedDisbursementsReportData(reportData, matterSummaryData);
            Subtitle = Describe("From", data.PeriodStart, "To", data.PeriodEnd, "Client", data.ClientName, "Acting person", data.ActingPerson,
                "Billing statuses", data.BillingStatuses, "Accounts", data.CategoryAccounts);
            SetRows(data, "Rows");
        }
    }
}
