using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The office, client and controlled monies control reports in their plainest form: the title the
    /// controller gives, the opening and closing balances, then a line for each transaction.
    /// </summary>
    public class OfficeClientControlReport : AccountingListReport
    {
        public OfficeClientControlReport()
            : base("Control Report")
        {
        }

        public void SetData(string title, ControlReportData data)
        {
            var uiData = new UIControlReportData(data);
            Title = title;
            Subtitle = Describe("Opening balance", uiData.OpeningBalance, "Closing balance", uiData.ClosingBalance);
            SetRows(uiData, "Transactions");
        }
    }
}
