using IxmeVex.Accounting.Ireland.Interface;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The fees invoiced and written off report in its plainest form: the period it was run for,
    /// then a line for each row of fees invoiced and written off.
    /// </summary>
    public class FeesInvoicedWrittenOffReport : AccountingListReport
    {
        public FeesInvoicedWrittenOffReport()
            : base("Fees Invoiced and Written Off")
        {
        }

        public void SetData(FeesInvoicedWrittenOffReportData data, FeesReceivedReportCriteria criteria)
        {
            Subtitle = Describe("From", criteria.From.ToShortDateString(), "To", criteria.To.ToShortDateString());
            SetRows(data, "Rows");
        }
    }
}
