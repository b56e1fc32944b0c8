using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The outstanding invoices report in its plainest form: a line for each invoice still owed.
    /// </summary>
    public class OustandingInvoicesReport : AccountingListReport
    {
        public OustandingInvoicesReport()
            : base("Outstanding Invoices")
        {
        }

        public void SetData(OutstandingInvoicesReportData data)
        {
            SetRows(data, "Rows");
        }
    }
}
