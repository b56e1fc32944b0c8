using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using SelbeRa.SmartClient.Accounting.Report.Controllers;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>
    /// The matter summary in its plainest form (see <see cref="AccountingListReport"/>): a line for each matter's
    /// account summary, under a table of the balance columns' titles (WIP and fees), of which the combined ledger
    /// view drops the fees column and retitles the WIP column.
    /// </summary>
    public class MatterSummaryReport : AccountingListReport
    {
        public MatterSummaryReport()
            : base("Matter Summary Report")
        {
            var titles = new XRTableRow { Name = "xrTableRow6" };
            titles.Cells.Add(new XRTableCell { Name = "xrTableCell38", Text = "WIP Balance" });
            titles.Cells.Add(new XRTableCell { Name = "xrTableCell16", Text = "Fees Balance" });
            var wip = new XRTableRow { Name = "xrTableRow1" };
            wip.Cells.Add(new XRTableCell { Name = "xrTableCell12", Text = "Fees" });
            var totals = new XRTableRow { Name = "xrTableRow2" };
            totals.Cells.Add(new XRTableCell { Name = "xrTableCell13", Text = "Fees" });
            var table = new XRTable();
            table.Rows.Add(titles);
            table.Rows.Add(wip);
            table.Rows.Add(totals);
            var header = new PageHeaderBand();
            header.Controls.Add(table);
            Bands.Add(header);
        }

        public void SetData(MattersReportCriteria criteria, UIMatterSummaryReportData data)
        {
            Subtitle = string.Join(", ", new[] { data.ClientName, data.DivisionName, data.MatterCategory }).Trim(' ', ',');
            SetRows(data, "MatterSummaries");
        }
    }
}
