using System.Linq;

namespace SelbeRa.SmartClient.Accounting.Report.Views {
    
    
    [Microsoft.Practices.CompositeUI.SmartParts.SmartPartAttribute()]
    public class InvoiceIssuedReportParameterView : LANBEREX.SmartClient.BusinessCore.Views.ReportParameterView {
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.BindingSource divisionBindingSource;
        
        private DevExpress.XtraEditors.LabelControl labelControl2;
        
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        
        private DevExpress.XtraEditors.CheckEdit actingCheckEdit;
        
        private DevExpress.XtraEditors.ButtonEdit actingButtonEdit;
        
        private DevExpress.XtraEditors.CheckEdit respPersonCheckEdit;
        
        private DevExpress.XtraEditors.ButtonEdit employeeButtonEdit;
        
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        
        private DevExpress.XtraEditors.PanelControl panelControl1;
        
        private DevExpress.XtraEditors.DateEdit invoiceDateFromDateEdit;
        
        private DevExpress.XtraEditors.DateEdit invoiceDateToDateEdit;
        
        private DevExpress.XtraEditors.CheckEdit excludeReversalsCheckEdit;
        
        private DevExpress.XtraEditors.ComboBoxEdit groupingComboBoxEdit;
        
        private DevExpress.XtraEditors.LabelControl labelControl1;
        
        private DevExpress.XtraEditors.LabelControl labelControl3;
        
        private DevExpress.XtraEditors.LabelControl labelControl4;
        
        private LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl matterLabelFilterUserControl1;
        
