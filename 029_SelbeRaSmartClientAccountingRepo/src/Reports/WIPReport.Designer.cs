using DevExpress.XtraReports.UI;

namespace SelbeRa.SmartClient.Accounting.Report.Reports {

    public partial class WIPReport : XtraReport {
        public LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.WIPReportGrouping Grouping {
            get { return _groupMode; }
            set
            {
                this._groupMode = value;

                this.xrGroupingDescription.Text = LANBEREX.Infrastructure.Interface.EnumUtils.GetDisplayName(this._groupMode);

                SummarySection.Visible = false;
                SummaryPersonsHeaderTable.Visible = SummaryClientsHeaderTable.Visible = SummaryMattersHeaderTable.Visible = false;
                SummaryLevel1PersonsDataTable.Visible = SummaryLevel1ClientsDataTable.Visible = SummaryLevel1MattersDataTable.Visible = false;
                this.SummaryLevel1GroupHeader.GroupFields.Clear();
                MatterListingColumnHeaderLabels.Visible = false;
                PersonListingColumnHeaderLabels.Visible = false;
                Level1ListingGroupHeader.Visible = true;
                Level1ListingGroupHeader.GroupFields.Clear();
                Level2ListingGroupHeader.Visible = false;
                Level2ListingGroupHeader.GroupFields.Clear();
                Level2ListingClientsTable.Visible = Level2ListingMattersTable.Visible = false;
                Level3ListingGroupHeader.Visible = false;
                Level3ListingGroupHeader.GroupFields.Clear();
                Level3ListingMattersTable.Visible = Level3ListingEmployeesTable.Visible = false;
                DetailedListingDataHeader.Text = "Fee Earner";
                this.DetailedListingDataCell.DataBindings.Clear();
                this.DetailedListingDataCell.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.EmployeeName"));

                if (value == LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.WIPReportGrouping.ResponsiblePersonDepartmentClientMatterEmployee)
                {
                    SummaryPersonsHeaderTable.Visible = true;
                    this.SummaryLevel1PersonsHeaderLabel.DataBindings.Clear();
                    this.SummaryLevel1PersonsHeaderLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.ResponsiblePerson"));
                    SummaryLevel1GroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("ResponsiblePerson"));
                    SummaryLevel1PersonsDataTable.Visible = true;
                    this.SummaryLevel1PersonsHeaderLabel.Text = SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson;
                    this.SummaryLevel1PersonsDataLabel.DataBindings.Clear();
                    this.SummaryLevel1PersonsDataLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.ResponsiblePerson"));
                    PersonListingColumnHeaderLabels.Visible = true;
                    this.Level1ListingGroupLabel.DataBindings.Clear();
                    this.Level1ListingGroupLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.ResponsiblePerson"));
                    Level1ListingGroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("ResponsiblePerson"));
                    Level2ListingGroupHeader.Visible = true;
                    Level2ListingGroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("MatterNumber"));
                    Level2ListingMattersTable.Visible = true;
                    Level3ListingGroupHeader.Visible = false;
                }
                else if (value == LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.WIPReportGrouping.ResponsiblePersonDepartmentClientEmployee) {
                    SummaryPersonsHeaderTable.Visible = true;
                    this.SummaryLevel1PersonsHeaderLabel.DataBindings.Clear();
                    this.SummaryLevel1PersonsHeaderLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.ResponsiblePerson"));
                    SummaryLevel1GroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("ResponsiblePerson"));
                    SummaryLevel1PersonsDataTable.Visible = true;
                    this.SummaryLevel1PersonsHeaderLabel.Text = SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson;
                    this.SummaryLevel1PersonsDataLabel.DataBindings.Clear();
                    this.SummaryLevel1PersonsDataLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.ResponsiblePerson"));
                    PersonListingColumnHeaderLabels.Visible = true;
                    this.Level1ListingGroupLabel.DataBindings.Clear();
                    this.Level1ListingGroupLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.ResponsiblePerson"));
                    Level1ListingGroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("ResponsiblePerson"));
                    Level2ListingClientsTable.Visible = true;
                    Level2ListingGroupHeader.Visible = true;
                    Level2ListingGroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("ClientName"));
                    Level3ListingGroupHeader.Visible = true;
                    Level3ListingGroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("MatterNumber"));
                    Level3ListingMattersTable.Visible = true;
                    DetailedListingDataHeader.Text = "Matter";
                    this.DetailedListingDataCell.DataBindings.Clear();
                    this.DetailedListingDataCell.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.MatterNumber"));


                }
                else if (value == LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.WIPReportGrouping.ActingPersonDepartmentClientMatterEmployee) {
                    SummaryPersonsHeaderTable.Visible = true;
                    this.SummaryLevel1PersonsHeaderLabel.DataBindings.Clear();
                    this.SummaryLevel1PersonsHeaderLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.ActingPerson"));
                    SummaryLevel1GroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("ActingPerson"));
                    SummaryLevel1PersonsDataTable.Visible = true;
                    this.SummaryLevel1PersonsHeaderLabel.Text = SelbeRa.Accounting.Resources.UIResources.ActingPerson;
                    this.SummaryLevel1PersonsDataLabel.DataBindings.Clear();
                    this.SummaryLevel1PersonsDataLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.ActingPerson"));
                    PersonListingColumnHeaderLabels.Visible = true;
                    this.Level1ListingGroupLabel.DataBindings.Clear();
                    this.Level1ListingGroupLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.ActingPerson"));
                    Level1ListingGroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("ActingPerson"));
                    Level2ListingGroupHeader.Visible = true;
                    Level2ListingGroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("MatterNumber"));
                    Level2ListingMattersTable.Visible = true;
                    Level3ListingGroupHeader.Visible = false;
                }
                else if (value ==
                    LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.WIPReportGrouping.ActingPersonDepartmentClientEmployeeMatter) {
                    SummaryPersonsHeaderTable.Visible = true;
                    this.SummaryLevel1PersonsHeaderLabel.DataBindings.Clear();
                    this.SummaryLevel1PersonsHeaderLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.ActingPerson"));
                    SummaryLevel1GroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("ActingPerson"));
                    SummaryLevel1PersonsDataTable.Visible = true;
                    this.SummaryLevel1PersonsHeaderLabel.Text = SelbeRa.Accounting.Resources.UIResources.ActingPerson;
                    this.SummaryLevel1PersonsDataLabel.DataBindings.Clear();
                    this.SummaryLevel1PersonsDataLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.ActingPerson"));
                    PersonListingColumnHeaderLabels.Visible = true;
                    this.Level1ListingGroupLabel.DataBindings.Clear();
                    this.Level1ListingGroupLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.ActingPerson"));
                    Level1ListingGroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("ActingPerson"));
                    Level2ListingGroupHeader.Visible = true;
                    Level2ListingGroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("ClientName"));
                    Level2ListingClientsTable.Visible = true;
                    Level3ListingGroupHeader.Visible = true;
                    Level3ListingGroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("MatterNumber"));
                    Level3ListingMattersTable.Visible = true;
                    DetailedListingDataHeader.Text = "Matter";
                    this.DetailedListingDataCell.DataBindings.Clear();
                    this.DetailedListingDataCell.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.MatterNumber"));
                }
                else if (value == LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.WIPReportGrouping.FeesEarnerDepartmentClientEmployeeMatter) {
                    SummaryPersonsHeaderTable.Visible = true;
                    this.SummaryLevel1PersonsHeaderLabel.DataBindings.Clear();
                    this.SummaryLevel1PersonsHeaderLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.EmployeeName"));
                    SummaryLevel1GroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("EmployeeName"));
                    SummaryLevel1PersonsDataTable.Visible = true;
                    this.SummaryLevel1PersonsHeaderLabel.Text = "Fee Earner";
                    this.SummaryLevel1PersonsDataLabel.DataBindings.Clear();
                    this.SummaryLevel1PersonsDataLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.EmployeeName"));
                    PersonListingColumnHeaderLabels.Visible = true;
                    this.Level1ListingGroupLabel.DataBindings.Clear();
                    this.Level1ListingGroupLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.EmployeeName"));
                    Level1ListingGroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("EmployeeName"));
                    Level2ListingGroupHeader.Visible = true;
                    Level2ListingGroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("ClientName"));
                    Level2ListingClientsTable.Visible = true;
                    Level3ListingGroupHeader.Visible = true;
                    Level3ListingGroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("MatterNumber"));
                    Level3ListingMattersTable.Visible = true;
                    DetailedListingDataHeader.Text = "Matter";
                    this.DetailedListingDataCell.DataBindings.Clear();
                    this.DetailedListingDataCell.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.MatterNumber"));

                }
                else if (value == LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.WIPReportGrouping.FeesEarnerDepartmentClientMatterEmployee) {
                    SummaryPersonsHeaderTable.Visible = true;
                    this.SummaryLevel1PersonsHeaderLabel.DataBindings.Clear();
                    this.SummaryLevel1PersonsHeaderLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.EmployeeName"));
                    SummaryLevel1GroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("EmployeeName"));
                    SummaryLevel1PersonsDataTable.Visible = true;
                    this.SummaryLevel1PersonsHeaderLabel.Text = "Fee Earner";
                    this.SummaryLevel1PersonsDataLabel.DataBindings.Clear();
                    this.SummaryLevel1PersonsDataLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.EmployeeName"));
                    PersonListingColumnHeaderLabels.Visible = true;
                    this.Level1ListingGroupLabel.DataBindings.Clear();
                    this.Level1ListingGroupLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.EmployeeName"));
                    Level1ListingGroupHeader.GroupFields.Add(new GroupField("EmployeeName"));
                    Level2ListingGroupHeader.Visible = true;
                    Level2ListingGroupHeader.GroupFields.Add(new GroupField("MatterNumber"));
                    Level2ListingMattersTable.Visible = true;
                    Level3ListingGroupHeader.Visible = false;
                }
                else if (value == LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.WIPReportGrouping.BillingContactClient) {
                    SummaryClientsHeaderTable.Visible = true;
                    SummaryLevel1GroupHeader.GroupFields.Add(new GroupField("BillingContactName"));
                    SummaryLevel1ClientsDataTable.Visible = true;
                    this.Level1ListingGroupLabel.DataBindings.Clear();
                    this.Level1ListingGroupLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.BillingContactName"));
                    Level1ListingGroupHeader.GroupFields.Add(new GroupField("BillingContactName"));
                    Level2ListingGroupHeader.Visible = true;
                    Level2ListingGroupHeader.GroupFields.Add(new GroupField("ClientName"));
                    Level2ListingClientsTable.Visible = true;
                }
                else if (value == LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.WIPReportGrouping.BillingContactClientMatter) {
                    SummaryClientsHeaderTable.Visible = true;
                    SummaryLevel1GroupHeader.GroupFields.Add(new GroupField("BillingContactName"));
                    SummaryLevel1ClientsDataTable.Visible = true;
                    this.Level1ListingGroupLabel.DataBindings.Clear();
                    this.Level1ListingGroupLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.BillingContactName"));
                    Level1ListingGroupHeader.GroupFields.Add(new GroupField("BillingContactName"));
                    Level2ListingGroupHeader.Visible = true;
                    Level2ListingGroupHeader.GroupFields.Add(new GroupField("ClientName"));
                    Level2ListingClientsTable.Visible = true;
                    Level3ListingGroupHeader.Visible = true;
                    Level3ListingGroupHeader.GroupFields.Add(new GroupField("MatterNumber"));
                    Level3ListingMattersTable.Visible = true;
                    DetailedListingDataHeader.Text = "Matter";
                    this.DetailedListingDataCell.DataBindings.Clear();
                    this.DetailedListingDataCell.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.MatterNumber"));
                }
                else if (value == LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.WIPReportGrouping.ClientMatter) {
                    SummaryClientsHeaderTable.Visible = true;
                    SummaryLevel1GroupHeader.GroupFields.Add(new GroupField("ClientName"));
                    SummaryLevel1ClientsDataTable.Visible = true;
                    this.Level1ListingGroupLabel.DataBindings.Clear();
                    this.Level1ListingGroupLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.ClientName"));
                    Level1ListingGroupHeader.GroupFields.Add(new GroupField("ClientName"));
                    Level2ListingGroupHeader.Visible = true;
                    Level2ListingGroupHeader.GroupFields.Add(new GroupField("MatterNumber"));
                    Level2ListingMattersTable.Visible = true;
                }
                else if (value == LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.WIPReportGrouping.ClientMatterEmployee) {
                    SummaryClientsHeaderTable.Visible = true;
                    SummaryLevel1GroupHeader.GroupFields.Add(new GroupField("ClientName"));
                    SummaryLevel1ClientsDataTable.Visible = true;
                    PersonListingColumnHeaderLabels.Visible = true;
                    this.Level1ListingGroupLabel.DataBindings.Clear();
                    this.Level1ListingGroupLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.ClientName"));
                    Level1ListingGroupHeader.GroupFields.Add(new GroupField("ClientName"));
                    Level2ListingGroupHeader.Visible = true;
                    Level2ListingGroupHeader.GroupFields.Add(new GroupField("MatterNumber"));
                    Level2ListingMattersTable.Visible = true;
                    Level3ListingGroupHeader.Visible = true;
                    Level3ListingGroupHeader.GroupFields.Add(new GroupField("EmployeeName"));
                    Level3ListingEmployeesTable.Visible = true;
                } else if (value == LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.WIPReportGrouping.DepartmentPersonMatter) {
                    SummaryPersonsHeaderTable.Visible = true;
                    SummaryLevel1GroupHeader.GroupFields.Add(new GroupField("EmployeeName"));
                    SummaryLevel1PersonsDataTable.Visible = true;
                    this.SummaryLevel1PersonsHeaderLabel.Text = "Fee Earner";
                    this.SummaryLevel1PersonsDataLabel.DataBindings.Clear();
                    this.SummaryLevel1PersonsDataLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.EmployeeName"));
                    SummaryLevel2GroupHeader.Visible = false;
                    MatterListingColumnHeaderLabels.Visible = true;
                    Level1ListingGroupHeader.Visible = false;
                    Level2ListingGroupHeader.Visible = true;
                    Level2ListingGroupHeader.GroupFields.Add(new GroupField("MatterNumber"));
                    Level2ListingMattersTable.Visible = true;
                    Level3ListingGroupHeader.Visible = true;
                    Level3ListingGroupHeader.GroupFields.Add(new GroupField("EmployeeName"));
                    Level3ListingEmployeesTable.Visible = true;
                }
                else if (this.Grouping == LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.WIPReportGrouping.Client) {
                    SummaryClientsHeaderTable.Visible = true;
                    SummaryLevel1GroupHeader.GroupFields.Add(new GroupField("ClientName"));
                    SummaryLevel1ClientsDataTable.Visible = true;
                    SummaryLevel2GroupHeader.Visible = false;
                    MatterListingColumnHeaderLabels.Visible = true;
                    this.Level1ListingGroupLabel.DataBindings.Clear();
                    this.Level1ListingGroupLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.ClientName"));
                    Level1ListingGroupHeader.GroupFields.Add(new GroupField("ClientName"));
                    Level2ListingGroupHeader.Visible = true;
                    Level2ListingGroupHeader.GroupFields.Add(new GroupField("MatterNumber"));
                    Level2ListingMattersTable.Visible = true;
                }
                else if (value == LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.WIPReportGrouping.EmployeeDepartment) {
                    SummaryPersonsHeaderTable.Visible = true;
                    SummaryLevel1GroupHeader.GroupFields.Add(new GroupField("EmployeeName"));
                    SummaryLevel1PersonsDataTable.Visible = true;
                    this.SummaryLevel1PersonsHeaderLabel.Text = "Fee Earner";
                    this.SummaryLevel1PersonsDataLabel.DataBindings.Clear();
                    this.SummaryLevel1PersonsDataLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.EmployeeName"));

                    Level2ListingGroupHeader.Visible = true;
                    Level2ListingGroupHeader.GroupFields.Add(new GroupField("MatterNumber"));
                    Level2ListingMattersTable.Visible = true;

                    this.Level1ListingGroupLabel.DataBindings.Clear();
                    this.Level1ListingGroupLabel.DataBindings.Add(new XRBinding("Text", this.reportBindingSource, "Rows.EmployeeDepartmentName"));
                    Level1ListingGroupHeader.GroupFields.Add(new  DevExpress.XtraReports.UI.GroupField("EmployeeDepartmentName"));

                    Level3ListingGroupHeader.Visible = true;
                    Level3ListingGroupHeader.GroupFields.Add(new GroupField("EmployeeName"));
                    Level3ListingEmployeesTable.Visible = true;
                }
            }
        }
    }
}
