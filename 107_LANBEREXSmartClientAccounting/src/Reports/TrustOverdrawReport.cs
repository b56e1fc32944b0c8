using DevExpress.XtraReports.UI;
using LANBEREX.SmartClient.BusinessCore.Reports;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>
    /// The trust overdraws in their plainest form: the journal and period, then a line an entry
    /// that overdrew a ledger; the balance column's heading is the cell "xrTableCell11".
    /// </summary>
    public class TrustOverdrawReport : BusinessCoreListReport
    {
        public TrustOverdrawReport()
            : base("Trust Overdraw", "TransactionDate", "MatterNumber", "ClientName", "ReferenceNumber", "Description", "Amount", "RunningBalance")
        {
            var heading = new XRTable();
            var row = new XRTableRow();
            row.Cells.Add(new XRTableCell { Text = "Balance", Name = "xrTableCell11" });
            heading.Rows.Add(row);
            var header = new PageHeaderBand();
            header.Controls.Add(heading);
            Bands.Add(header);
        }

        public void SetData(TrustOverdrawReportData data)
        {
            Subtitle = string.Format("{0} {1}  {2:d} - {3:d}", data.JournalName, data.AccountNames, data.PeriodStart, data.PeriodEnd);
            SetRows(data, "Entries");
        }
    }
}
