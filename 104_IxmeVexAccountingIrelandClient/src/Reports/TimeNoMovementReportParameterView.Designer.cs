using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Collections;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using System.Windows.Forms;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    [SmartPart]
    public partial class TimeNoMovementReportParameterView : LANBEREX.SmartClient.BusinessCore.Views.ReportParameterView
    {
        private System.ComponentModel.IContainer components;
        private BindingSource divisionBindingSource;
        private CheckEdit actingCheckEdit;
        private ButtonEdit actingButtonEdit;
        private ButtonEdit clientButtonEdit;
        private CheckEdit clientCheckEdit;
        private PanelControl panelControl1;
        private DateEdit invoiceDateFromDateEdit;
        private LabelControl labelControl4;
        private ComboBoxEdit departmentComboBoxEdit;
        private CheckEdit departmentCheckEdit;
        private BindingSource matterCategoryBindingSource;
        private LookUpEdit categoryLookUpEdit;
        private CheckEdit categoryCheckEdit;
        private ButtonEdit matterButtonEdit;
        private CheckEdit matterCheckEdit;

        public TimeNoMovementReportParameterView()
        {
            InitializeComponent();
            actingCheckEdit.DataBindings.Add("Checked", actingButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            clientCheckEdit.DataBindings.Add("Checked", clientButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            matterCheckEdit.DataBindings.Add("Checked", matterButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            departmentCheckEdit.DataBindings.Add("Checked", departmentComboBoxEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            categoryCheckEdit.DataBindings.Add("Checked", categoryLookUpEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!DesignMode)
            {
                LANBEREX.SmartClient.BusinessCore.Views.ClientSelector clientSelector = new LANBEREX.SmartClient.BusinessCore.Views.ClientSelector(clientButtonEdit);
                WorkItem.Items.Add(clientSelector);

                LANBEREX.SmartClient.BusinessCore.Views.MatterSelector matterSelector = new LANBEREX.SmartClient.BusinessCore.Views.MatterSelector(matterButtonEdit);
                WorkItem.Items.Add(matterSelector);

                LANBEREX.SmartClient.BusinessCore.Views.EmployeeSelector employeeSelector = new LANBEREX.SmartClient.BusinessCore.Views.EmployeeSelector(actingButtonEdit);
                WorkItem.Items.Add(employeeSelector);

                IList<Division> divisions = new Division[1].Concat(BusinessCoreService.FindDivisions(null).ToList()).ToList();
                divisionBindingSource.DataSource = divisions;

                DateTime _currentFYDate = LANBEREX.Infrastructure.Library.DateUtils.FinancialYearStart(AccountingClientService.GetAccountingConfig().FinancialYearStart.Month, DateTime.Today);

                invoiceDateFromDateEdit.DateTime = _currentFYDate;

                departmentComboBoxEdit.Properties.Items.Clear();

                var prop = BusinessCoreService.GetProperty(LANBEREX.BusinessCore.Interface.Constants.EmployeePropertyID.Department);
                departmentComboBoxEdit.Properties.Items.AddRange((new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.UIProperty(
                    EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Property>(prop)

                ).PropertyValues.Select(pv => (object)pv.Value)).ToArray());

                IList<LANBEREX.Infrastructure.Domain.PropertyValue> matterCategories = BusinessCoreService.FindPropertyValues(9).Select(pv => EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.PropertyValue>(pv)).ToList();
                matterCategoryBindingSource.DataSource = new LANBEREX.Infrastructure.Domain.PropertyValue[1].Concat(matterCategories).ToList();
            }
        }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public LANBEREX.SmartClient.Accounting.Interface.Services.IAccountingClientService AccountingClientService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            matterCategoryBindingSource = new BindingSource(components);
            divisionBindingSource = new BindingSource(components);
            actingCheckEdit = new CheckEdit();
            actingButtonEdit = new ButtonEdit();
            clientButtonEdit = new ButtonEdit();
            clientCheckEdit = new CheckEdit();
            panelControl1 = new PanelControl();
            invoiceDateFromDateEdit = new DateEdit();
            labelControl4 = new LabelControl();
            departmentComboBoxEdit = new ComboBoxEdit();
            departmentCheckEdit = new CheckEdit();
            categoryLookUpEdit = new LookUpEdit();
            categoryCheckEdit = new CheckEdit();
            matterButtonEdit = new ButtonEdit();
            matterCheckEdit = new CheckEdit();
            ((System.ComponentModel.ISupportInitialize)ValidationProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ErrorProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)matterCategoryBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)divisionBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)actingCheckEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)actingButtonEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)clientButtonEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)clientCheckEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)invoiceDateFromDateEdit.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invoiceDateFromDateEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)departmentComboBoxEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)departmentCheckEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)categoryLookUpEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)categoryCheckEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)matterButtonEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)matterCheckEdit.Properties).BeginInit();
            SuspendLayout();
            // 
            // matterCategoryBindingSource
            // 
            matterCategoryBindingSource.DataSource = typeof(PropertyValue);
            // 
            // divisionBindingSource
            // 
            divisionBindingSource.DataSource = typeof(Division);
            // 
            // actingCheckEdit
            // 
            actingCheckEdit.Location = new System.Drawing.Point(389, 60);
            actingCheckEdit.Name = "actingCheckEdit";
            actingCheckEdit.Properties.Caption = "Fee Earner:";
            actingCheckEdit.Size = new System.Drawing.Size(123, 19);
            actingCheckEdit.TabIndex = 9;
            // 
            // actingButtonEdit
            // 
            actingButtonEdit.Enabled = false;
            actingButtonEdit.Location = new System.Drawing.Point(518, 59);
            actingButtonEdit.Name = "actingButtonEdit";
            actingButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            actingButtonEdit.Size = new System.Drawing.Size(176, 20);
            actingButtonEdit.TabIndex = 10;
            // 
            // clientButtonEdit
            // 
            clientButtonEdit.Enabled = false;
            clientButtonEdit.Location = new System.Drawing.Point(518, 3);
            clientButtonEdit.Name = "clientButtonEdit";
            clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            clientButtonEdit.Size = new System.Drawing.Size(176, 20);
            clientButtonEdit.TabIndex = 6;
            // 
            // clientCheckEdit
            // 
            clientCheckEdit.Location = new System.Drawing.Point(389, 3);
            clientCheckEdit.Name = "clientCheckEdit";
            clientCheckEdit.Properties.Caption = "Client:";
            clientCheckEdit.Size = new System.Drawing.Size(61, 19);
            clientCheckEdit.TabIndex = 5;
            // 
            // panelControl1
            // 
            panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControl1.Controls.Add(invoiceDateFromDateEdit);
            panelControl1.Location = new System.Drawing.Point(168, 6);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new System.Drawing.Size(200, 20);
            panelControl1.TabIndex = 3;
            // 
            // invoiceDateFromDateEdit
            // 
            invoiceDateFromDateEdit.EditValue = null;
            invoiceDateFromDateEdit.Location = new System.Drawing.Point(0, 0);
            invoiceDateFromDateEdit.Name = "invoiceDateFromDateEdit";
            invoiceDateFromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            invoiceDateFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            invoiceDateFromDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            invoiceDateFromDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            invoiceDateFromDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            invoiceDateFromDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            invoiceDateFromDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
            invoiceDateFromDateEdit.Size = new System.Drawing.Size(198, 20);
            invoiceDateFromDateEdit.TabIndex = 0;
            // 
            // labelControl4
            // 
            labelControl4.Location = new System.Drawing.Point(9, 9);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new System.Drawing.Size(54, 13);
            labelControl4.TabIndex = 0;
            labelControl4.Text = "Up To Date";
            // 
            // departmentComboBoxEdit
            // 
            departmentComboBoxEdit.Enabled = false;
            departmentComboBoxEdit.Location = new System.Drawing.Point(166, 32);
            departmentComboBoxEdit.Name = "departmentComboBoxEdit";
            departmentComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            departmentComboBoxEdit.Size = new System.Drawing.Size(200, 20);
            departmentComboBoxEdit.TabIndex = 12;
            // 
            // departmentCheckEdit
            // 
            departmentCheckEdit.Location = new System.Drawing.Point(9, 32);
            departmentCheckEdit.Name = "departmentCheckEdit";
            departmentCheckEdit.Properties.Caption = "Department:";
            departmentCheckEdit.Size = new System.Drawing.Size(119, 19);
            departmentCheckEdit.TabIndex = 11;
            // 
            // categoryLookUpEdit
            // 
            categoryLookUpEdit.Enabled = false;
            categoryLookUpEdit.Location = new System.Drawing.Point(166, 58);
            categoryLookUpEdit.Name = "categoryLookUpEdit";
            categoryLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            categoryLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 33, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near) });
            categoryLookUpEdit.Properties.DataSource = matterCategoryBindingSource;
            categoryLookUpEdit.Properties.DisplayMember = "Name";
            categoryLookUpEdit.Properties.NullText = "[All Matter Category]";
            categoryLookUpEdit.Properties.ValueMember = "Value";
            categoryLookUpEdit.Size = new System.Drawing.Size(200, 20);
            categoryLookUpEdit.TabIndex = 19;
            // 
            // categoryCheckEdit
            // 
            categoryCheckEdit.Location = new System.Drawing.Point(9, 58);
            categoryCheckEdit.Name = "categoryCheckEdit";
            categoryCheckEdit.Properties.Caption = "Matter Category:";
            categoryCheckEdit.Size = new System.Drawing.Size(110, 19);
            categoryCheckEdit.TabIndex = 18;
            // 
            // matterButtonEdit
            // 
            matterButtonEdit.Enabled = false;
            matterButtonEdit.Location = new System.Drawing.Point(518, 30);
            matterButtonEdit.Name = "matterButtonEdit";
            matterButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            matterButtonEdit.Size = new System.Drawing.Size(176, 20);
            matterButtonEdit.TabIndex = 88;
            // 
            // matterCheckEdit
            // 
            matterCheckEdit.Location = new System.Drawing.Point(389, 31);
            matterCheckEdit.Name = "matterCheckEdit";
            matterCheckEdit.Properties.Caption = "Matter";
            matterCheckEdit.Size = new System.Drawing.Size(82, 19);
            matterCheckEdit.TabIndex = 87;
            // 
            // TimeNoMovementReportParameterView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(matterButtonEdit);
            Controls.Add(matterCheckEdit);
            Controls.Add(categoryLookUpEdit);
            Controls.Add(categoryCheckEdit);
            Controls.Add(departmentComboBoxEdit);
            Controls.Add(departmentCheckEdit);
            Controls.Add(panelControl1);
            Controls.Add(actingCheckEdit);
            Controls.Add(actingButtonEdit);
            Controls.Add(clientButtonEdit);
            Controls.Add(clientCheckEdit);
            Controls.Add(labelControl4);
            MinimumSize = new System.Drawing.Size(689, 127);
            Name = "TimeNoMovementReportParameterView";
            Size = new System.Drawing.Size(729, 127);
            ((System.ComponentModel.ISupportInitialize)ValidationProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)ErrorProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)matterCategoryBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)divisionBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)actingCheckEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)actingButtonEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)clientButtonEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)clientCheckEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)invoiceDateFromDateEdit.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)invoiceDateFromDateEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)departmentComboBoxEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)departmentCheckEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)categoryLookUpEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)categoryCheckEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)matterButtonEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)matterCheckEdit.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
