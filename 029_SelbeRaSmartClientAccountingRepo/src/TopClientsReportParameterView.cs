/*
 * Collects the parameters for a top-clients report and turns them into a TopClientsReportCriteria.
 * The parameters are a division, three optional employee filters, grouping, sorting, a billing
 * date range and an optional top-N count. The constructor binds each check box to the Enabled
 * state of the editor it guards and fills the grouping and sorting lists. OnLoad fills the
 * divisions, registers employee selectors, defaults the dates to the current month and restores
 * the saved top-N settings. GetCriteria reads the controls and writes the top-N settings back, so
 * OnLoad must run first because it creates config.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using DevExpress.XtraEditors.DXErrorProvider;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraEditors.Repository;

namespace SelbeRa.SmartClient.Accounting.Report {

    [SmartPart]
    public class TopClientsReportParameterView
        : LANBEREX.SmartClient.BusinessCore.Views.ReportParameterView
    {
        private IContainer components;
        /// <summary>
        /// Stays null until OnApplyMySettings runs from OnLoad, and afterwards is never null;
        /// OnSaveMySettings dereferences it.
        /// </summary>
        private TopClientsReportParameterViewConfig config;

        public TopClientsReportParameterView()
        {
            InitializeComponent();
            
            // Binds the check box's Checked to the button edit's Enabled with immediate update, so
            // ticking the box enables the editor at once; the designer leaves every button edit
            // disabled, so every box starts unchecked.
            respPersonCheckEdit.DataBindings.Add("Checked", respPersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            actingPersonCheckEdit.DataBindings.Add("Checked", actingPersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            clientPartnerCheckEdit.DataBindings.Add("Checked", clientPartnerButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            // unify the clientpartner's name
            clientPartnerCheckEdit.Text = UIResources.ClientPartner.EndsWith(":")? UIResources.ClientPartner : UIResources.ClientPartner + ":";
            // Same pairing for the top-N count; the spin edit starts disabled, so the count is off
            // until config or the user turns it on.
            topSelectedCheckEdit.DataBindings.Add("Checked", topSelectedSpinEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            //grouping
            var grouping = EnumUtils.ToBindingList<TopClientsReportGrouping, TopClientsReportGroupingInfo>().ToList();
            this.groupingComboBoxEdit.Properties.Items.Clear();
            this.groupingComboBoxEdit.Properties.Items.AddRange(grouping.ToArray());
            // Preselects BillingClient; if no item matches, EditValue becomes null and GetCriteria
            // still falls back to BillingClient.
            this.groupingComboBoxEdit.EditValue = grouping.FirstOrDefault(ei => (TopClientsReportGrouping)ei.InternalValue == TopClientsReportGrouping.BillingClient);
            // The designer's four plain-string items are cleared below and replaced by info
            // objects, because GetCriteria casts SelectedItem to ToClientsReportSortingInfo and a
            // string item would throw InvalidCastException.
            var sorting = EnumUtils.ToBindingList<TopClientsReportSorting, ToClientsReportSortingInfo>().ToList();
            this.sortingComboBoxEdit.Properties.Items.Clear();
            this.sortingComboBoxEdit.Properties.Items.AddRange(sorting.ToArray());
            this.sortingComboBoxEdit.EditValue = sorting.FirstOrDefault(ei => (TopClientsReportSorting)ei.InternalValue == TopClientsReportSorting.ChargeableValue);
            // the CheckEdit's localized content needs to be reconfigured

            actingPersonCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";
            // Overwrites the designer's literal captions with resource text plus a colon.
            respPersonCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";
        }
        protected override void OnLoad(EventArgs e)
        {
            //div
            this.UpdateLookUp(this.BusinessCoreService.FindDivisions(null).ToList());
            //persons
            this.WorkItem.Items.Add(new EmployeeSelector(this.respPersonButtonEdit));
            this.WorkItem.Items.Add(new EmployeeSelector(this.actingPersonButtonEdit));
            this.WorkItem.Items.Add(new EmployeeSelector(this.clientPartnerButtonEdit));
            //date
            DateTime now = DateTime.Today;
            // The range is the first to the last day of the current month: if today is the 15th of
            // a 30-day month, min is the 1st and max is the 1st of next month minus one day, the
            // 30th. For February the same steps give the 28th or 29th.
            var firstDay = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Local);
            this.minDateEdit.DateTime = firstDay.Date;
            this.maxDateEdit.DateTime = firstDay.Date.AddMonths(1).AddDays(-1);
            // limits
            this.OnApplyMySettings();
            // only show top selectors
            if (config.SelectedCount != null)
            {
                // Only a saved count overrides the designer default of 20.
                this.topSelectedSpinEdit.Value = config.SelectedCount.Value;
            }
            // Through the binding, this also enables or disables the spin edit.
            this.topSelectedCheckEdit.Checked = config.SelectedCountEnabled;
        }
        public override bool ValidateChildren()
        {
            // The base result is kept, and the date checks below can only turn it to false.
            bool retVal = base.ValidateChildren();
            ErrorProvider.ClearErrors();
            // A null date appears when the user clears it with the Delete button, shown as
            // "[Anytime]". GetCriteria casts both dates, so they must pass this check first. The
            // order of min and max is not checked.
            if (this.minDateEdit.EditValue == null) {
                ErrorProvider.SetError(this.minDateEdit, "Please specify a valid start date");
                retVal = false;
            }
            if (this.maxDateEdit.EditValue == null) {
                ErrorProvider.SetError(this.maxDateEdit, "Please specify a valid end date");
                retVal = false;
            }
            return retVal;
        }
        public TopClientsReport GetReport()
        {
            // Throws InvalidCastException if Report is not a TopClientsReport.
            return (TopClientsReport)this.Report;
        }
        private void UpdateLookUp(IList<Division> divisions)
        {
            // Prepends one null entry, so 3 divisions give 4 rows; picking the empty row sets
            // EditValue to null, which shows "(Show All Divisions)" and yields a null DivisionID.
            var divs = new Division[1].Concat(divisions).ToList();
            this.divisionsBindingSource.DataSource = divs;
            // Resets the selection to the null row after every reload.
            this.divisionLookUpEdit.EditValue = null;
        }
        public TopClientsReportCriteria GetCriteria()
        {
            long? personID = null;
            // The ID is set only when the box is ticked and the value is a FormattedEmployee;
            // otherwise it stays null.
            if (respPersonCheckEdit.Checked && this.respPersonButtonEdit.EditValue != null && this.respPersonButtonEdit.EditValue is FormattedEmployee)
            {
                personID = ((FormattedEmployee)this.respPersonButtonEdit.EditValue).EmployeeID;
            }
            long? actPersonID = null;
            if (actingPersonCheckEdit.Checked && this.actingPersonButtonEdit.EditValue != null && this.actingPersonButtonEdit.EditValue is FormattedEmployee)
            {
                actPersonID = ((FormattedEmployee)this.actingPersonButtonEdit.EditValue).EmployeeID;
            }
            long? clientPartnerID = null;
            if (clientPartnerCheckEdit.Checked && this.clientPartnerButtonEdit.EditValue != null && this.clientPartnerButtonEdit.EditValue is FormattedEmployee)
            {
                clientPartnerID = ((FormattedEmployee)this.clientPartnerButtonEdit.EditValue).EmployeeID;
            }
            Division div = this.divisionLookUpEdit.EditValue as Division;
            // SelectedItem is null after the Delete button clears the combo; the criteria below
            // substitute the defaults.
            TopClientsReportGroupingInfo groupingInfo = (TopClientsReportGroupingInfo)this.groupingComboBoxEdit.SelectedItem;
            ToClientsReportSortingInfo sortingInfo = (ToClientsReportSortingInfo)this.sortingComboBoxEdit.SelectedItem;

            // Runs on every call, so the top-N state is saved even when the criteria are only
            // built, not run.
            OnSaveMySettings();

            // The BillingPeriod casts throw if either date is null, so ValidateChildren must pass
            // first. SelectedCount is null whenever the box is unticked.
            return new TopClientsReportCriteria{
                DivisionID = div != null? div.DivisionID : null,
                                                       ResponsiblePersonID = personID,
                ActingPersonID = actPersonID,
                ClientPartnerID = clientPartnerID,
                Grouping = groupingInfo == null? TopClientsReportGrouping.BillingClient:(TopClientsReportGrouping)groupingInfo.InternalValue,
                Sorting = sortingInfo == null? TopClientsReportSorting.ChargeableValue:(TopClientsReportSorting)sortingInfo.InternalValue,
                BillingPeriod = new Range<DateTime>((DateTime)this.minDateEdit.EditValue, (DateTime)this.maxDateEdit.EditValue),
                SelectedCount = this.topSelectedCheckEdit.Checked ? (int?)this.topSelectedSpinEdit.Value : null
            };
        }
        private void OnApplyMySettings()
        {
            this.config = this.GetViewConfig<TopClientsReportParameterViewConfig>();
            // A missing stored config becomes a fresh one, so OnLoad can always read
            // config.SelectedCount.
            if (this.config == null) this.config = new TopClientsReportParameterViewConfig();
        }
        private void OnSaveMySettings()
        {
            this.config.SelectedCountEnabled = topSelectedCheckEdit.Checked;
            // Stores the count even while the spin edit is disabled, so the number and the checked
            // state are restored separately. The decimal-to-int cast is exact because the spin
            // edit allows only whole numbers from 1 to 999999.
            this.config.SelectedCount = (int)this.topSelectedSpinEdit.Value;
            this.SaveViewConfig<TopClientsReportParameterViewConfig>(this.config);
        }
        /// <summary>
        /// CompositeUI injects this before OnLoad, which uses it to fetch the divisions.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        protected override void Dispose( bool disposing )
        {
            // The container owns divisionsBindingSource, so disposing it releases the binding
            // source too.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Layout only, apart from defaults the code relies on: the three button edits and the spin
        /// edit start disabled, the count starts at 20 within 1..999999, and both dates start null.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource( this.components );
            this.respPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.respPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.groupingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.sortingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.datePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.minDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.maxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.topSelectedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.topSelectedSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.clientPartnerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientPartnerButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sortingComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePanelControl)).BeginInit();
            this.datePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.topSelectedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.topSelectedSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerButtonEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(131, 3);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(180, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // respPersonCheckEdit
            // 
            this.respPersonCheckEdit.Location = new System.Drawing.Point(4, 56);
            this.respPersonCheckEdit.Name = "respPersonCheckEdit";
            this.respPersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.respPersonCheckEdit.Size = new System.Drawing.Size(121, 19);
            this.respPersonCheckEdit.TabIndex = 4;
            // 
            // respPersonButtonEdit
            // 
            this.respPersonButtonEdit.Enabled = false;
            this.respPersonButtonEdit.Location = new System.Drawing.Point(131, 56);
            this.respPersonButtonEdit.Name = "respPersonButtonEdit";
            this.respPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.respPersonButtonEdit.Size = new System.Drawing.Size(180, 20);
            this.respPersonButtonEdit.TabIndex = 5;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(342, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 13);
            this.labelControl2.TabIndex = 10;
            this.labelControl2.Text = "Group By:";
            // 
            // actingPersonButtonEdit
            // 
            this.actingPersonButtonEdit.Enabled = false;
            this.actingPersonButtonEdit.Location = new System.Drawing.Point(131, 82);
            this.actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            this.actingPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingPersonButtonEdit.Size = new System.Drawing.Size(180, 20);
            this.actingPersonButtonEdit.TabIndex = 7;
            // 
            // actingPersonCheckEdit
            // 
            this.actingPersonCheckEdit.Location = new System.Drawing.Point(4, 83);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            this.actingPersonCheckEdit.Size = new System.Drawing.Size(121, 19);
            this.actingPersonCheckEdit.TabIndex = 6;
            // 
            // groupingComboBoxEdit
            // 
            this.groupingComboBoxEdit.EditValue = "";
            this.groupingComboBoxEdit.Location = new System.Drawing.Point(436, 3);
            this.groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            this.groupingComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.groupingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.groupingComboBoxEdit.Size = new System.Drawing.Size(162, 20);
            this.groupingComboBoxEdit.TabIndex = 11;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(6, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(40, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Division:";
            // 
            // sortingComboBoxEdit
            // 
            this.sortingComboBoxEdit.EditValue = "";
            this.sortingComboBoxEdit.Location = new System.Drawing.Point(436, 29);
            this.sortingComboBoxEdit.Name = "sortingComboBoxEdit";
            this.sortingComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.sortingComboBoxEdit.Properties.Items.AddRange(new object[] {
            "Chargeable Value",
            "Debtor Outstanding",
            "Fees Billed",
            "Fees Collected"});
            this.sortingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.sortingComboBoxEdit.Size = new System.Drawing.Size(162, 20);
            this.sortingComboBoxEdit.TabIndex = 13;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(342, 32);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(39, 13);
            this.labelControl3.TabIndex = 12;
            this.labelControl3.Text = "Sort By:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(6, 32);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(56, 13);
            this.labelControl4.TabIndex = 2;
            this.labelControl4.Text = "Billing Date:";
            // 
            // datePanelControl
            // 
            this.datePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.datePanelControl.Controls.Add(this.minDateEdit);
            this.datePanelControl.Controls.Add(this.maxDateEdit);
            this.datePanelControl.Location = new System.Drawing.Point(131, 29);
            this.datePanelControl.Name = "datePanelControl";
            this.datePanelControl.Size = new System.Drawing.Size(180, 20);
            this.datePanelControl.TabIndex = 3;
            // 
            // minDateEdit
            // 
            this.minDateEdit.EditValue = null;
            this.minDateEdit.Location = new System.Drawing.Point(0, 0);
            this.minDateEdit.Name = "minDateEdit";
            this.minDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.minDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.minDateEdit.Properties.NullText = "[Anytime]";
            this.minDateEdit.Size = new System.Drawing.Size(87, 20);
            this.minDateEdit.TabIndex = 0;
            // 
            // maxDateEdit
            // 
            this.maxDateEdit.EditValue = null;
            this.maxDateEdit.Location = new System.Drawing.Point(93, 0);
            this.maxDateEdit.Name = "maxDateEdit";
            this.maxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.maxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.maxDateEdit.Properties.NullText = "[Anytime]";
            this.maxDateEdit.Size = new System.Drawing.Size(87, 20);
            this.maxDateEdit.TabIndex = 1;
            // 
            // topSelectedCheckEdit
            // 
            this.topSelectedCheckEdit.Location = new System.Drawing.Point(340, 57);
            this.topSelectedCheckEdit.Name = "topSelectedCheckEdit";
            this.topSelectedCheckEdit.Properties.Caption = "Only show top";
            this.topSelectedCheckEdit.Size = new System.Drawing.Size(98, 19);
            this.topSelectedCheckEdit.TabIndex = 14;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(492, 59);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(30, 13);
            this.labelControl5.TabIndex = 16;
            this.labelControl5.Text = "clients";
            // 
            // topSelectedSpinEdit
            // 
            this.topSelectedSpinEdit.EditValue = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.topSelectedSpinEdit.Enabled = false;
            this.topSelectedSpinEdit.Location = new System.Drawing.Point(436, 55);
            this.topSelectedSpinEdit.Name = "topSelectedSpinEdit";
            this.topSelectedSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.topSelectedSpinEdit.Properties.IsFloatValue = false;
            this.topSelectedSpinEdit.Properties.Mask.EditMask = "N00";
            this.topSelectedSpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.topSelectedSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.topSelectedSpinEdit.Size = new System.Drawing.Size(50, 20);
            this.topSelectedSpinEdit.TabIndex = 15;
            // 
            // clientPartnerCheckEdit
            // 
            this.clientPartnerCheckEdit.Location = new System.Drawing.Point(4, 109);
            this.clientPartnerCheckEdit.Name = "clientPartnerCheckEdit";
            this.clientPartnerCheckEdit.Properties.Caption = "Client Partner:";
            this.clientPartnerCheckEdit.Size = new System.Drawing.Size(121, 19);
            this.clientPartnerCheckEdit.TabIndex = 8;
            // 
            // clientPartnerButtonEdit
            // 
            this.clientPartnerButtonEdit.Enabled = false;
            this.clientPartnerButtonEdit.Location = new System.Drawing.Point(131, 108);
            this.clientPartnerButtonEdit.Name = "clientPartnerButtonEdit";
            this.clientPartnerButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientPartnerButtonEdit.Size = new System.Drawing.Size(180, 20);
            this.clientPartnerButtonEdit.TabIndex = 9;
            // 
            // TopClientsReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.clientPartnerCheckEdit);
            this.Controls.Add( this.clientPartnerButtonEdit );
            this.Controls.Add(this.topSelectedSpinEdit);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.topSelectedCheckEdit);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.datePanelControl);
            this.Controls.Add(this.sortingComboBoxEdit);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.groupingComboBoxEdit);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.actingPersonCheckEdit);
            this.Controls.Add(this.respPersonCheckEdit);
            this.Controls.Add(this.actingPersonButtonEdit);
            this.Controls.Add(this.respPersonButtonEdit);
            this.Controls.Add(this.divisionLookUpEdit);
            this.MinimumSize = new System.Drawing.Size(613, 132);
            this.Name = "TopClientsReportParameterView";
            this.Size = new System.Drawing.Size(613, 132);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sortingComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePanelControl)).EndInit();
            this.datePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.topSelectedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.topSelectedSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerButtonEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Controls created in InitializeComponent; the constructor, OnLoad and GetCriteria read
        /// and bind them by these fields.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.CheckEdit respPersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit respPersonButtonEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ButtonEdit actingPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit groupingComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit sortingComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.PanelControl datePanelControl;
        private DevExpress.XtraEditors.DateEdit minDateEdit;
        private DevExpress.XtraEditors.DateEdit maxDateEdit;
        private DevExpress.XtraEditors.CheckEdit topSelectedCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.SpinEdit topSelectedSpinEdit;
        private DevExpress.XtraEditors.CheckEdit clientPartnerCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientPartnerButtonEdit;
    }
}
