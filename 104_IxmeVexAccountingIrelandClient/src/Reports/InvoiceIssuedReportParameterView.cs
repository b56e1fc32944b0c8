/*
 * Gathers the filter settings for an invoices-issued report and turns them into criteria objects.
 * The constructor binds each filter's check box to its editor's Enabled property, so ticking a box
 * switches that editor on. OnLoad runs only at run time: it attaches the client, matter and
 * fee-earner selectors, fills the division, department and category lists from injected services,
 * and sets the default date range and grouping. GetCriteria reads the editors into a
 * FeesReceivedReportCriteria, and GetInvoiceLedgerReportCriteria maps that result onto ledger
 * criteria, so both depend on OnLoad having filled the lists.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore;
using SelbeRa.SmartClient.Accounting.Report;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.Data;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;


namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    [SmartPart]
    public class InvoiceIssuedReportParameterView : ReportParameterView
    {
        /// <summary>
        /// Filled in by the CompositeUI container through ServiceDependency; only OnLoad uses these
        /// services, and OnLoad skips them in design mode.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public LANBEREX.SmartClient.Accounting.Interface.Services.IAccountingClientService AccountingClientService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// Text editing is disabled on this box, so the value is one of its fixed items: "None",
        /// "Fee Earner" or "Department".
        /// </summary>
        public string GroupBy { get { return groupByComboBoxEdit.Text; } }

        public InvoiceIssuedReportParameterView()
        {
            InitializeComponent();

            // Each binding links the check box's Checked to its editor's Enabled and pushes a
            // change at once. Because the designer leaves most editors disabled, their boxes start
            // unticked.
            actingCheckEdit.DataBindings.Add("Checked", actingButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            clientCheckEdit.DataBindings.Add("Checked", clientButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            matterCheckEdit.DataBindings.Add("Checked", matterButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            departmentCheckEdit.DataBindings.Add("Checked", departmentComboBoxEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            categoryCheckEdit.DataBindings.Add("Checked", categoryLookUpEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            clientLabelCheckEdit.DataBindings.Add("Checked", clientLabelTextEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The designer does not inject services, so the service calls below would fail there.
            if (!DesignMode)
            {
                // Each selector wraps its button edit and is registered with the WorkItem.
                // GetCriteria later reads the editor's EditValue as the matching Formatted type.
                var clientSelector = new ClientSelector(clientButtonEdit);
                WorkItem.Items.Add(clientSelector);

                var matterSelector = new MatterSelector(matterButtonEdit);
                WorkItem.Items.Add(matterSelector);

                var feeEarnerSelector = new EmployeeSelector(actingButtonEdit);
                WorkItem.Items.Add(feeEarnerSelector);

                // The one-element array holds a single null that sits first in the list. Picking
                // it clears the division and shows the NullText, so with three divisions the list
                // has four entries and the first means all divisions.
                var divisionList = new LANBEREX.Infrastructure.Domain.Division[1]
                   .Concat(BusinessCoreService.FindDivisions(null).ToList()).ToList();
                divisionBindingSource.DataSource = divisionList;

                // The start date comes from the month configured as the financial year start
                // combined with today; the end date defaults to today.
                var financialYearStart = DateUtils.FinancialYearStart(AccountingClientService.GetAccountingConfig().FinancialYearStart.Month, DateTime.Today);
                invoiceDateFromDateEdit.DateTime = financialYearStart;
                invoiceDateToDateEdit.DateTime = DateTime.Today;

                // The items are cleared first so that loading again does not add the departments
                // twice.
                departmentComboBoxEdit.Properties.Items.Clear();
                var departmentProperties = BusinessCoreService.GetProperty(EmployeePropertyID.Department);
                // The department property is translated to the domain type and wrapped in a
                // UIProperty, and only each value's Value string becomes an item. That matches
                // GetCriteria reading EditValue as a string.
                departmentComboBoxEdit.Properties.Items.AddRange(new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.UIProperty(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Property>(departmentProperties)).PropertyValues.Select(pv => pv.Value).ToArray());

                // The categories get the same leading null entry as the divisions. The editor's
                // ValueMember is "Value", which GetCriteria reads back as a SqlVariant.
                var matterCategories = BusinessCoreService.FindPropertyValues(9L).Select(pv => EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.PropertyValue>(pv)).ToList();
                matterCategoryBindingSource.DataSource = new LANBEREX.Infrastructure.Domain.PropertyValue[1]
                .Concat(matterCategories).ToList();

                // This selects "None".
                groupByComboBoxEdit.SelectedIndex = 0;

                // Unlike the other filtered editors, the client-label text edit starts enabled, so
                // its binding can leave this box ticked. Clearing it here pushes Enabled false,
                // and every filter then starts off.
                clientLabelCheckEdit.Checked = false;
            }
        }

        /// <summary>
        /// The components container owns the two binding sources, so disposing it releases them
        /// along with the view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.matterCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.actingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.actingButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.invoiceDateFromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.invoiceDateToDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.departmentComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.departmentCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.categoryLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.categoryCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.matterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.groupByComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.clientLabelCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientLabelTextEdit = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupByComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // matterCategoryBindingSource
            // 
            this.matterCategoryBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.PropertyValue);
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
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divsions)";
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(198, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // actingCheckEdit
            // 
            this.actingCheckEdit.Location = new System.Drawing.Point(389, 60);
            this.actingCheckEdit.Name = "actingCheckEdit";
            this.actingCheckEdit.Properties.Caption = "Fee Earner:";
            this.actingCheckEdit.Size = new System.Drawing.Size(123, 19);
            this.actingCheckEdit.TabIndex = 9;
            // 
            // actingButtonEdit
            // 
            this.actingButtonEdit.Enabled = false;
            this.actingButtonEdit.Location = new System.Drawing.Point(518, 59);
            this.actingButtonEdit.Name = "actingButtonEdit";
            this.actingButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingButtonEdit.Size = new System.Drawing.Size(176, 20);
            this.actingButtonEdit.TabIndex = 10;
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
            this.clientCheckEdit.Size = new System.Drawing.Size(61, 19);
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
            this.invoiceDateFromDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.invoiceDateFromDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            this.invoiceDateFromDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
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
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(11, 32);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(57, 13);
            this.labelControl4.TabIndex = 0;
            this.labelControl4.Text = "Date Range";
            // 
            // departmentComboBoxEdit
            // 
            this.departmentComboBoxEdit.Enabled = false;
            this.departmentComboBoxEdit.Location = new System.Drawing.Point(168, 60);
            this.departmentComboBoxEdit.Name = "departmentComboBoxEdit";
            this.departmentComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.departmentComboBoxEdit.Size = new System.Drawing.Size(200, 20);
            this.departmentComboBoxEdit.TabIndex = 12;
            // 
            // departmentCheckEdit
            // 
            this.departmentCheckEdit.Location = new System.Drawing.Point(11, 60);
            this.departmentCheckEdit.Name = "departmentCheckEdit";
            this.departmentCheckEdit.Properties.Caption = "Department:";
            this.departmentCheckEdit.Size = new System.Drawing.Size(119, 19);
            this.departmentCheckEdit.TabIndex = 11;
            // 
            // categoryLookUpEdit
            // 
            this.categoryLookUpEdit.Enabled = false;
            this.categoryLookUpEdit.Location = new System.Drawing.Point(168, 86);
            this.categoryLookUpEdit.Name = "categoryLookUpEdit";
            this.categoryLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.categoryLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 33, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default)});
            this.categoryLookUpEdit.Properties.DataSource = this.matterCategoryBindingSource;
            this.categoryLookUpEdit.Properties.DisplayMember = "Name";
            this.categoryLookUpEdit.Properties.NullText = "[All Matter Category]";
            this.categoryLookUpEdit.Properties.ValueMember = "Value";
            this.categoryLookUpEdit.Size = new System.Drawing.Size(200, 20);
            this.categoryLookUpEdit.TabIndex = 19;
            // 
            // categoryCheckEdit
            // 
            this.categoryCheckEdit.Location = new System.Drawing.Point(11, 86);
            this.categoryCheckEdit.Name = "categoryCheckEdit";
            this.categoryCheckEdit.Properties.Caption = "Matter Category:";
            this.categoryCheckEdit.Size = new System.Drawing.Size(110, 19);
            this.categoryCheckEdit.TabIndex = 18;
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.Enabled = false;
            this.matterButtonEdit.Location = new System.Drawing.Point(518, 30);
            this.matterButtonEdit.Name = "matterButtonEdit";
            this.matterButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterButtonEdit.Size = new System.Drawing.Size(176, 20);
            this.matterButtonEdit.TabIndex = 88;
            // 
            // matterCheckEdit
            // 
            this.matterCheckEdit.Location = new System.Drawing.Point(389, 31);
            this.matterCheckEdit.Name = "matterCheckEdit";
            this.matterCheckEdit.Properties.Caption = "Matter";
            this.matterCheckEdit.Size = new System.Drawing.Size(82, 19);
            this.matterCheckEdit.TabIndex = 87;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(389, 89);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 13);
            this.labelControl1.TabIndex = 89;
            this.labelControl1.Text = "Group By:";
            // 
            // groupByComboBoxEdit
            // 
            this.groupByComboBoxEdit.Location = new System.Drawing.Point(518, 86);
            this.groupByComboBoxEdit.Name = "groupByComboBoxEdit";
            this.groupByComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.groupByComboBoxEdit.Properties.Items.AddRange(new object[] {
            "None",
            "Fee Earner",
            "Department"});
            this.groupByComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.groupByComboBoxEdit.Size = new System.Drawing.Size(176, 20);
            this.groupByComboBoxEdit.TabIndex = 90;
            // 
            // clientLabelCheckEdit
            // 
            this.clientLabelCheckEdit.Location = new System.Drawing.Point(11, 111);
            this.clientLabelCheckEdit.Name = "clientLabelCheckEdit";
            this.clientLabelCheckEdit.Properties.Caption = "Client Label:";
            this.clientLabelCheckEdit.Size = new System.Drawing.Size(110, 19);
            this.clientLabelCheckEdit.TabIndex = 91;
            // 
            // clientLabelTextEdit
            // 
            this.clientLabelTextEdit.Location = new System.Drawing.Point(168, 113);
            this.clientLabelTextEdit.Name = "clientLabelTextEdit";
            this.clientLabelTextEdit.Size = new System.Drawing.Size(200, 20);
            this.clientLabelTextEdit.TabIndex = 92;
            // 
            // InvoiceIssuedReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.clientLabelTextEdit);
            this.Controls.Add(this.clientLabelCheckEdit);
            this.Controls.Add(this.groupByComboBoxEdit);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.matterButtonEdit);
            this.Controls.Add(this.matterCheckEdit);
            this.Controls.Add(this.categoryLookUpEdit);
            this.Controls.Add(this.categoryCheckEdit);
            this.Controls.Add(this.departmentComboBoxEdit);
            this.Controls.Add(this.departmentCheckEdit);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.actingCheckEdit);
            this.Controls.Add(this.actingButtonEdit);
            this.Controls.Add(this.clientButtonEdit);
            this.Controls.Add(this.clientCheckEdit);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.divisionLookUpEdit);
            this.MinimumSize = new System.Drawing.Size(729, 150);
            this.Name = "InvoiceIssuedReportParameterView";
            this.Size = new System.Drawing.Size(729, 150);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupByComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private DevExpress.XtraEditors.CheckEdit actingCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit actingButtonEdit;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.DateEdit invoiceDateFromDateEdit;
        private DevExpress.XtraEditors.DateEdit invoiceDateToDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ComboBoxEdit departmentComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit departmentCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit categoryLookUpEdit;
        private DevExpress.XtraEditors.CheckEdit categoryCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit matterButtonEdit;
        private DevExpress.XtraEditors.CheckEdit matterCheckEdit;
        private System.Windows.Forms.BindingSource matterCategoryBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit groupByComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit clientLabelCheckEdit;
        private DevExpress.XtraEditors.TextEdit clientLabelTextEdit;

        /// <summary>
        /// The criteria the editors hold: the period, the division, the grouping, and each filter
        /// whose box is ticked and whose editor holds a value.
        /// </summary>
        public FeesReceivedReportCriteria GetCriteria()
        {
            // Each filter with a check box becomes null when its box is unticked. A ticked box
            // with nothing chosen also gives null, because the as-cast with ?. yields null for an
            // empty or differently typed EditValue. The division has no box, so the null first
            // entry is what leaves it unset. A ticked client label with empty text gives "" rather
            // than null.
            return new FeesReceivedReportCriteria
            {
                From = invoiceDateFromDateEdit.DateTime,
                To = invoiceDateToDateEdit.DateTime,
                DivisionID = divisionLookUpEdit.EditValue as long?,
                FeeEarnerID = actingCheckEdit.Checked ? (actingButtonEdit.EditValue as FormattedEmployee)?.EmployeeID : null,
                ClientID = clientCheckEdit.Checked ? (clientButtonEdit.EditValue as FormattedClient)?.ClientID : null,
                MatterID = matterCheckEdit.Checked ? (matterButtonEdit.EditValue as FormattedMatter)?.MatterID : null,
                Department = departmentCheckEdit.Checked ? departmentComboBoxEdit.EditValue as string : null,
                Worktype = categoryCheckEdit.Checked ? (categoryLookUpEdit.EditValue as SqlVariant)?.StringValue : null,
                ClientLabel = clientLabelCheckEdit.Checked ? clientLabelTextEdit.Text : null,
                GroupBy = GroupBy
            };
        }

        /// <summary>
        /// The invoice ledger criteria the editors hold: the period, the division, the grouping, and each filter
        /// whose box is ticked and whose editor holds a value.
        /// </summary>
        public IrishInvoiceLedgerReportCriteria GetInvoiceLedgerReportCriteria()
        {
            // Building on GetCriteria keeps both criteria types reading the editors in one place
            // and in the same way.
            var criteria = GetCriteria();
            // A chosen category is wrapped in a one-element array, and no category stays null. The
            // fee earner is carried over as ActingPersonID and the grouping text as
            // GroupByAdvanced.
            return new IrishInvoiceLedgerReportCriteria
            {
                Period = new LANBEREX.Infrastructure.Library.DataTypes.Range<DateTime>(criteria.From, criteria.To),
                DivisionID = criteria.DivisionID,
                ActingPersonID = criteria.FeeEarnerID,
                ClientID = criteria.ClientID,
                MatterID = criteria.MatterID,
                MatterCategories = criteria.Worktype == null ? null : new[] { criteria.Worktype },
                Department = criteria.Department,
                ClientLabel = criteria.ClientLabel,
                GroupByAdvanced = criteria.GroupBy
            };
        }
    }
}
