/*
 * Parameter panel for the new-matters-opened report, with a "created between" date range and
 * optional client, fee earner, department and matter category filters. Each filter has its own
 * check box. The constructor binds each box's Checked to its editor's Enabled, so ticking a box
 * enables that editor. OnLoad, outside the designer, attaches the client and employee selectors,
 * fills the department and category lists from the business core service and sets default dates.
 * GetCriteria then reads the editors into a criteria object and leaves each unticked filter null.
 */
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using IxmeVex.Accounting.Ireland.Interface;
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

#endregion

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    [SmartPart]
    public class NewMattersOpenedParameterView : ReportParameterView
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.DateEdit invoiceDateFromDateEdit;
        private DevExpress.XtraEditors.DateEdit invoiceDateToDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ComboBoxEdit departmentComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit departmentCheckEdit;
        private DevExpress.XtraEditors.CheckEdit feeEarnerCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit feeEarnerButtonEdit;
        private DevExpress.XtraEditors.CheckEdit categoryCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit categoryLookUpEdit;
        private System.Windows.Forms.BindingSource matterCategoryBindingSource;

        #endregion

        #region Constructors

        public NewMattersOpenedParameterView()
            : base()
        {
            // Must run before the bindings below, which use the controls it creates.
            InitializeComponent();

            // bind on checkboxes
            departmentCheckEdit.DataBindings.Add("Checked", departmentComboBoxEdit, "Enabled", false,
               DataSourceUpdateMode.OnPropertyChanged);

            // InitializeComponent starts each editor disabled, so each box opens unticked;
            // OnPropertyChanged writes Enabled as soon as Checked changes rather than on
            // validation.
            feeEarnerCheckEdit.DataBindings.Add("Checked", feeEarnerButtonEdit, "Enabled", false,
                DataSourceUpdateMode.OnPropertyChanged);

            clientCheckEdit.DataBindings.Add("Checked", clientButtonEdit, "Enabled", false,
                DataSourceUpdateMode.OnPropertyChanged);

            categoryCheckEdit.DataBindings.Add("Checked", categoryLookUpEdit, "Enabled", false,
                DataSourceUpdateMode.OnPropertyChanged);
        }

        #endregion

        #region Properties

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingClientService AccountingClientService { get; set; }

        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            // The two binding sources are created with this container, so disposing it releases
            // them too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout; the BeginInit/EndInit and Suspend/ResumeLayout pairs batch
        /// the property setup, and the filter editors start disabled to match their unticked boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.matterCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.invoiceDateFromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.invoiceDateToDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.departmentComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.departmentCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.feeEarnerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.feeEarnerButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.categoryCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.categoryLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.Enabled = false;
            this.clientButtonEdit.Location = new System.Drawing.Point(168, 56);
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Size = new System.Drawing.Size(198, 20);
            this.clientButtonEdit.TabIndex = 6;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point(14, 56);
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
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(14, 32);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(84, 13);
            this.labelControl4.TabIndex = 0;
            this.labelControl4.Text = "Created Between";
            // 
            // departmentComboBoxEdit
            // 
            this.departmentComboBoxEdit.Enabled = false;
            this.departmentComboBoxEdit.Location = new System.Drawing.Point(168, 82);
            this.departmentComboBoxEdit.Name = "departmentComboBoxEdit";
            this.departmentComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.departmentComboBoxEdit.Size = new System.Drawing.Size(200, 20);
            this.departmentComboBoxEdit.TabIndex = 9;
            // 
            // departmentCheckEdit
            // 
            this.departmentCheckEdit.Location = new System.Drawing.Point(14, 81);
            this.departmentCheckEdit.Name = "departmentCheckEdit";
            this.departmentCheckEdit.Properties.Caption = "Department:";
            this.departmentCheckEdit.Size = new System.Drawing.Size(119, 19);
            this.departmentCheckEdit.TabIndex = 8;
            // 
            // feeEarnerCheckEdit
            // 
            this.feeEarnerCheckEdit.Location = new System.Drawing.Point(389, 29);
            this.feeEarnerCheckEdit.Name = "feeEarnerCheckEdit";
            this.feeEarnerCheckEdit.Properties.Caption = "Fee Earner:";
            this.feeEarnerCheckEdit.Size = new System.Drawing.Size(121, 19);
            this.feeEarnerCheckEdit.TabIndex = 11;
            // 
            // feeEarnerButtonEdit
            // 
            this.feeEarnerButtonEdit.Enabled = false;
            this.feeEarnerButtonEdit.Location = new System.Drawing.Point(514, 30);
            this.feeEarnerButtonEdit.Name = "feeEarnerButtonEdit";
            this.feeEarnerButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.feeEarnerButtonEdit.Size = new System.Drawing.Size(180, 20);
            this.feeEarnerButtonEdit.TabIndex = 12;
            // 
            // matterCategoryBindingSource
            // 
            this.matterCategoryBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.PropertyValue);
            // 
            // categoryCheckEdit
            // 
            this.categoryCheckEdit.Location = new System.Drawing.Point(389, 57);
            this.categoryCheckEdit.Name = "categoryCheckEdit";
            this.categoryCheckEdit.Properties.Caption = "Matter Category:";
            this.categoryCheckEdit.Size = new System.Drawing.Size(110, 19);
            this.categoryCheckEdit.TabIndex = 16;
            // 
            // categoryLookUpEdit
            // 
            this.categoryLookUpEdit.Enabled = false;
            this.categoryLookUpEdit.Location = new System.Drawing.Point(514, 57);
            this.categoryLookUpEdit.Name = "categoryLookUpEdit";
            this.categoryLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.categoryLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 33, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.categoryLookUpEdit.Properties.DisplayMember = "Name";
            this.categoryLookUpEdit.Properties.NullText = "[All Matter Category]";
            this.categoryLookUpEdit.Properties.ValueMember = "Value";
            this.categoryLookUpEdit.Properties.DataSource = this.matterCategoryBindingSource;
            this.categoryLookUpEdit.Size = new System.Drawing.Size(180, 20);
            this.categoryLookUpEdit.TabIndex = 17;
            // 
            // NewMattersOpenedParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.categoryLookUpEdit);
            this.Controls.Add(this.categoryCheckEdit);
            this.Controls.Add(this.feeEarnerCheckEdit);
            this.Controls.Add(this.feeEarnerButtonEdit);
            this.Controls.Add(this.departmentComboBoxEdit);
            this.Controls.Add(this.departmentCheckEdit);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.clientButtonEdit);
            this.Controls.Add(this.clientCheckEdit);
            this.Controls.Add(this.labelControl4);
            this.MinimumSize = new System.Drawing.Size(689, 127);
            this.Name = "NewMattersOpenedParameterView";
            this.Size = new System.Drawing.Size(729, 127);
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Skipped in the designer, where the WorkItem and injected services are not available.
            if (!DesignMode)
            {
                // Each selector is built over its button edit and added to the WorkItem's items.
                ClientSelector cs = new ClientSelector(clientButtonEdit);
                WorkItem.Items.Add(cs);

                EmployeeSelector es = new EmployeeSelector(feeEarnerButtonEdit);
                WorkItem.Items.Add(es);

                // Clearing first keeps the list from gaining duplicates if OnLoad runs again.
                this.departmentComboBoxEdit.Properties.Items.Clear();
                var departmentProperty = this.BusinessCoreService.GetProperty(EmployeePropertyID.Department);
                this.departmentComboBoxEdit.Properties.Items.AddRange(
                    new UIProperty(EntityTranslatorService.Translate<Property>(departmentProperty)).PropertyValues.Select(pv => pv.Value).ToArray());

                // From defaults to what DateUtils.FinancialYearStart returns for the configured
                // start month and today; To defaults to today.
                DateTime defaultFinancialYear = DateUtils.FinancialYearStart(AccountingClientService.GetAccountingConfig().FinancialYearStart.Month, DateTime.Today);
                this.invoiceDateFromDateEdit.DateTime = defaultFinancialYear;
                this.invoiceDateToDateEdit.DateTime = DateTime.Today;

                // Each property value returned for id 9 is translated into the client-side
                // PropertyValue.
                IList<PropertyValue> categories = BusinessCoreService.FindPropertyValues(9L).Select(pv => EntityTranslatorService.Translate<PropertyValue>(pv)).ToList();
                // Prepends one null entry, so the lookup opens with an empty row ahead of the
                // categories.
                this.matterCategoryBindingSource.DataSource = new PropertyValue[1].Concat(categories).ToList();
            }
        }

        public string DateRangeText
        {
            // Write-only; replaces the caption of the label beside the date range.
            set { this.labelControl4.Text = value; }
        }

        #endregion

        /// <summary>
        /// The criteria the editors hold: the period, and each filter whose box is ticked and
        /// whose editor holds a value.
        /// </summary>
        public NewMattersOpenedReportCritera GetCriteria()
        {
            // A ticked filter whose editor holds no value, or a value of another type, also yields
            // null through the "as" cast. Worktype is taken from the category lookup, whose
            // ValueMember is "Value".
            return new NewMattersOpenedReportCritera
            {
                From = invoiceDateFromDateEdit.DateTime,
                To = invoiceDateToDateEdit.DateTime,
                FeeEarnerID = feeEarnerCheckEdit.Checked ? (feeEarnerButtonEdit.EditValue as FormattedEmployee)?.EmployeeID : null,
                ClientID = clientCheckEdit.Checked ? (clientButtonEdit.EditValue as FormattedClient)?.ClientID : null,
                Department = departmentCheckEdit.Checked ? departmentComboBoxEdit.EditValue as string : null,
                Worktype = categoryCheckEdit.Checked ? (categoryLookUpEdit.EditValue as SqlVariant)?.StringValue : null
            };
        }
    }
}
