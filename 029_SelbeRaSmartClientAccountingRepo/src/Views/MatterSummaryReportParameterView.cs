/*
 * Builds the filter panel for a matters report, where each check box decides whether its
 * neighbouring editor's value goes into the criteria. The constructor binds each check box to its
 * editor's Enabled state. OnLoad relies on the injected services to fill the lookups and to
 * register the client and employee selectors with the WorkItem. Committing a client stores it in
 * selectedClient. GetCriteria then reads every control and the label filter into a new
 * MattersReportCriteria, leaving a field null when its check box is off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes;
using DevExpress.XtraEditors.Controls;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using SelbeRa.Accounting.Resources;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.BusinessCore.Interface.Constants;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    [SmartPart]
    public class MatterSummaryReportParameterView : ReportParameterView
    {
        #region Properties

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// Given a default opening period by the constructor; GetCriteria builds a fresh criteria
        /// object and does not read this field.
        /// </summary>
        private MattersReportCriteria criteria;
        /// <summary>
        /// Holds the last client committed through the client selector and stays null until one is
        /// committed. GetCriteria treats null as no client filter even when the client box is
        /// checked.
        /// </summary>
        private FormattedClient selectedClient;

        #endregion Properties

        #region Constructor(s) and Designer Generated Code

        public MatterSummaryReportParameterView()
        {
            InitializeComponent();

            // Binds the check box's Checked to the editor's Enabled with the editor as data
            // source, so ticking enables the editor. Because the editor is created disabled, each
            // box also starts unchecked.
            employeeCheckEdit.DataBindings.Add("Checked", employeeButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            clientCheckEdit.DataBindings.Add("Checked", clientButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            responsiblePersonCheckEdit.DataBindings.Add("Checked", responsiblePersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            assistingCheckEdit.DataBindings.Add("Checked", assistingButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            categoryCheckEdit.DataBindings.Add("Checked", categoryLookUpEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            divisionCheckEdit.DataBindings.Add("Checked", divisionLookUpEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            periodCheckEdit.DataBindings.Add("Checked", datePanelControl, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            // This binding runs the other way: the combo's Enabled follows
            // statusCheckEdit.Checked. The designer sets that to true, so the status filter starts
            // on.
            statusesCheckedComboBox.DataBindings.Add("Enabled", statusCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
            characteristicsCheckEdit.DataBindings.Add("Checked", characteristicsLookUpEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);

			// The default start is the first day of the previous month and the end is the first
			// day of the current month, both at local midnight. In January, AddMonths(-1) rolls
			// the start back into December of the prior year.
			var dateMin = DateTime.Today.AddMonths(-1);
			dateMin = new DateTime(dateMin.Year, dateMin.Month, 1, 0, 0, 0, DateTimeKind.Local);
			criteria = new MattersReportCriteria
			{
				OpenPeriodStart = dateMin,
				OpenPeriodEnd = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0, DateTimeKind.Local)
			};
            employeeCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";
            responsiblePersonCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";
        }

        /// <summary>
        /// Owns the binding sources created in InitializeComponent, so disposing it in Dispose
        /// releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.DateEdit minDateEdit;
        private DevExpress.XtraEditors.PanelControl datePanelControl;
        private DevExpress.XtraEditors.DateEdit maxDateEdit;
        private DevExpress.XtraEditors.LookUpEdit categoryLookUpEdit;
        private System.Windows.Forms.BindingSource matterCategoryBindingSource;
        private DevExpress.XtraEditors.CheckEdit categoryCheckEdit;
        private DevExpress.XtraEditors.CheckEdit responsiblePersonCheckEdit;
        private DevExpress.XtraEditors.CheckEdit employeeCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit responsiblePersonButtonEdit;
        private DevExpress.XtraEditors.ButtonEdit employeeButtonEdit;
        private DevExpress.XtraEditors.CheckEdit divisionCheckEdit;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.CheckEdit periodCheckEdit;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private DevExpress.XtraEditors.CheckEdit showCommentsCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit statusesCheckedComboBox;
        private System.Windows.Forms.BindingSource statusBindingSource;
        private DevExpress.XtraEditors.CheckEdit statusCheckEdit;
        private DevExpress.XtraEditors.CheckEdit characteristicsCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit characteristicsLookUpEdit;
        private System.Windows.Forms.BindingSource characteristicsBindingSource;
        private DevExpress.XtraEditors.CheckEdit assistingCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit assistingButtonEdit;
        private LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl matterLabelFilterUserControl1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The editors are created disabled and their NullText shows the "all" or "anytime" meaning
        /// of an empty value. Only statusCheckEdit is pre-checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.minDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.datePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.maxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.categoryLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.matterCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.categoryCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsiblePersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.employeeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsiblePersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.employeeButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.divisionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.periodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.showCommentsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.statusesCheckedComboBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.statusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.characteristicsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.characteristicsLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.characteristicsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.assistingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.assistingButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.matterLabelFilterUserControl1 = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePanelControl)).BeginInit();
            this.datePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showCommentsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusesCheckedComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.assistingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.assistingButtonEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // minDateEdit
            // 
            this.minDateEdit.EditValue = null;
            this.minDateEdit.Location = new System.Drawing.Point(0, 0);
            this.minDateEdit.Name = "minDateEdit";
            this.minDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.minDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.minDateEdit.Properties.NullText = "[Anytime]";
            this.minDateEdit.Size = new System.Drawing.Size(87, 20);
            this.minDateEdit.TabIndex = 12;
            // 
            // datePanelControl
            // 
            this.datePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.datePanelControl.Controls.Add(this.minDateEdit);
            this.datePanelControl.Controls.Add(this.maxDateEdit);
            this.datePanelControl.Enabled = false;
            this.datePanelControl.Location = new System.Drawing.Point(444, 34);
            this.datePanelControl.Name = "datePanelControl";
            this.datePanelControl.Size = new System.Drawing.Size(180, 20);
            this.datePanelControl.TabIndex = 33;
            // 
            // maxDateEdit
            // 
            this.maxDateEdit.EditValue = null;
            this.maxDateEdit.Location = new System.Drawing.Point(93, 0);
            this.maxDateEdit.Name = "maxDateEdit";
            this.maxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.maxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.maxDateEdit.Properties.NullText = "[Anytime]";
            this.maxDateEdit.Size = new System.Drawing.Size(87, 20);
            this.maxDateEdit.TabIndex = 12;
            // 
            // categoryLookUpEdit
            // 
            this.categoryLookUpEdit.Enabled = false;
            this.categoryLookUpEdit.Location = new System.Drawing.Point(444, 8);
            this.categoryLookUpEdit.Name = "categoryLookUpEdit";
            this.categoryLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.categoryLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 33, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.categoryLookUpEdit.Properties.DataSource = this.matterCategoryBindingSource;
            this.categoryLookUpEdit.Properties.DisplayMember = "Name";
            this.categoryLookUpEdit.Properties.NullText = "[All Matter Category]";
            this.categoryLookUpEdit.Properties.ValueMember = "Value";
            this.categoryLookUpEdit.Size = new System.Drawing.Size(180, 20);
            this.categoryLookUpEdit.TabIndex = 32;
            // 
            // matterCategoryBindingSource
            // 
            this.matterCategoryBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.PropertyValue);
            // 
            // categoryCheckEdit
            // 
            this.categoryCheckEdit.Location = new System.Drawing.Point(313, 8);
            this.categoryCheckEdit.Name = "categoryCheckEdit";
            this.categoryCheckEdit.Properties.Caption = "Matter Category:";
            this.categoryCheckEdit.Size = new System.Drawing.Size(110, 20);
            this.categoryCheckEdit.TabIndex = 31;
            // 
            // responsiblePersonCheckEdit
            // 
            this.responsiblePersonCheckEdit.Location = new System.Drawing.Point(8, 60);
            this.responsiblePersonCheckEdit.Name = "responsiblePersonCheckEdit";
            this.responsiblePersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.responsiblePersonCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.responsiblePersonCheckEdit.TabIndex = 29;
            // 
            // employeeCheckEdit
            // 
            this.employeeCheckEdit.Location = new System.Drawing.Point(8, 86);
            this.employeeCheckEdit.Name = "employeeCheckEdit";
            this.employeeCheckEdit.Properties.Caption = "Acting Person:";
            this.employeeCheckEdit.Size = new System.Drawing.Size(108, 20);
            this.employeeCheckEdit.TabIndex = 30;
            // 
            // responsiblePersonButtonEdit
            // 
            this.responsiblePersonButtonEdit.Enabled = false;
            this.responsiblePersonButtonEdit.Location = new System.Drawing.Point(139, 60);
            this.responsiblePersonButtonEdit.Name = "responsiblePersonButtonEdit";
            this.responsiblePersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.responsiblePersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.responsiblePersonButtonEdit.TabIndex = 27;
            // 
            // employeeButtonEdit
            // 
            this.employeeButtonEdit.Enabled = false;
            this.employeeButtonEdit.Location = new System.Drawing.Point(139, 86);
            this.employeeButtonEdit.Name = "employeeButtonEdit";
            this.employeeButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.employeeButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.employeeButtonEdit.TabIndex = 28;
            // 
            // divisionCheckEdit
            // 
            this.divisionCheckEdit.Location = new System.Drawing.Point(8, 8);
            this.divisionCheckEdit.Name = "divisionCheckEdit";
            this.divisionCheckEdit.Properties.Caption = "Division";
            this.divisionCheckEdit.Size = new System.Drawing.Size(75, 20);
            this.divisionCheckEdit.TabIndex = 23;
            this.divisionCheckEdit.CheckedChanged += new System.EventHandler(this.divisionCheckEdit_CheckedChanged);
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // periodCheckEdit
            // 
            this.periodCheckEdit.Location = new System.Drawing.Point(313, 34);
            this.periodCheckEdit.Name = "periodCheckEdit";
            this.periodCheckEdit.Properties.Caption = "Opened Between:";
            this.periodCheckEdit.Size = new System.Drawing.Size(125, 20);
            this.periodCheckEdit.TabIndex = 25;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point(8, 34);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client";
            this.clientCheckEdit.Size = new System.Drawing.Size(75, 20);
            this.clientCheckEdit.TabIndex = 24;
            this.clientCheckEdit.CheckedChanged += new System.EventHandler(this.clientCheckEdit_CheckedChanged);
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.Enabled = false;
            this.clientButtonEdit.Location = new System.Drawing.Point(139, 34);
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.clientButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.clientButtonEdit.TabIndex = 22;
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Enabled = false;
            this.divisionLookUpEdit.Location = new System.Drawing.Point(139, 8);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Properties.ShowFooter = false;
            this.divisionLookUpEdit.Properties.ShowHeader = false;
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(155, 20);
            this.divisionLookUpEdit.TabIndex = 21;
            // 
            // showCommentsCheckEdit
            // 
            this.showCommentsCheckEdit.Location = new System.Drawing.Point(313, 112);
            this.showCommentsCheckEdit.Name = "showCommentsCheckEdit";
            this.showCommentsCheckEdit.Properties.Caption = "&Show matter comments";
            this.showCommentsCheckEdit.Size = new System.Drawing.Size(170, 20);
            this.showCommentsCheckEdit.TabIndex = 20;
            this.showCommentsCheckEdit.CheckedChanged += new System.EventHandler(this.showCommentsCheckEdit_CheckedChanged);
            // 
            // statusesCheckedComboBox
            // 
            this.statusesCheckedComboBox.Enabled = false;
            this.statusesCheckedComboBox.Location = new System.Drawing.Point(444, 60);
            this.statusesCheckedComboBox.Name = "statusesCheckedComboBox";
            this.statusesCheckedComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusesCheckedComboBox.Properties.DataSource = this.statusBindingSource;
            this.statusesCheckedComboBox.Properties.DisplayMember = "DisplayName";
            this.statusesCheckedComboBox.Properties.ValueMember = "InternalValue";
            this.statusesCheckedComboBox.Size = new System.Drawing.Size(180, 20);
            this.statusesCheckedComboBox.TabIndex = 51;
            // 
            // statusBindingSource
            // 
            this.statusBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Constants.MatterStatusTypeInfo);
            // 
            // statusCheckEdit
            // 
            this.statusCheckEdit.EditValue = true;
            this.statusCheckEdit.Location = new System.Drawing.Point(313, 60);
            this.statusCheckEdit.Name = "statusCheckEdit";
            this.statusCheckEdit.Properties.Caption = "Matter Status:";
            this.statusCheckEdit.Size = new System.Drawing.Size(110, 20);
            this.statusCheckEdit.TabIndex = 50;
            // 
            // characteristicsCheckEdit
            // 
            this.characteristicsCheckEdit.Location = new System.Drawing.Point(313, 86);
            this.characteristicsCheckEdit.Name = "characteristicsCheckEdit";
            this.characteristicsCheckEdit.Properties.Caption = "Characteristics:";
            this.characteristicsCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.characteristicsCheckEdit.TabIndex = 53;
            // 
            // characteristicsLookUpEdit
            // 
            this.characteristicsLookUpEdit.Enabled = false;
            this.characteristicsLookUpEdit.Location = new System.Drawing.Point(444, 86);
            this.characteristicsLookUpEdit.Name = "characteristicsLookUpEdit";
            this.characteristicsLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.characteristicsLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.characteristicsLookUpEdit.Properties.DataSource = this.characteristicsBindingSource;
            this.characteristicsLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.characteristicsLookUpEdit.Properties.NullText = "[Show All Characteristics]";
            this.characteristicsLookUpEdit.Properties.ShowFooter = false;
            this.characteristicsLookUpEdit.Properties.ShowHeader = false;
            this.characteristicsLookUpEdit.Properties.ValueMember = "InternalValue";
            this.characteristicsLookUpEdit.Size = new System.Drawing.Size(180, 20);
            this.characteristicsLookUpEdit.TabIndex = 52;
            // 
            // characteristicsBindingSource
            // 
            this.characteristicsBindingSource.DataSource = typeof(LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.MatterCharacteristicsInfo);
            // 
            // assistingCheckEdit
            // 
            this.assistingCheckEdit.Location = new System.Drawing.Point(8, 112);
            this.assistingCheckEdit.Name = "assistingCheckEdit";
            this.assistingCheckEdit.Properties.Caption = "Assisting Person:";
            this.assistingCheckEdit.Size = new System.Drawing.Size(125, 20);
            this.assistingCheckEdit.TabIndex = 55;
            // 
            // assistingButtonEdit
            // 
            this.assistingButtonEdit.Enabled = false;
            this.assistingButtonEdit.Location = new System.Drawing.Point(139, 112);
            this.assistingButtonEdit.Name = "assistingButtonEdit";
            this.assistingButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.assistingButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.assistingButtonEdit.TabIndex = 54;
            // 
            // matterLabelFilterUserControl1
            // 
            this.matterLabelFilterUserControl1.Location = new System.Drawing.Point(640, 5);
            this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            this.matterLabelFilterUserControl1.Size = new System.Drawing.Size(355, 60);
            this.matterLabelFilterUserControl1.TabIndex = 56;
            // 
            // MatterSummaryReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.matterLabelFilterUserControl1);
            this.Controls.Add(this.assistingCheckEdit);
            this.Controls.Add(this.assistingButtonEdit);
            this.Controls.Add(this.characteristicsCheckEdit);
            this.Controls.Add(this.characteristicsLookUpEdit);
            this.Controls.Add(this.statusesCheckedComboBox);
            this.Controls.Add(this.statusCheckEdit);
            this.Controls.Add(this.datePanelControl);
            this.Controls.Add(this.categoryLookUpEdit);
            this.Controls.Add(this.categoryCheckEdit);
            this.Controls.Add(this.responsiblePersonCheckEdit);
            this.Controls.Add(this.employeeCheckEdit);
            this.Controls.Add(this.responsiblePersonButtonEdit);
            this.Controls.Add(this.employeeButtonEdit);
            this.Controls.Add(this.divisionCheckEdit);
            this.Controls.Add(this.periodCheckEdit);
            this.Controls.Add(this.clientCheckEdit);
            this.Controls.Add(this.clientButtonEdit);
            this.Controls.Add(this.divisionLookUpEdit);
            this.Controls.Add(this.showCommentsCheckEdit);
            this.MinimumSize = new System.Drawing.Size(738, 150);
            this.Name = "MatterSummaryReportParameterView";
            this.Size = new System.Drawing.Size(1000, 150);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePanelControl)).EndInit();
            this.datePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showCommentsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusesCheckedComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.assistingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.assistingButtonEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Constructor(s) and Designer Generated Code

        #region Overrides

        /// <summary>
        /// BusinessCoreService, AccountingService and EntityTranslatorService must be injected
        /// before the view loads, because every lookup is fetched here.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            var divisions = BusinessCoreService.FindDivisions(null).ToList();
            // Each returned property value is translated to a PropertyValue and sorted by Name so
            // the category list appears alphabetically.
            var categories = BusinessCoreService
                .FindPropertyValues(9L).Select(pv => EntityTranslatorService.Translate<PropertyValue>(pv)).OrderBy(pva => pva.Name).ToList();
            var statuses = EnumUtils.ToBindingList<MatterStatusType, MatterStatusTypeInfo>();
            // MatterVirtualClosed is removed, so it can never be chosen as a characteristics
            // filter.
            var characteristics = EnumUtils.ToBindingList<MatterCharacteristics, MatterCharacteristicsInfo>()
                                .Where(it => it.InternalValue != MatterCharacteristics.MatterVirtualClosed).ToList();

            UpdateLookUp(divisions, categories, statuses, characteristics);

            // Each selector is added to WorkItem.Items and attached to its button edit. Only the
            // client selector's commit event is handled. Employees are read later straight from
            // the button edits' EditValue.
            var clientSelector = new ClientSelector(clientButtonEdit);
            WorkItem.Items.Add(clientSelector);
            clientSelector.ItemSelectionCommitted += selector_ItemSelectionCommitted;

            var employeeSelector = new EmployeeSelector(employeeButtonEdit);
            WorkItem.Items.Add(employeeSelector);

            var responsiblePersonSelector = new EmployeeSelector(responsiblePersonButtonEdit);
            WorkItem.Items.Add(responsiblePersonSelector);

            var assistingPersonSelector = new EmployeeSelector(assistingButtonEdit);
            WorkItem.Items.Add(assistingPersonSelector);

            // Only labels of the matter label type are passed to the label filter control, which
            // supplies the include and exclude lists in GetCriteria.
            var matterLabels = AccountingService.FindLabels(new LabelCriteria() { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Matter }).ToList();
            matterLabelFilterUserControl1.BindMatterLabels(matterLabels);
        }

        private void selector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            // The `as` cast yields null for an item that is not a FormattedClient, which clears
            // the client filter.
            selectedClient = e.SelectedItem as FormattedClient;
        }

        /// <summary>
        /// Every filter is null unless its check box is checked, except IncludeMatterComments and
        /// the label lists. For example, with only Client checked and a client committed, ClientID
        /// is set and DivisionID, the period and the employee IDs are all null.
        /// </summary>
        public MattersReportCriteria GetCriteria()
        {
            // Null means no status filter. When the box is checked but no item is ticked, the
            // result is an empty array rather than null.
            MatterStatusType[] matterStatuses = null;
            if (statusCheckEdit.Checked)
            {
                matterStatuses = statusesCheckedComboBox.Properties.Items.Cast<CheckedListBoxItem>()
                    .Where(li => li.CheckState == System.Windows.Forms.CheckState.Checked)
                    .Select(li => (MatterStatusType)li.Value).ToArray();
            }

            // A cleared date editor has a null EditValue, which casts to a null (open) bound. An
            // empty division row fails the `as long?` test and gives null. The category value is
            // expected to be a SqlVariant because the lookup's ValueMember is Value.
            return new MattersReportCriteria
                {
                    OpenPeriodStart =  periodCheckEdit.Checked ? (DateTime?)minDateEdit.EditValue : null,
                    OpenPeriodEnd = periodCheckEdit.Checked ? (DateTime?)maxDateEdit.EditValue : null,
                    DivisionID = divisionCheckEdit.Checked ? divisionLookUpEdit.EditValue as long? : null,
                    IncludeMatterComments = showCommentsCheckEdit.Checked,
                    ClientID = clientCheckEdit.Checked && selectedClient != null ? selectedClient.ClientID : null,
                    MatterCategory = categoryCheckEdit.Checked && categoryLookUpEdit.EditValue != null ? ((SqlVariant)categoryLookUpEdit.EditValue).StringValue : null,
                    MatterStatuses = matterStatuses, 
                    ActingEmployeeID = employeeCheckEdit.Checked && employeeButtonEdit.EditValue != null ? (long?)((FormattedEmployee)employeeButtonEdit.EditValue).EmployeeID : null,
                    ResponsibleEmployeeID = responsiblePersonCheckEdit.Checked && responsiblePersonButtonEdit.EditValue != null ? (long?)((FormattedEmployee)responsiblePersonButtonEdit.EditValue).EmployeeID : null,
                    AssistingEmployeeID = assistingCheckEdit.Checked && assistingButtonEdit.EditValue != null ? (long?)((FormattedEmployee)assistingButtonEdit.EditValue).EmployeeID : null,
                    Characteristics = characteristicsCheckEdit.Checked ? (MatterCharacteristics?)characteristicsLookUpEdit.EditValue : null,
                    IncludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(false),
                    IncludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(false),
                    ExcludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(true),
                    ExcludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(true)
                };
        }

        /// <summary>
        /// Callers must pass at least one status, because statuses[0] is read to preselect the
        /// first status.
        /// </summary>
        private void UpdateLookUp(IList<Division> divisions, IList<PropertyValue> categories, IList<MatterStatusTypeInfo> statuses, IList<MatterCharacteristicsInfo> characteristics)
        {
            // A leading null row lets the user pick an empty entry, which the lookup shows as its
            // NullText ("all divisions"). Categories get the same leading null below.
            var allDivs = new List<Division>{null}.Concat(divisions).ToList();
            divisionsBindingSource.DataSource = allDivs;
            divisionLookUpEdit.EditValue = null;

            matterCategoryBindingSource.DataSource = new List<PropertyValue> {null}.Concat(categories).ToList();

            statusBindingSource.DataSource = statuses;
            statusesCheckedComboBox.SetEditValue(statuses[0].InternalValue);
            characteristicsBindingSource.DataSource = characteristics;
        }

        /// <summary>
        /// Repeats the effect of the Checked-to-Enabled binding set up in the constructor.
        /// </summary>
        private void divisionCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            divisionLookUpEdit.Enabled = divisionCheckEdit.Checked;
        }

        /// <summary>
        /// Repeats the effect of the Checked-to-Enabled binding for the client editor.
        /// </summary>
        private void clientCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            clientButtonEdit.Enabled = clientCheckEdit.Checked;
        }
        #endregion Overrides

        private void showCommentsCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
        }
    }
}
