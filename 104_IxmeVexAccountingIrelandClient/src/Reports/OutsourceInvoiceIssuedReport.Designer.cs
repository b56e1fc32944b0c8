using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    // The outsource invoice issued report's designed layout was not shipped. In its plainest form: the title, the
    // letterhead and the options the report was run with, then the invoice lines in one of three sections (a line
    // an invoice item; or under each fee earner; or under each department), as the grouping says, and the control
    // accounts' totals.
    public partial class OutsourceInvoiceIssuedReport
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mattersBindingSource = new BindingSource(this.components);
            this.xrLetterhead = new XRSubreport { Name = "xrLetterhead" };
            this.ReportHeader = new ReportHeaderBand();
            this.ReportHeader.Controls.Add(new XRLabel { Text = "Invoices Issued" });
            this.ReportHeader.Controls.Add(this.xrLetterhead);
            foreach (string field in new[] { "From", "To", "Client", "Matter", "FeeEarner", "WorkType", "Department", "ClientLabel" })
                this.ReportHeader.Controls.Add(Line(field));
            this.Bands.Add(this.ReportHeader);
            this.DetailReport = Section("DetailReport", "Rows", null);
            this.GroupByFeeEarnerReport = Section("GroupByFeeEarnerReport", "Rows", "FeeEarner");
            this.GroupByDepartmentReport = Section("GroupByDepartmentReport", "Rows", "Department");
            this.AccountSummaryReport = Section("AccountSummaryReport", "AccountRows", null);
            this.GroupByFeeEarnerReport.Visible = this.GroupByDepartmentReport.Visible = false;
            this.DataSource = this.mattersBindingSource;
        }

        /// <summary>A line of the data's field.</summary>
        private static XRLabel Line(string field)
        {
            var label = new XRLabel();
            label.DataBindings.Add(new XRBinding("Text", null, field));
            return label;
        }

        /// <summary>A section over the member's rows, under their group's value where a field is named: a line of each row's values.</summary>
        private DetailReportBand Section(string name, string member, string groupField)
        {
            var section = new DetailReportBand { Name = name, DataMember = member };
            if (groupField != null)
            {
                var header = new GroupHeaderBand();
                header.GroupFields.Add(new GroupField(groupField));
                header.Controls.Add(Line(member + "." + groupField));
                section.Bands.Add(header);
            }
            var detail = new DetailBand();
            string[] fields = member == "AccountRows"
                ? new[] { "AccountCode", "Amount" }
                : new[] { "InvoiceDate", "InvoiceNumber", "ClientName", "MatterNumber", "MatterName", "FeeEarner", "WorkType", "Department", "Fees", "Disbursements", "CostRecovery", "VAT", "Total" };
            foreach (string field in fields)
                detail.Controls.Add(Line(member + "." + field));
            section.Bands.Add(detail);
            this.Bands.Add(section);
            return section;
        }
    }
}
