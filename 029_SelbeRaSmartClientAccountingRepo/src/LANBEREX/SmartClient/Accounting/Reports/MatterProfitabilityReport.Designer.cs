using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    using System.Windows.Forms;
    using DevExpress.XtraReports.UI;

    // The matter profitability report's designed layout was not shipped. In its plainest form: the header cells the
    // code captions, and for each grouping a summary section (the rows under their group's value) and a detail
    // section (each row's matter, people and category), shown as the grouping and the details option say.
    public partial class MatterProfitabilityReport
    {
        private System.ComponentModel.IContainer components;
        private BindingSource reportBindingSource;
        private MatterProfitabilityReportGroupBy _groupBy;
        private bool _showDetails;
        private XRTableCell xrTableCell51;
        private XRTableCell xrTableCell344;
        private XRTableCell xrTableCell440;
        private DetailReportBand MatterSummarySection;
        private DetailReportBand MatterDetailSection;
        private DetailReportBand EmployeeSummarySection;
        private DetailReportBand EmployeeDetailSection;
        private DetailReportBand ClientSummarySection;
        private DetailReportBand ClientDetailSection;
        private DetailReportBand CategorySummarySection;
        private DetailReportBand CategoryDetailSection;
        private DetailReportBand DepartmentSummarySection;
        private DetailReportBand DepartmentDetailSection;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.reportBindingSource = new BindingSource(this.components);
            this.xrTableCell51 = new XRTableCell { Name = "xrTableCell51" };
            this.xrTableCell344 = new XRTableCell { Name = "xrTableCell344" };
            this.xrTableCell440 = new XRTableCell { Name = "xrTableCell440" };
            var headerRow = new XRTableRow();
            headerRow.Cells.AddRange(new[] { this.xrTableCell51, this.xrTableCell344, this.xrTableCell440 });
            var headerTable = new XRTable();
            headerTable.Rows.Add(headerRow);
            var header = new ReportHeaderBand();
            header.Controls.Add(new XRLabel { Text = "Matter Profitability Report" });
            header.Controls.Add(headerTable);
            this.Bands.Add(header);
            this.MatterSummarySection = Section("MatterSummarySection", "MatterNumber");
            this.MatterDetailSection = Section("MatterDetailSection", null);
            this.EmployeeSummarySection = Section("EmployeeSummarySection", "ActingPerson");
            this.EmployeeDetailSection = Section("EmployeeDetailSection", null);
            this.ClientSummarySection = Section("ClientSummarySection", "ClientID");
            this.ClientDetailSection = Section("ClientDetailSection", null);
            this.CategorySummarySection = Section("CategorySummarySection", "MatterCategory");
            this.CategoryDetailSection = Section("CategoryDetailSection", null);
            this.DepartmentSummarySection = Section("DepartmentSummarySection", "ResponsiblePerson");
            this.DepartmentDetailSection = Section("DepartmentDetailSection", null);
            this.DataSource = this.reportBindingSource;
        }

        /// <summary>A section over the data's rows: grouped by the field (a line for each group), or a line for each row.</summary>
        private DetailReportBand Section(string name, string groupField)
        {
            var section = new DetailReportBand { Name = name, DataMember = "Rows", Visible = false };
            var band = groupField == null ? (Band)new DetailBand() : new GroupHeaderBand();
            if (groupField != null)
                ((GroupHeaderBand)band).GroupFields.Add(new GroupField(groupField));
            string[] fields = groupField == null
                ? new[] { "MatterNumber", "MatterTitle", "MatterCategory", "ResponsiblePerson", "ActingPerson" }
                : new[] { groupField };
            foreach (string field in fields)
            {
                var label = new XRLabel();
                label.DataBindings.Add(new XRBinding("Text", null, "Rows." + field));
                band.Controls.Add(label);
            }
            section.Bands.Add(band);
            this.Bands.Add(section);
            return section;
        }
    }
}
