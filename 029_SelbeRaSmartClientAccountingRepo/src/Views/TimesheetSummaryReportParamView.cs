/*
 * Builds the parameter panel for a timesheet summary report and turns the user's choices into a
 * TimesheetSummaryReportCriteria. The constructor lays out the controls and ties each filter check
 * box to its editor. OnLoad runs after the injected services are set, fills the division and
 * matter-category lists and creates the criteria object. GetCriteria then copies the current
 * control values into that same object, so it must run only after OnLoad has created it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    [SmartPart]
    public class TimesheetSummaryReportParamView : LANBEREX.SmartClient.BusinessCore.Views.ReportParameterView
    {
        /// <summary>
        /// Created in OnLoad and bound to criteriaBindingSource; GetCriteria writes into this one
        /// instance and returns it.
        /// </summary>
        private TimesheetSummaryReportCriteria criteria;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ButtonEdit employeeButtonEdit;
        private DevExpress.XtraEditors.CheckEdit groupMatterCategoryCheckEdit;
        private BindingSource criteriaBindingSource;
        private DevExpress.XtraEditors.DateEdit minDate;
        private DevExpress.XtraEditors.CheckEdit employeeCheckEdit;
        private DevExpress.XtraEditors.CheckEdit checkEdit5;
        private DevExpress.XtraEditors.PanelControl dateRangePanelControl;
        private DevExpress.XtraEditors.LookUpEdit categoryLookUpEdit;
        private DevExpress.XtraEditors.CheckEdit categoryCheckEdit;
        private BindingSource matterCategoryBindingSource;
        private DevExpress.XtraEditors.CheckEdit divisionCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit unitsCheckEdit;

        public TimesheetSummaryReportParamView()
        {
            InitializeComponent();

            // Defaults the picker to the last day of the current month: any day in March gives
            // March 1, one month later is April 1, and one day earlier is March 31.
            var xCurrentMonthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            minDate.DateTime = xCurrentMonthStart.Date.AddMonths(1).AddDays(-1);

            // Binds each check box's Checked to its editor's Enabled and writes back on every
            // change, so ticking a filter box enables its editor and unticking it disables the
            // editor; the editors start disabled, so the boxes start unticked.
            employeeCheckEdit.DataBindings.Add("Checked", employeeButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            divisionCheckEdit.DataBindings.Add("Checked", divisionLookUpEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            categoryCheckEdit.DataBindings.Add("Checked", categoryLookUpEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Registered in the WorkItem so the employee selector for the button edit is held
            // alongside this view.
            var xEmployeeSelector = new EmployeeSelector(employeeButtonEdit);
            this.WorkItem.Items.Add(xEmployeeSelector);

            var xDivisions = BusinessCoreService.FindDivisions(null).ToList();
            divisionsBindingSource.DataSource = xDivisions;

            // Values are translated to PropertyValue and sorted by Name before they feed the
            // category lookup, whose ValueMember is Value.
            var xPropertyValues = BusinessCoreService.FindPropertyValues(9)
                .Select(pv => this.EntityTranslatorService.Translate<PropertyValue>(pv))
                .OrderBy(pva => pva.Name)
                .ToList();
            matterCategoryBindingSource.DataSource = xPropertyValues;

            // This range only seeds the bound object; GetCriteria replaces DateRange using the
            // month picker.
            DateTime start = DateTime.Today.AddMonths(-1);
            criteria = new TimesheetSummaryReportCriteria
            {
                DateRange = new Range<DateTime>(start, DateTime.Today)
            };
            criteriaBindingSource.DataSource = criteria;
        }

        public TimesheetSummaryReportCriteria GetCriteria()
        {
            // The same criteria instance is changed and returned on every call. The EmployeeIDs
            // list is cleared on each call and set again only when an employee is picked.
            var xResult = this.criteria;
            // Null when the box is unticked, or when no division is chosen, because the as-cast of
            // an empty EditValue gives null.
            xResult.DivisionID = this.divisionCheckEdit.Checked ? this.divisionLookUpEdit.EditValue as long? : null;

            // The three radio buttons share group index 0, so at most one of these flags is true;
            // with Hours picked, both stay false.
            criteria.ValuateByAmount = this.groupMatterCategoryCheckEdit.Checked;
            criteria.ValuateByUnits = this.unitsCheckEdit.Checked;

            // Spans from the first of the picked month to the picked day itself, with the time of
            // day dropped; a pick on the 20th gives the 1st through the 20th.
            criteria.DateRange = new Range<DateTime>
                (
                    new DateTime(this.minDate.DateTime.Year, this.minDate.DateTime.Month, 1),
                    new DateTime(this.minDate.DateTime.Year, this.minDate.DateTime.Month, this.minDate.DateTime.Day)
                );

            this.criteria.EmployeeIDs = null;
            if (this.employeeCheckEdit.Checked)
            {
                // The cast assumes EditValue holds a FormattedEmployee; only its EmployeeID is
                // sent, as a one-item list.
                long? xEmployeeID = this.employeeCheckEdit.Checked && this.employeeButtonEdit.EditValue != null
                    ? ((FormattedEmployee) this.employeeButtonEdit.EditValue).EmployeeID
                    : default(long?);

                if (xEmployeeID != null)
                {
                    this.criteria.EmployeeIDs = new List<long> {xEmployeeID.Value};
                }
            }

            return criteria;
        }

        /// <summary>
        /// The CompositeUI injector fills these properties; OnLoad uses BusinessCoreService and
        /// EntityTranslatorService.
        /// </summary>
        [Microsoft.Practices.CompositeUI.ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IBusinessCoreService BusinessCoreService { get; set; }

        [Microsoft.Practices.CompositeUI.ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IAccountingService AccountingService { get; set; }

        [Microsoft.Practices.CompositeUI.ServiceDependency]
        public LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService EntityTranslatorService { get; set; }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// In the layout set up here, the lookups show their NullText when nothing is picked, and
        /// Hours is the preselected radio button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.employeeButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.groupMatterCategoryCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.criteriaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.minDate = new DevExpress.XtraEditors.DateEdit();
            this.employeeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit5 = new DevExpress.XtraEditors.CheckEdit();
            this.dateRangePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.categoryLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.matterCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.categoryCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.unitsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupMatterCategoryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangePanelControl)).BeginInit();
            this.dateRangePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitsCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(325, 5);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(55, 13);
            this.labelControl4.TabIndex = 1;
            this.labelControl4.Text = "Valuate By:";
            // 
            // employeeButtonEdit
            // 
            this.employeeButtonEdit.Enabled = false;
            this.employeeButtonEdit.Location = new System.Drawing.Point(119, 28);
            this.employeeButtonEdit.Name = "employeeButtonEdit";
            this.employeeButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.employeeButtonEdit.Size = new System.Drawing.Size(187, 20);
            this.employeeButtonEdit.TabIndex = 3;
            // 
            // groupMatterCategoryCheckEdit
            // 
            this.groupMatterCategoryCheckEdit.Location = new System.Drawing.Point(386, 53);
            this.groupMatterCategoryCheckEdit.Name = "groupMatterCategoryCheckEdit";
            this.groupMatterCategoryCheckEdit.Properties.Caption = "Amount";
            this.groupMatterCategoryCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.groupMatterCategoryCheckEdit.Properties.RadioGroupIndex = 0;
            this.groupMatterCategoryCheckEdit.Size = new System.Drawing.Size(145, 19);
            this.groupMatterCategoryCheckEdit.TabIndex = 6;
            this.groupMatterCategoryCheckEdit.TabStop = false;
            // 
            // criteriaBindingSource
            // 
            this.criteriaBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.DataTypes.TimesheetSummaryReportCriteria);
            // 
            // minDate
            // 
            this.minDate.EditValue = null;
            this.minDate.Location = new System.Drawing.Point(0, 0);
            this.minDate.Name = "minDate";
            this.minDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.minDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.minDate.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this.minDate.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Simple;
            this.minDate.Size = new System.Drawing.Size(90, 20);
            this.minDate.TabIndex = 7;
            // 
            // employeeCheckEdit
            // 
            this.employeeCheckEdit.Location = new System.Drawing.Point(3, 28);
            this.employeeCheckEdit.Name = "employeeCheckEdit";
            this.employeeCheckEdit.Properties.Caption = "Employee:";
            this.employeeCheckEdit.Size = new System.Drawing.Size(87, 19);
            this.employeeCheckEdit.TabIndex = 9;
            // 
            // checkEdit5
            // 
            this.checkEdit5.EditValue = true;
            this.checkEdit5.Location = new System.Drawing.Point(386, 3);
            this.checkEdit5.Name = "checkEdit5";
            this.checkEdit5.Properties.Caption = "Hours";
            this.checkEdit5.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEdit5.Properties.RadioGroupIndex = 0;
            this.checkEdit5.Size = new System.Drawing.Size(145, 19);
            this.checkEdit5.TabIndex = 6;
            // 
            // dateRangePanelControl
            // 
            this.dateRangePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.dateRangePanelControl.Controls.Add(this.minDate);
            this.dateRangePanelControl.Location = new System.Drawing.Point(119, 2);
            this.dateRangePanelControl.Name = "dateRangePanelControl";
            this.dateRangePanelControl.Size = new System.Drawing.Size(187, 20);
            this.dateRangePanelControl.TabIndex = 10;
            // 
            // categoryLookUpEdit
            // 
            this.categoryLookUpEdit.Enabled = false;
            this.categoryLookUpEdit.Location = new System.Drawing.Point(119, 54);
            this.categoryLookUpEdit.Name = "categoryLookUpEdit";
            this.categoryLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.categoryLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 33, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.categoryLookUpEdit.Properties.DataSource = this.matterCategoryBindingSource;
            this.categoryLookUpEdit.Properties.DisplayMember = "Name";
            this.categoryLookUpEdit.Properties.NullText = "[All Matter Category]";
            this.categoryLookUpEdit.Properties.ValueMember = "Value";
            this.categoryLookUpEdit.Size = new System.Drawing.Size(187, 20);
            this.categoryLookUpEdit.TabIndex = 11;
            // 
            // matterCategoryBindingSource
            // 
            this.matterCategoryBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.PropertyValue);
            // 
            // categoryCheckEdit
            // 
            this.categoryCheckEdit.Location = new System.Drawing.Point(3, 54);
            this.categoryCheckEdit.Name = "categoryCheckEdit";
            this.categoryCheckEdit.Properties.Caption = "Matter Category:";
            this.categoryCheckEdit.Size = new System.Drawing.Size(110, 19);
            this.categoryCheckEdit.TabIndex = 9;
            // 
            // divisionCheckEdit
            // 
            this.divisionCheckEdit.Location = new System.Drawing.Point(3, 80);
            this.divisionCheckEdit.Name = "divisionCheckEdit";
            this.divisionCheckEdit.Properties.Caption = "Division";
            this.divisionCheckEdit.Size = new System.Drawing.Size(75, 19);
            this.divisionCheckEdit.TabIndex = 13;
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Enabled = false;
            this.divisionLookUpEdit.Location = new System.Drawing.Point(119, 80);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "[All Divisions]";
            this.divisionLookUpEdit.Properties.ShowFooter = false;
            this.divisionLookUpEdit.Properties.ShowHeader = false;
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(187, 20);
            this.divisionLookUpEdit.TabIndex = 12;
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(86, 13);
            this.labelControl1.TabIndex = 14;
            this.labelControl1.Text = "Month Ending On:";
            // 
            // unitsCheckEdit
            // 
            this.unitsCheckEdit.Location = new System.Drawing.Point(386, 28);
            this.unitsCheckEdit.Name = "unitsCheckEdit";
            this.unitsCheckEdit.Properties.Caption = "Units";
            this.unitsCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.unitsCheckEdit.Properties.RadioGroupIndex = 0;
            this.unitsCheckEdit.Size = new System.Drawing.Size(145, 19);
            this.unitsCheckEdit.TabIndex = 15;
            this.unitsCheckEdit.TabStop = false;
            // 
            // TimesheetSummaryReportParamView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.unitsCheckEdit);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.divisionCheckEdit);
            this.Controls.Add(this.divisionLookUpEdit);
            this.Controls.Add(this.categoryLookUpEdit);
            this.Controls.Add(this.dateRangePanelControl);
            this.Controls.Add(this.categoryCheckEdit);
            this.Controls.Add(this.employeeCheckEdit);
            this.Controls.Add(this.checkEdit5);
            this.Controls.Add(this.groupMatterCategoryCheckEdit);
            this.Controls.Add(this.employeeButtonEdit);
            this.Controls.Add(this.labelControl4);
            this.MinimumSize = new System.Drawing.Size(537, 118);
            this.Name = "TimesheetSummaryReportParamView";
            this.Size = new System.Drawing.Size(537, 118);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupMatterCategoryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangePanelControl)).EndInit();
            this.dateRangePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitsCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
