using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The Irish matter summary in its plainest form: the client, division and category it was run for,
    /// then a line for each matter's account summary.
    /// </summary>
    public class MatterSummaryReport : AccountingListReport
    {
        public MatterSummaryReport()
            : base("Matter Summary Report")
        {
        }

        public void SetData(IrishMattersReportCriteria criteria, UIMatterBillingReportData data)
        {
            Subtitle = string.Join(", ", new[] { data.ReportData.ClientName, data.ReportData.DivisionName, data.ReportData.MatterCategory }).Trim(' ', ',');
            SetRows(data, "MatterSummaries");
        }
    }
}
