using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The fee earner profitability report in its plainest form: a line for each fee earner's
    /// matter, the fees invoiced beside the time recorded.
    /// </summary>
    public class FeeEarnerProfitabilityReport : AccountingListReport
    {
        public FeeEarnerProfitabilityReport()
            : base("Fee Earner Profitability")
        {
        }

        public void SetData(FeesInvoicedTimeRecordedReportData data)
        {
            SetRows(data, "Rows");
        }
    }
}
