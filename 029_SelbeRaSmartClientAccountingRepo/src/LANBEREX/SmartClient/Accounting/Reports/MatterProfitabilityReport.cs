using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    using DevExpress.XtraReports.UI;

    /// <summary>
    /// Matter profitability report.
    /// </summary>
    public partial class MatterProfitabilityReport : XtraReport
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MatterProfitabilityReport"/> class.
        /// </summary>
        public MatterProfitabilityReport()
        {
            this.InitializeComponent();

            this.xrTableCell51.Text = SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson + ":";
            this.xrTableCell344.Text = SelbeRa.Accounting.Resources.UIResources.ActingPerson + ":";
            // Unlike the two labels above, this resource text may already end with a colon, so one
            // is appended only when it is missing, avoiding a doubled colon.
            this.xrTableCell440.Text = SelbeRa.Accounting.Resources.UIResources.ClientPartner.EndsWith(":")
                ? SelbeRa.Accounting.Resources.UIResources.ClientPartner
                : SelbeRa.Accounting.Resources.UIResources.ClientPartner + ":";
        }

        /// <summary>
        /// Sets the grouping.
        /// </summary>
        /// <param name="groupBy">The group by.</param>
        public void SetGrouping(MatterProfitabilityReportGroupBy groupBy)
        {
            // Stored so the ShowDetails setter knows which group's detail section to show. This
            // method turns the chosen group's detail section back on whatever ShowDetails holds,
            // so set ShowDetails after calling it. A value matching none of the five groupings
            // hides every section.
            this._groupBy = groupBy;

            // ensure visibility
            this.MatterDetailSection.Visible = this.MatterSummarySection.Visible = groupBy == MatterProfitabilityReportGroupBy.Matter;
            this.EmployeeDetailSection.Visible = this.EmployeeSummarySection.Visible = groupBy == MatterProfitabilityReportGroupBy.FeeEarner;
            this.ClientDetailSection.Visible = this.ClientSummarySection.Visible = groupBy == MatterProfitabilityReportGroupBy.Client;
            this.CategoryDetailSection.Visible = this.CategorySummarySection.Visible = groupBy == MatterProfitabilityReportGroupBy.MatterCategory;
            this.DepartmentDetailSection.Visible = this.DepartmentSummarySection.Visible = groupBy == MatterProfitabilityReportGroupBy.Department;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show details.
        /// </summary>
        /// <value><c>true</c> if [show details]; otherwise, <c>false</c>.</value>
        public bool ShowDetails
        {
            get
            {
                return this._showDetails;
            }

            set
            {
                this._showDetails = value;

                // Only the current grouping's detail section can become visible. Summary sections
                // keep the state SetGrouping gave them.
                this.MatterDetailSection.Visible = this._groupBy == MatterProfitabilityReportGroupBy.Matter & value;
                this.EmployeeDetailSection.Visible = this._groupBy == MatterProfitabilityReportGroupBy.FeeEarner & value;
                this.ClientDetailSection.Visible = this._groupBy == MatterProfitabilityReportGroupBy.Client & value;
                this.CategoryDetailSection.Visible = this._groupBy == MatterProfitabilityReportGroupBy.MatterCategory & value;
                this.DepartmentDetailSection.Visible = this._groupBy == MatterProfitabilityReportGroupBy.Department & value;
            }
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void SetData(MatterProfitabilityReportData data)
        {
            this.reportBindingSource.DataSource = data;
            // Pages are built from the band visibility at this moment, so grouping and ShowDetails
            // must be set before this call.
            this.CreateDocument();
        }

        /// <summary>
        /// Called when [save components].
        /// </summary>
        /// <param name="e">The <see cref="DevExpress.XtraReports.UI.SaveComponentsEventArgs"/> instance containing the event data.</param>
        protected override void OnSaveComponents(SaveComponentsEventArgs e)
        {
            base.OnSaveComponents(e);
            // The saved layout holds the data type, not the loaded instance. This replaces the
            // data SetData assigned, so SetData must be called again before the next build.
            this.reportBindingSource.DataSource = typeof(MatterProfitabilityReportData);
            e.Components.Add(this.reportBindingSource);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
