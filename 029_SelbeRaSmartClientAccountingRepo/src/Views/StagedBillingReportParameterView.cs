/*
 * Collects the filter values for the staged billing report and turns them into a matter search
 * criteria and a staged billing criteria. The constructor ties each filter check box to the
 * enabled state of its editor. OnLoad fills the division and category lookups, attaches selectors
 * to the client, matter and employee editors, sets the commenced dates to the current month and
 * binds the matter labels. ValidateChildren flags a checked client, matter or responsible person
 * box that has no value. GetCriteria then reads the controls and treats an unchecked box as no
 * filter, taking the client ID from the client selector's event and the matter and employee IDs
 * straight from their editors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Report;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using DateEdit = DevExpress.XtraEditors.DateEdit;
using Label = LANBEREX.Infrastructure.Domain.Label;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    /// <summary>
    /// View containing Staged Billing Report parameters.
    /// </summary>
    [SmartPart]
    public class StagedBillingReportParameterView : ReportParameterView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StagedBillingReportParameterView" /> class.
        /// </summary>
        public StagedBillingReportParameterView()
        {
            // Designer setup must run first, because the bindings below need the controls it
            // creates.
            InitializeComponent();

            // Bind the edit controls to their check edits
            responsiblePersonCheckEdit.DataBindings.Add("Checked", responsiblePersonButtonEdit, "Enabled", false,
                                        DataSourceUpdateMode.OnPropertyChanged);

            // Each binding reads the editor's Enabled into the box's Checked. With
            // OnPropertyChanged, a toggle writes straight back to Enabled, so a box whose editor
            // the designer leaves disabled starts unchecked.
            actingPersonCheckEdit.DataBindings.Add("Checked", actingPersonButtonEdit, "Enabled", false,
                                        DataSourceUpdateMode.OnPropertyChanged);

            clientCheckEdit.DataBindings.Add("Checked", clientButtonEdit, "Enabled", false,
                                      DataSourceUpdateMode.OnPropertyChanged);

            matterCheckEdit.DataBindings.Add("Checked", matterButtonEdit, "Enabled", false,
                                     DataSourceUpdateMode.OnPropertyChanged);

            // Unlike the other editors and the complete panel, the commenced panel is not disabled
            // in the designer, so this box follows an enabled panel.
            commencedPeriodCheckEdit.DataBindings.Add("Checked", commencedPeriodPanelControl, "Enabled", false,
                                       DataSourceUpdateMode.OnPropertyChanged);

            completePeriodCheckEdit.DataBindings.Add("Checked", completePeriodPanelControl, "Enabled", false,
                                                       DataSourceUpdateMode.OnPropertyChanged);

            // Holds local midnight on day 1 of the current month, so the default commence range
            // runs from then to today.
            DateTime firstMonthOfCurrentYear = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, DateTimeKind.Local);
            criteria = new StagedBillingReportCriteria
            {
                CommencePeriod = new Range<DateTime?>(firstMonthOfCurrentYear, DateTime.Today)
            };

            // Replaces the designer captions with resource text plus a colon.
            actingPersonCheckEdit.Properties.Caption = UIResources.ActingPerson + @":";
            responsiblePersonCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + @":";
        }

        /// <summary>
        /// Set in the constructor with a default commence range; GetCriteria builds a new criteria
        /// object instead of reading this one.
        /// </summary>
        private StagedBillingReportCriteria criteria;

        /// <summary>
        /// Handles the OnLoad event.
        /// </summary>
        /// <param name="e">
        /// The <see cref="EventArgs" /> instance containing the event data.
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The division list is materialised so UpdateLookUp can prepend its empty row.
            var divisions = BusinessCoreService.FindDivisions(null).ToList();
            // Category property values are translated to PropertyValue and sorted by Name before
            // binding.
            var categories = BusinessCoreService
                             .FindPropertyValues(MatterPropertyID.MatterCategories)
                             .Select(pv => EntityTranslatorService.Translate<PropertyValue>(pv))
                             .OrderBy(pva => pva.Name)
                             .ToList();

            UpdateLookUp(divisions, categories);

            // Each selector is attached to its button edit and added to the WorkItem. Only the
            // client selector's commit event is handled, and it feeds selectedClient.
            var clientSelector = new ClientSelector(clientButtonEdit);
            WorkItem.Items.Add(clientSelector);
            clientSelector.ItemSelectionCommitted += selector_ItemSelectionCommitted;

            MatterSelector matterSelector = new MatterSelector(matterButtonEdit);
            WorkItem.Items.Add(matterSelector);

            EmployeeSelector responsibleEmployeeSelector = new EmployeeSelector(responsiblePersonButtonEdit);
            WorkItem.Items.Add(responsibleEmployeeSelector);

            EmployeeSelector actingEmployeeSelector = new EmployeeSelector(actingPersonButtonEdit);
            WorkItem.Items.Add(actingEmployeeSelector);

            // Unlike the constructor's range, which ends today, these edits span the whole month.
            // AddMonths(1).AddDays(-1) gives the last day, for example day 30 for a 30-day month.
            DateTime firstMonthOfCurrentYear = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, DateTimeKind.Local);
            minDateEdit.DateTime = firstMonthOfCurrentYear.Date;
            maxDateEdit.DateTime = firstMonthOfCurrentYear.Date.AddMonths(1).AddDays(-1);

            // Only matter-type labels are offered to the label filter.
            List<Label> labels = AccountingService.FindLabels(new LabelCriteria { Type = (short)LabelType.Matter }).ToList();
            matterLabelFilterUserControl1.BindMatterLabels(labels);
        }

        /// <summary>
        /// Returns false if base validation fails or if a checked client, matter or responsible
        /// person box has no value. Every failing editor is marked, not just the first.
        /// </summary>
        public override bool ValidateChildren()
        {
            // Clears the errors from a previous pass so fields that are now filled lose their
            // marks.
            ErrorProvider.ClearErrors();

            bool ret = base.ValidateChildren();

            if (matterCheckEdit.Checked && matterButtonEdit.EditValue == null)
            {
                ErrorProvider.SetError(matterButtonEdit, "Please specify a valid matter");
                ret = false;
            }

            if (clientCheckEdit.Checked && clientButtonEdit.EditValue == null)
            {
                ErrorProvider.SetError(clientButtonEdit, "Please specify a valid client");
                ret = false;
            }

            if (responsiblePersonCheckEdit.Checked && responsiblePersonButtonEdit.EditValue == null)
            {
                ErrorProvider.SetError(responsiblePersonButtonEdit, "Please specify a valid responsible person");
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Last client committed through the client selector, or null when the committed item is
        /// not a FormattedClient. GetCriteria reads the client ID from here, not from
        /// clientButtonEdit.
        /// </summary>
        private FormattedClient selectedClient;

        private void selector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            selectedClient = e.SelectedItem as FormattedClient;
        }

        /// <summary>
        /// Gets or sets the business core service.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        /// <summary>
        /// Gets or sets the accounting client service.
        /// </summary>
        [ServiceDependency]
        public IAccountingClientService AccountingClientService { get; set; }

        /// <summary>
        /// Used in OnLoad to fetch the matter labels.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Gets or sets the entity translator service.
        /// </summary>
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// Builds both criteria from the current control state, and each unchecked box yields null
        /// for its filter. The EditValue casts to FormattedMatter or FormattedEmployee throw if an
        /// editor holds another type.
        /// </summary>
        public void GetCriteria(out MatterSearchCriteria matterCriteria, out StagedBillingReportCriteria stageBillingCriteria)
        {

            // A null range means no commence filter; only a checked box produces a range from the
            // two date edits.
            Range<DateTime?>? billingStatusUpdatedWithinRange = null;

            if (commencedPeriodCheckEdit.Checked)
            {
                billingStatusUpdatedWithinRange = new Range<DateTime?>(minDateEdit.DateTime, maxDateEdit.DateTime);
            }

            Range<DateTime?>? completePeriodRange = null;

            if (completePeriodCheckEdit.Checked)
            {
                completePeriodRange = new Range<DateTime?>(completeMinDateEdit.DateTime, completeMaxDateEdit.DateTime);
            }

            // FixedFee is true when checked and null otherwise, so unchecking drops the filter
            // rather than asking for items that are not fixed fee. IsInvoiced passes false through
            // as is.
            stageBillingCriteria = new StagedBillingReportCriteria
                {
                    CommencePeriod = billingStatusUpdatedWithinRange,
                    CompletePeriod = completePeriodRange,
                    IsInvoiced = invoicedFilterCheckEdit.Checked,
                    FixedFee = feeBasisCheckEdit.Checked ? true : null
                };

            // DivisionID and MatterCategories are null when their lookup holds the empty first row
            // or nothing. Label IDs come from the filter control, with false for included and true
            // for excluded.
            matterCriteria = new MatterSearchCriteria
            {
                DivisionID = (long?)divisionLookUpEdit.EditValue,
                ClientID = clientCheckEdit.Checked && selectedClient != null ? selectedClient.ClientID : null,
                MatterID = matterCheckEdit.Checked && matterButtonEdit.EditValue != null ? ((FormattedMatter)matterButtonEdit.EditValue).MatterID : null,
                MatterCategories = categoryLookUpEdit.EditValue == null ? null : new[] { (string)categoryLookUpEdit.EditValue },
                ResponsibleEmployeeID = responsiblePersonCheckEdit.Checked && responsiblePersonButtonEdit.EditValue != null ? ((FormattedEmployee)responsiblePersonButtonEdit.EditValue).EmployeeID : null,
                ActingEmployeeID = actingPersonCheckEdit.Checked && actingPersonButtonEdit.EditValue != null ? ((FormattedEmployee)actingPersonButtonEdit.EditValue).EmployeeID : null,
                IncludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(false),
                IncludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(false),
                ExcludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(true),
                ExcludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(true)
            };
        }

        /// <summary>
        /// Sets the editor's Enabled from the box, the same effect the constructor's binding gives.
        /// </summary>
        private void clientCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            clientButtonEdit.Enabled = clientCheckEdit.Checked;
        }

        /// <summary>
        /// new T[1] holds a single null element, so Concat puts an empty row first. For example,
        /// three divisions become four rows, and choosing the first row leaves EditValue null,
        /// meaning all divisions or all categories.
        /// </summary>
        private void UpdateLookUp(IList<Division> divisions, IList<PropertyValue> categories)
        {
            IList<Division> allDivisions = new Division[1].Concat(divisions).ToList();
            divisionsBindingSource.DataSource = allDivisions;
            // Resets the selection so the lookup shows its null text.
            divisionLookUpEdit.EditValue = null;

            IList<PropertyValue> allCategoriesList = new PropertyValue[1].Concat(categories).ToList();
            matterCategoryBindingSource.DataSource = allCategoriesList;
        }

        /// <summary>
        /// Holds the designer's binding sources; it is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private DevExpress.XtraEditors.PanelControl commencedPeriodPanelControl;
        private DateEdit minDateEdit;
        private DateEdit maxDateEdit;
        private DevExpress.XtraEditors.LookUpEdit categoryLookUpEdit;
        private BindingSource matterCategoryBindingSource;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.ButtonEdit matterButtonEdit;
        private DevExpress.XtraEditors.CheckEdit matterCheckEdit;
        private DevExpress.XtraEditors.CheckEdit responsiblePersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit responsiblePersonButtonEdit;
        private BindingSource billingStatusBindingSource;
        private DevExpress.XtraEditors.CheckEdit completePeriodCheckEdit;
        private DevExpress.XtraEditors.PanelControl completePeriodPanelControl;
        private DateEdit completeMinDateEdit;
        private DateEdit completeMaxDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private BindingSource taskTypeBindingSource;
        private DevExpress.XtraEditors.ButtonEdit actingPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private DevExpress.XtraEditors.CheckEdit commencedPeriodCheckEdit;
        private DevExpress.XtraEditors.CheckEdit invoicedFilterCheckEdit;
        private DevExpress.XtraEditors.CheckEdit feeBasisCheckEdit;
        private LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl matterLabelFilterUserControl1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are disposed only on an explicit dispose; the base call runs in
            // both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: BeginInit and SuspendLayout hold property effects until every control
        /// is configured, and EndInit and ResumeLayout then apply them. The binding sources get
        /// element types here and real lists in UpdateLookUp, and the lookups use DivisionID and
        /// Value as their edit values.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            this.commencedPeriodPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.minDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.maxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.categoryLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.matterCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.matterButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.matterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsiblePersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsiblePersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.billingStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.completePeriodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.completePeriodPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.completeMinDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.completeMaxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.taskTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.commencedPeriodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.invoicedFilterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.feeBasisCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterLabelFilterUserControl1 = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commencedPeriodPanelControl)).BeginInit();
            this.commencedPeriodPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStatusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.completePeriodCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.completePeriodPanelControl)).BeginInit();
            this.completePeriodPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completeMinDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.completeMinDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.completeMaxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.completeMaxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commencedPeriodCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoicedFilterCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeBasisCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // commencedPeriodPanelControl
            // 
            this.commencedPeriodPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.commencedPeriodPanelControl.Controls.Add(this.minDateEdit);
            this.commencedPeriodPanelControl.Controls.Add(this.maxDateEdit);
            this.commencedPeriodPanelControl.Location = new System.Drawing.Point(448, 3);
            this.commencedPeriodPanelControl.Name = "commencedPeriodPanelControl";
            this.commencedPeriodPanelControl.Size = new System.Drawing.Size(180, 20);
            this.commencedPeriodPanelControl.TabIndex = 13;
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
            this.minDateEdit.TabIndex = 0;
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
            this.maxDateEdit.TabIndex = 1;
            // 
            // categoryLookUpEdit
            // 
            this.categoryLookUpEdit.Location = new System.Drawing.Point(132, 29);
            this.categoryLookUpEdit.Name = "categoryLookUpEdit";
            this.categoryLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.categoryLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 33, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.categoryLookUpEdit.Properties.DataSource = this.matterCategoryBindingSource;
            this.categoryLookUpEdit.Properties.DisplayMember = "Name";
            this.categoryLookUpEdit.Properties.NullText = "[All Matter Categories]";
            this.categoryLookUpEdit.Properties.ValueMember = "Value";
            this.categoryLookUpEdit.Size = new System.Drawing.Size(155, 20);
            this.categoryLookUpEdit.TabIndex = 3;
            // 
            // matterCategoryBindingSource
            // 
            this.matterCategoryBindingSource.DataSource = typeof(PropertyValue);
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point(3, 55);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client";
            this.clientCheckEdit.Size = new System.Drawing.Size(75, 20);
            this.clientCheckEdit.TabIndex = 4;
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.Enabled = false;
            this.clientButtonEdit.Location = new System.Drawing.Point(132, 55);
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.clientButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.clientButtonEdit.TabIndex = 5;
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(132, 3);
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
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(Division);
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.Enabled = false;
            this.matterButtonEdit.Location = new System.Drawing.Point(132, 81);
            this.matterButtonEdit.Name = "matterButtonEdit";
            this.matterButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.matterButtonEdit.TabIndex = 7;
            // 
            // matterCheckEdit
            // 
            this.matterCheckEdit.Location = new System.Drawing.Point(3, 81);
            this.matterCheckEdit.Name = "matterCheckEdit";
            this.matterCheckEdit.Properties.Caption = "Matter:";
            this.matterCheckEdit.Size = new System.Drawing.Size(91, 20);
            this.matterCheckEdit.TabIndex = 6;
            // 
            // responsiblePersonCheckEdit
            // 
            this.responsiblePersonCheckEdit.Location = new System.Drawing.Point(3, 107);
            this.responsiblePersonCheckEdit.Name = "responsiblePersonCheckEdit";
            this.responsiblePersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.responsiblePersonCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.responsiblePersonCheckEdit.TabIndex = 8;
            // 
            // responsiblePersonButtonEdit
            // 
            this.responsiblePersonButtonEdit.Enabled = false;
            this.responsiblePersonButtonEdit.Location = new System.Drawing.Point(132, 107);
            this.responsiblePersonButtonEdit.Name = "responsiblePersonButtonEdit";
            this.responsiblePersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.responsiblePersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.responsiblePersonButtonEdit.TabIndex = 9;
            // 
            // billingStatusBindingSource
            // 
            this.billingStatusBindingSource.DataSource = typeof(BillingStatusTypeInfo);
            // 
            // completePeriodCheckEdit
            // 
            this.completePeriodCheckEdit.Location = new System.Drawing.Point(304, 29);
            this.completePeriodCheckEdit.Name = "completePeriodCheckEdit";
            this.completePeriodCheckEdit.Properties.Caption = "Completed Between:";
            this.completePeriodCheckEdit.Size = new System.Drawing.Size(138, 20);
            toolTipTitleItem1.Text = "Billing Status Updated Between";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Only show time entries where its billing status was last updated between these dates.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.completePeriodCheckEdit.SuperTip = superToolTip1;
            this.completePeriodCheckEdit.TabIndex = 14;
            // 
            // completePeriodPanelControl
            // 
            this.completePeriodPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.completePeriodPanelControl.Controls.Add(this.completeMinDateEdit);
            this.completePeriodPanelControl.Controls.Add(this.completeMaxDateEdit);
            this.completePeriodPanelControl.Enabled = false;
            this.completePeriodPanelControl.Location = new System.Drawing.Point(448, 29);
            this.completePeriodPanelControl.Name = "completePeriodPanelControl";
            this.completePeriodPanelControl.Size = new System.Drawing.Size(180, 20);
            this.completePeriodPanelControl.TabIndex = 15;
            // 
            // completeMinDateEdit
            // 
            this.completeMinDateEdit.EditValue = null;
            this.completeMinDateEdit.Location = new System.Drawing.Point(0, 0);
            this.completeMinDateEdit.Name = "completeMinDateEdit";
            this.completeMinDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.completeMinDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.completeMinDateEdit.Properties.NullText = "[Anytime]";
            this.completeMinDateEdit.Size = new System.Drawing.Size(87, 20);
            this.completeMinDateEdit.TabIndex = 0;
            // 
            // completeMaxDateEdit
            // 
            this.completeMaxDateEdit.EditValue = null;
            this.completeMaxDateEdit.Location = new System.Drawing.Point(93, 0);
            this.completeMaxDateEdit.Name = "completeMaxDateEdit";
            this.completeMaxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.completeMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.completeMaxDateEdit.Properties.NullText = "[Anytime]";
            this.completeMaxDateEdit.Size = new System.Drawing.Size(87, 20);
            this.completeMaxDateEdit.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(40, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Division:";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(5, 32);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(84, 13);
            this.labelControl3.TabIndex = 2;
            this.labelControl3.Text = "Matter Category:";
            // 
            // taskTypeBindingSource
            // 
            this.taskTypeBindingSource.DataSource = typeof(FormattedTaskType);
            // 
            // actingPersonButtonEdit
            // 
            this.actingPersonButtonEdit.Enabled = false;
            this.actingPersonButtonEdit.Location = new System.Drawing.Point(132, 133);
            this.actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            this.actingPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingPersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.actingPersonButtonEdit.TabIndex = 11;
            // 
            // actingPersonCheckEdit
            // 
            this.actingPersonCheckEdit.Location = new System.Drawing.Point(3, 133);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            this.actingPersonCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.actingPersonCheckEdit.TabIndex = 10;
            // 
            // commencedPeriodCheckEdit
            // 
            this.commencedPeriodCheckEdit.Location = new System.Drawing.Point(304, 3);
            this.commencedPeriodCheckEdit.Name = "commencedPeriodCheckEdit";
            this.commencedPeriodCheckEdit.Properties.Caption = "Commenced Between:";
            this.commencedPeriodCheckEdit.Size = new System.Drawing.Size(138, 20);
            toolTipTitleItem2.Text = "Billing Status Updated Between";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Only show time entries where its billing status was last updated between these dates.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.commencedPeriodCheckEdit.SuperTip = superToolTip2;
            this.commencedPeriodCheckEdit.TabIndex = 12;
            // 
            // invoicedFilterCheckEdit
            // 
            this.invoicedFilterCheckEdit.Location = new System.Drawing.Point(304, 80);
            this.invoicedFilterCheckEdit.Name = "invoicedFilterCheckEdit";
            this.invoicedFilterCheckEdit.Properties.Caption = "Only show Invoiced items";
            this.invoicedFilterCheckEdit.Size = new System.Drawing.Size(324, 20);
            toolTipTitleItem3.Text = "Billing Status Updated Between";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Only show time entries where its billing status was last updated between these dates.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.invoicedFilterCheckEdit.SuperTip = superToolTip3;
            this.invoicedFilterCheckEdit.TabIndex = 16;
            // 
            // feeBasisCheckEdit
            // 
            this.feeBasisCheckEdit.Location = new System.Drawing.Point(304, 55);
            this.feeBasisCheckEdit.Name = "feeBasisCheckEdit";
            this.feeBasisCheckEdit.Properties.Caption = "Only show Fixed Fee items";
            this.feeBasisCheckEdit.Size = new System.Drawing.Size(324, 20);
            toolTipTitleItem4.Text = "Billing Status Updated Between";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Only show time entries where its billing status was last updated between these dates.";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.feeBasisCheckEdit.SuperTip = superToolTip4;
            this.feeBasisCheckEdit.TabIndex = 16;
            // 
            // matterLabelFilterUserControl1
            // 
            this.matterLabelFilterUserControl1.Location = new System.Drawing.Point(299, 103);
            this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            this.matterLabelFilterUserControl1.Size = new System.Drawing.Size(355, 60);
            this.matterLabelFilterUserControl1.TabIndex = 17;
            // 
            // StagedBillingReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.matterLabelFilterUserControl1);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.actingPersonCheckEdit);
            this.Controls.Add(this.responsiblePersonCheckEdit);
            this.Controls.Add(this.actingPersonButtonEdit);
            this.Controls.Add(this.responsiblePersonButtonEdit);
            this.Controls.Add(this.completePeriodPanelControl);
            this.Controls.Add(this.commencedPeriodPanelControl);
            this.Controls.Add(this.categoryLookUpEdit);
            this.Controls.Add(this.matterCheckEdit);
            this.Controls.Add(this.matterButtonEdit);
            this.Controls.Add(this.feeBasisCheckEdit);
            this.Controls.Add(this.commencedPeriodCheckEdit);
            this.Controls.Add(this.invoicedFilterCheckEdit);
            this.Controls.Add(this.completePeriodCheckEdit);
            this.Controls.Add(this.clientCheckEdit);
            this.Controls.Add(this.clientButtonEdit);
            this.Controls.Add(this.divisionLookUpEdit);
            this.MinimumSize = new System.Drawing.Size(644, 182);
            this.Name = "StagedBillingReportParameterView";
            this.Size = new System.Drawing.Size(652, 182);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commencedPeriodPanelControl)).EndInit();
            this.commencedPeriodPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStatusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.completePeriodCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.completePeriodPanelControl)).EndInit();
            this.completePeriodPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.completeMinDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.completeMinDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.completeMaxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.completeMaxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commencedPeriodCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoicedFilterCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeBasisCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