        public InvoiceIssuedReportParameterView() {
            this.InitializeComponent();
            respPersonCheckEdit.DataBindings.Add("Checked", employeeButtonEdit, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            actingCheckEdit.DataBindings.Add("Checked", actingButtonEdit, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            clientCheckEdit.DataBindings.Add("Checked", clientButtonEdit, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            groupingComboBoxEdit.Properties.Items.Clear();
            groupingComboBoxEdit.Properties.Items.AddRange(new object[] {
                    "Specified By Template",
                    SelbeRa.Accounting.Resources.UIResources.ActingPerson + ", then by Client",
                    SelbeRa.Accounting.Resources.UIResources.ActingPerson + ", then by Matter",
                    "Billing Contact, then by Matter",
                    SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson + ", then by Client",
                    SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson + ", then by Matter",
                    "Client, then by Matter"});
            groupingComboBoxEdit.EditValue = SelbeRa.Accounting.Resources.UIResources.ActingPerson + ", then by Client";
            actingCheckEdit.Properties.Caption = SelbeRa.Accounting.Resources.UIResources.ActingPerson + ":";
            respPersonCheckEdit.Properties.Caption = SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson + ":";
        }

        protected override void OnLoad(System.EventArgs e) {
            base.OnLoad(e);
            if (!this.DesignMode) {
                LANBEREX.SmartClient.BusinessCore.Views.ClientSelector clientSelector = new LANBEREX.SmartClient.BusinessCore.Views.ClientSelector(clientButtonEdit);
                WorkItem.Items.Add(clientSelector);
                LANBEREX.SmartClient.BusinessCore.Views.EmployeeSelector respPersonSelector = new LANBEREX.SmartClient.BusinessCore.Views.EmployeeSelector(employeeButtonEdit);
                WorkItem.Items.Add(respPersonSelector);
                LANBEREX.SmartClient.BusinessCore.Views.EmployeeSelector actingPersonSelector = new LANBEREX.SmartClient.BusinessCore.Views.EmployeeSelector(actingButtonEdit);
                WorkItem.Items.Add(actingPersonSelector);
                System.Collections.Generic.IList<LANBEREX.Infrastructure.Domain.Division> divisions = new LANBEREX.Infrastructure.Domain.Division[1].Concat(BusinessCoreService.FindDivisions(null).ToList()).ToList(); 
                divisionBindingSource.DataSource = divisions;
                System.DateTime financialYear = LANBEREX.Infrastructure.Library.DateUtils.FinancialYearStart(AccountingClientService.GetAccountingConfig().FinancialYearStart.Month, System.DateTime.Today);
                invoiceDateFromDateEdit.DateTime = financialYear; 
                invoiceDateToDateEdit.DateTime = System.DateTime.Today;
                System.Collections.Generic.List<LANBEREX.Infrastructure.Domain.Label> matterLabels = AccountingService.FindLabels(new LANBEREX.Accounting.Interface.DataTypes.LabelCriteria { Type=(short)LANBEREX.Accounting.Interface.Constants.LabelType.Matter }).ToList(); 
                this.matterLabelFilterUserControl1.BindMatterLabels(matterLabels); 
            }
        }

        public LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.InvoiceLedgerReportCriteria GetCriteria() {
            LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.InvoiceLedgerReportCriteria criteria = new LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.InvoiceLedgerReportCriteria();
            criteria.DivisionID = (divisionLookUpEdit.EditValue as long?);
            criteria.Period = new LANBEREX.Infrastructure.Library.DataTypes.Range<System.DateTime>(invoiceDateFromDateEdit.DateTime,invoiceDateToDateEdit.DateTime);
            criteria.ClientID = (clientCheckEdit.Checked && clientButtonEdit.EditValue != null ? ((LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedClient)clientButtonEdit.EditValue).ClientID : (long?)null);
            criteria.ResponsiblePersonID = (respPersonCheckEdit.Checked && employeeButtonEdit.EditValue != null ? ((LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee)employeeButtonEdit.EditValue).EmployeeID : (long?)null);
            criteria.ActingPersonID = (actingCheckEdit.Checked && actingButtonEdit.EditValue != null ? ((LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee)actingButtonEdit.EditValue).EmployeeID : (long?)null);
            criteria.ExcludeReversals = excludeReversalsCheckEdit.Checked;
            criteria.GroupBy = (LANBEREX.Accounting.Interface.Constants.MatterLevelReportGrouping)groupingComboBoxEdit.SelectedIndex;
            criteria.IncludedMatterLabelIds = this.matterLabelFilterUserControl1.GetMatterLabels(false);
            criteria.IncludedMatterLabelsOperator = this.matterLabelFilterUserControl1.GetMatterLabelsOperator(false);
            criteria.ExcludedMatterLabelIds = this.matterLabelFilterUserControl1.GetMatterLabels(true);
            criteria.ExcludedMatterLabelsOperator = this.matterLabelFilterUserControl1.GetMatterLabelsOperator(true);
            return criteria;
        }

        [Microsoft.Practices.CompositeUI.ServiceDependencyAttribute()]
        public LANBEREX.WebService.ServiceContracts.IBusinessCoreService BusinessCoreService {
            get;
            set;
        }

        [Microsoft.Practices.CompositeUI.ServiceDependencyAttribute()]
        public LANBEREX.WebService.ServiceContracts.IAccountingService AccountingService {
            get;
            set;
        }

        [Microsoft.Practices.CompositeUI.ServiceDependencyAttribute()]
        public LANBEREX.SmartClient.Accounting.Interface.Services.IAccountingClientService AccountingClientService {
            get;
            set;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.actingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.actingButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.respPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.employeeButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.invoiceDateFromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.invoiceDateToDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.excludeReversalsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.groupingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.matterLabelFilterUserControl1 = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeReversalsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(11, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(40, 13);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Division:";
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(168, 3);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)}); 
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divsions)";
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(198, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // actingCheckEdit
            // 
            this.actingCheckEdit.Location = new System.Drawing.Point(389, 54);
            this.actingCheckEdit.Name = "actingCheckEdit";
            this.actingCheckEdit.Properties.Caption = "Acting Person:";
            this.actingCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.actingCheckEdit.TabIndex = 9;
            // 
            // actingButtonEdit
            // 
            this.actingButtonEdit.Enabled = false;
            this.actingButtonEdit.Location = new System.Drawing.Point(518, 54);
            this.actingButtonEdit.Name = "actingButtonEdit";
            this.actingButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingButtonEdit.Size = new System.Drawing.Size(176, 20);
            this.actingButtonEdit.TabIndex = 10;
            // 
            // respPersonCheckEdit
            // 
            this.respPersonCheckEdit.Location = new System.Drawing.Point(389, 29);
            this.respPersonCheckEdit.Name = "respPersonCheckEdit";
            this.respPersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.respPersonCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.respPersonCheckEdit.TabIndex = 7;
            // 
            // employeeButtonEdit
            // 
            this.employeeButtonEdit.Enabled = false;
            this.employeeButtonEdit.Location = new System.Drawing.Point(518, 29);
            this.employeeButtonEdit.Name = "employeeButtonEdit";
            this.employeeButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.employeeButtonEdit.Size = new System.Drawing.Size(176, 20);
            this.employeeButtonEdit.TabIndex = 8;
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.Enabled = false;
            this.clientButtonEdit.Location = new System.Drawing.Point(518, 3);
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Size = new System.Drawing.Size(176, 20);
            this.clientButtonEdit.TabIndex = 6;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point(389, 3);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client:";
            this.clientCheckEdit.Size = new System.Drawing.Size(61, 20);
            this.clientCheckEdit.TabIndex = 5;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.invoiceDateFromDateEdit);
            this.panelControl1.Controls.Add(this.invoiceDateToDateEdit);
            this.panelControl1.Location = new System.Drawing.Point(168, 29);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(200, 20);
            this.panelControl1.TabIndex = 3;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(90, 4);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(18, 13);
            this.labelControl3.TabIndex = 3;
            this.labelControl3.Text = "and";
            // 
            // invoiceDateFromDateEdit
            // 
            this.invoiceDateFromDateEdit.EditValue = null;
            this.invoiceDateFromDateEdit.Location = new System.Drawing.Point(0, 0);
            this.invoiceDateFromDateEdit.Name = "invoiceDateFromDateEdit";
            this.invoiceDateFromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)}); 
            this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.invoiceDateFromDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.invoiceDateFromDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.invoiceDateFromDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            this.invoiceDateFromDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.invoiceDateFromDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy"; 
            this.invoiceDateFromDateEdit.Size = new System.Drawing.Size(83, 20);
            this.invoiceDateFromDateEdit.TabIndex = 0;
            // 
            // invoiceDateToDateEdit
            // 
            this.invoiceDateToDateEdit.EditValue = null;
            this.invoiceDateToDateEdit.Location = new System.Drawing.Point(115, 0);
            this.invoiceDateToDateEdit.Name = "invoiceDateToDateEdit";
            this.invoiceDateToDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)}); 
            this.invoiceDateToDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.invoiceDateToDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy"; 
            this.invoiceDateToDateEdit.Size = new System.Drawing.Size(83, 20);
            this.invoiceDateToDateEdit.TabIndex = 2;
            // 
            // excludeReversalsCheckEdit
            // 
            this.excludeReversalsCheckEdit.Location = new System.Drawing.Point(9, 55);
            this.excludeReversalsCheckEdit.Name = "excludeReversalsCheckEdit";
            this.excludeReversalsCheckEdit.Properties.Caption = "Exclude Invoice Reversal or Cancellations";
            this.excludeReversalsCheckEdit.Size = new System.Drawing.Size(236, 20);
            this.excludeReversalsCheckEdit.TabIndex = 4;
            // 
            // groupingComboBoxEdit
            // 
            this.groupingComboBoxEdit.EditValue = "Acting Person, then by Client";
            this.groupingComboBoxEdit.Location = new System.Drawing.Point(518, 80);
            this.groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            this.groupingComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.groupingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.groupingComboBoxEdit.Size = new System.Drawing.Size(176, 20);
            this.groupingComboBoxEdit.TabIndex = 16;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(391, 83);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 13);
            this.labelControl1.TabIndex = 15;
            this.labelControl1.Text = "Group By:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(11, 32);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(142, 13);
            this.labelControl4.TabIndex = 0;
            this.labelControl4.Text = "Transactions Dated Between:";
            // 
            // matterLabelFilterUserControl1
            //
            this.matterLabelFilterUserControl1.Location = new System.Drawing.Point(710, 4);
            this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            this.matterLabelFilterUserControl1.Size = new System.Drawing.Size(370, 58);
            this.matterLabelFilterUserControl1.TabIndex = 17;
            //
            // InvoiceIssuedReportParameterView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi; 
            this.Controls.Add(this.matterLabelFilterUserControl1); 
            this.Controls.Add(this.groupingComboBoxEdit);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.excludeReversalsCheckEdit);
            this.Controls.Add(this.actingCheckEdit);
            this.Controls.Add(this.actingButtonEdit);
            this.Controls.Add(this.respPersonCheckEdit);
            this.Controls.Add(this.employeeButtonEdit);
            this.Controls.Add(this.clientButtonEdit);
            this.Controls.Add(this.clientCheckEdit);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.divisionLookUpEdit);
            this.MinimumSize = new System.Drawing.Size(689, 127);
            this.Name = "InvoiceIssuedReportParameterView";
            this.Size = new System.Drawing.Size(1079, 127);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeReversalsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
