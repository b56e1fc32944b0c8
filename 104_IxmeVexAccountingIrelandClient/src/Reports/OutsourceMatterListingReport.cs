using DevExpress.XtraReports.UI;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The matter listing in its plainest form: the filters it was run with, the control balance summary
    /// where it is shown, a table of the column titles, the first row's cells and the totals (the control
    /// balance and client balance columns, which the combined ledger view drops, and the client balance
    /// title, which it renames), then a line for each matter.
    /// </summary>
    public class OutsourceMatterListingReport : AccountingListReport
    {
        public OutsourceMatterListingReport()
            : base("Matter Listing Report")
        {
            var titles = new XRTableRow { Name = "xrTableRow1" };
            titles.Cells.Add(new XRTableCell { Name = "xrTableCell38", Text = "Client Balance" });
            titles.Cells.Add(new XRTableCell { Name = "xrTableCell12", Text = "Control Balance" });
            var cells = new XRTableRow { Name = "xrTableRow2" };
            cells.Cells.Add(new XRTableCell { Name = "xrTableCell13", Text = "Control Balance" });
            var totals = new XRTableRow { Name = "xrTableRow6" };
            totals.Cells.Add(new XRTableCell { Name = "xrTableCell16", Text = "Control Balance" });
            var table = new XRTable();
            table.Rows.Add(titles);
            table.Rows.Add(cells);
            table.Rows.Add(totals);
            var header = new PageHeaderBand();
            header.Controls.Add(table);
            Bands.Add(header);
        }

        /// <summary>Whether the VAT not recharged and the control balance are shown under the filters.</summary>
        public bool DisplayControlBalanceSummary { get; set; } = true;

        public void SetData(IrishMattersReportCriteria criteria, OutsourceMatterListingReportData data)
        {
            Title = data.ReportTitle;
            Subtitle = Describe("Balances as at", data.BalancesAsAt, "Client", data.Client, "Matter statuses", data.MatterStatuses,
                "Division", data.Division, "Department", data.Department, "Fee earner", data.FeeEarner,
                "Responsible person", data.ResponsiblePerson, "Client partner", data.ClientPartner, "Work type", data.WorkType,
                "Client labels", data.ClientLabels, "Matter labels", data.MatterLabels);
            if (DisplayControlBalanceSummary)
                Subtitle += "; " + Describe("VAT not recharged", data.VATNotRecharged, "Control balance", data.ControlBalance);
            SetRows(data, "Rows");
        }
    }
}
