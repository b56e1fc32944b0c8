/*
 * Collects the filter choices for the matter profitability report and turns them into a
 * MatterProfitabilityReportCriteria. Each optional filter pairs a check box with an editor. The
 * constructor binds each check box to its editor's Enabled state, and GetCriteria reads an editor
 * only when its box is checked. OnLoad needs the injected services, so it is where the lookups are
 * filled, selector components are attached to the button editors and the fee-earner permission
 * rule is applied. Call ValidateChildren before GetCriteria, because GetCriteria casts the date
 * editors' values without null checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Library.Security;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.Accounting.Resources;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    /// <summary>
    /// Parameter panel for the matter profitability report; it builds on ReportParameterView, whose
    /// ErrorProvider, ValidationProvider and WorkItem it uses.
    /// </summary>
    [SmartPart]
    public class MatterProfitabilityReportParameterView : ReportParameterView
    {
        /// <summary>
        /// Holds a default opened-period window built in the constructor; GetCriteria builds its
        /// result from the controls, not from this object.
        /// </summary>
        private MattersReportCriteria criteria;
        /// <summary>
        /// Set only by the client selector's commit event; GetCriteria takes ClientID from here
        /// rather than from clientButtonEdit.EditValue, so a client counts only after a selection
        /// has been committed.
        /// </summary>
        private FormattedClient selectedClient;

        /// <summary>
        /// Filled by property injection after construction, so it and the two services below can
        /// only be used from OnLoad onward, never in the constructor.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        public MatterProfitabilityReportParameterView()
        {
            // The designer must create the controls before any binding below can refer to them.
            InitializeComponent();
            // Binds the check box's Checked property to the editor's Enabled property, and
            // OnPropertyChanged writes each toggle back at once, so checking the box enables the
            // editor. Because the designer leaves these editors disabled, every such filter starts
            // unchecked.
            clientCheckEdit.DataBindings.Add("Checked", clientButtonEdit, "Enabled", false,
                                             DataSourceUpdateMode.OnPropertyChanged);
            responsiblePersonCheckEdit.DataBindings.Add("Checked", responsiblePersonButtonEdit, "Enabled", false,
                                                 DataSourceUpdateMode.OnPropertyChanged);
            categoryCheckEdit.DataBindings.Add("Checked", categoryLookUpEdit, "Enabled", false,
                                               DataSourceUpdateMode.OnPropertyChanged);
            openedPeriodCheckEdit.DataBindings.Add("Checked", datePanelControl, "Enabled", false,
                                                 DataSourceUpdateMode.OnPropertyChanged);
            // This binding runs the other way: the combo's Enabled follows
            // statusCheckEdit.Checked. The designer sets that check box to true, so the status
            // filter starts switched on.
            statusesCheckedComboBox.DataBindings.Add("Enabled", statusCheckEdit, "Checked", false,
                                               DataSourceUpdateMode.OnPropertyChanged);
            periodCheckEdit.DataBindings.Add("Checked", panelControl1, "Enabled", false,
                                                 DataSourceUpdateMode.OnPropertyChanged);
            feeEarnerCheckEdit.DataBindings.Add("Checked", feeEarnerButtonEdit, "Enabled", false,
                                               DataSourceUpdateMode.OnPropertyChanged);
            actingPersonCheckEdit.DataBindings.Add("Checked", actingPersonButtonEdit, "Enabled", false,
                                                   DataSourceUpdateMode.OnPropertyChanged);
            clientPartnerCheckEdit.DataBindings.Add("Checked", clientPartnerButtonEdit, "Enabled", false,
                                                DataSourceUpdateMode.OnPropertyChanged);

            // Adds a trailing colon only when the resource text lacks one, so the caption never
            // ends in "::".
            clientPartnerCheckEdit.Text = UIResources.ClientPartner.EndsWith(":") ?
             UIResources.ClientPartner : UIResources.ClientPartner + ":";
            characteristicsCheckEdit.DataBindings.Add("Checked", characteristicsLookUpEdit, "Enabled", false,
                                          DataSourceUpdateMode.OnPropertyChanged);
            matterCheckEdit.DataBindings.Add("Checked", matterButtonEdit, "Enabled", false,
                                          DataSourceUpdateMode.OnPropertyChanged);

            // Builds a window from the first day of last month to the first day of this month; for
            // example, on 15 March the start is 1 February and the end is 1 March. AddMonths(-1)
            // also moves January back into December of the previous year.
            var now = DateTime.Today;
            var openPeriodStart = now.AddMonths(-1);
            openPeriodStart = new DateTime(openPeriodStart.Year, openPeriodStart.Month, 1, 0, 0, 0, DateTimeKind.Local);

            criteria = new MattersReportCriteria
                {
                    OpenPeriodStart = openPeriodStart,
                    OpenPeriodEnd = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0, DateTimeKind.Local)
                };

            #region Populate GroupBy List

            // Fills the grouping combo with one item for each grouping value and preselects
            // Division. If no item matches, EditValue stays null and GetCriteria falls back to
            // Division.
            IList<MatterProfitabilityReportGroupByEnumInfo> groupByInfoList = EnumUtils.
                ToBindingList<MatterProfitabilityReportGroupBy, MatterProfitabilityReportGroupByEnumInfo>();
            groupingComboBoxEdit.Properties.Items.Clear();
            groupingComboBoxEdit.Properties.Items.AddRange(groupByInfoList.ToArray());
            groupingComboBoxEdit.EditValue = groupByInfoList.FirstOrDefault(
               ei => (MatterProfitabilityReportGroupBy) ei.InternalValue == MatterProfitabilityReportGroupBy.Division);

            #endregion

            responsiblePersonCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";
            actingPersonCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";

        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Runs after base.OnLoad, once the injected services are in place; it loads the data
            // for every lookup before any editor is bound.
            var divisions = BusinessCoreService.FindDivisions(null).ToList<Division>();
            // Categories are translated to PropertyValue and sorted by Name, so the drop-down
            // lists them alphabetically.
            IList<PropertyValue> categories =
                BusinessCoreService.FindPropertyValues(9L).Select(
                    pv => EntityTranslatorService.Translate<PropertyValue>(pv)).OrderBy(
                    pva => pva.Name).ToList();
            IList<MatterStatusTypeInfo> statuses = EnumUtils.ToBindingList<MatterStatusType, MatterStatusTypeInfo>();

            // Narrows the characteristics list to ProBono only, so the characteristics lookup
            // offers just that one value.
            List<MatterCharacteristicsInfo> characteristics =
                        EnumUtils.ToBindingList<MatterCharacteristics, MatterCharacteristicsInfo>().
                            Where(mc => new[] { MatterCharacteristics.ProBono }.Contains(mc.InternalValue)).
                            ToList();
            UpdateLookUp(divisions, categories, statuses, characteristics
                        );

            // Each selector is attached to its button editor and added to the WorkItem. Only the
            // client selector's commit event is handled here, because only the client filter keeps
            // the selected object in a field.
            var clientSelector = new ClientSelector(clientButtonEdit);

            this.WorkItem.Items.Add(clientSelector);
            clientSelector.ItemSelectionCommitted += selector_ItemSelectionCommitted;

            var employeeSelector = new EmployeeSelector(responsiblePersonButtonEdit);
            this.WorkItem.Items.Add(employeeSelector);

            var feeEarnerSelector = new EmployeeSelector(feeEarnerButtonEdit);
            this.WorkItem.Items.Add(feeEarnerSelector);

            var actingPersonSelector = new EmployeeSelector(actingPersonButtonEdit);
            this.WorkItem.Items.Add(actingPersonSelector);

            var clientPartnerSelector = new EmployeeSelector(clientPartnerButtonEdit);
            this.WorkItem.Items.Add(clientPartnerSelector);
            var matterSelector = new MatterSelector(matterButtonEdit);
            this.WorkItem.Items.Add(matterSelector);

            // Without this report permission, the user can only see their own figures: the
            // fee-earner filter is switched on, set to the current user's employee record and made
            // read-only, so neither the box nor the value can be changed.
            var reportPermission = new ReportPermission("report://Accounting/MatterProfitabilityReport", true);
            if (!reportPermission.IsGranted())
            {
                feeEarnerCheckEdit.Checked = true;
                feeEarnerButtonEdit.EditValue = new FormattedEmployee(BDIdentity.GetCurrent().Employee);
                feeEarnerCheckEdit.Properties.ReadOnly = feeEarnerButtonEdit.Properties.ReadOnly = true;
            }

            // Loads only labels of the matter type and hands them to the label filter control,
            // which GetCriteria later reads for the included and excluded label lists.
            var matterLabelList = AccountingService.FindLabels(new LabelCriteria()
            {
                Type =  (short?)LANBEREX.Accounting.Interface.Constants.LabelType.Matter
            }).ToList();

            matterLabelFilterUserControl1.BindMatterLabels(matterLabelList);
        }

        /// <summary>
        /// The "as" cast leaves selectedClient null if the selector commits anything other than a
        /// FormattedClient.
        /// </summary>
        private void selector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            selectedClient = e.SelectedItem as FormattedClient;
        }

        /// <summary>
        /// Clears the previous errors first, then runs every check without stopping early, so all
        /// missing values are flagged in one pass. A filter is rejected only when its box is
        /// checked and its editor is empty; the opened and assessment periods each need both dates.
        /// </summary>
        public override bool ValidateChildren()
        {
            ErrorProvider.ClearErrors();
            bool success = base.ValidateChildren();

            if (matterCheckEdit.Checked && matterButtonEdit.EditValue == null)
            {
                ErrorProvider.SetError(matterButtonEdit, "Please specify a valid matter");
                success = false;
            }
            if (clientCheckEdit.Checked && clientButtonEdit.EditValue == null)
            {
                ErrorProvider.SetError(clientButtonEdit, "Please specify a valid client");
                success = false;
            }
            if (feeEarnerCheckEdit.Checked && feeEarnerButtonEdit.EditValue == null)
            {
                ErrorProvider.SetError(feeEarnerButtonEdit, "Please specify a valid fee earner");
                success = false;
            }
            if (actingPersonCheckEdit.Checked && actingPersonButtonEdit.EditValue == null)
            {
                ErrorProvider.SetError(actingPersonButtonEdit, "Please specify a valid acting person");
                success = false;
            }
            if (responsiblePersonCheckEdit.Checked && responsiblePersonButtonEdit.EditValue == null)
            {
                ErrorProvider.SetError(responsiblePersonButtonEdit, "Please specify a valid responsible person");
                success = false;
            }
            if (openedPeriodCheckEdit.Checked && openedMinDateEdit.EditValue == null)
            {
                ErrorProvider.SetError(openedMinDateEdit, "Please specify a valid date");
                success = false;
            }
            if (openedPeriodCheckEdit.Checked && openedMaxDateEdit.EditValue == null)
            {
                ErrorProvider.SetError(openedMaxDateEdit, "Please specify a valid date");
                success = false;
            }
            if (periodCheckEdit.Checked && activityMinDateEdit.EditValue == null)
            {
                ErrorProvider.SetError(activityMinDateEdit, "Please specify a valid date");
                success = false;
            }
            if (periodCheckEdit.Checked && activityMaxDateEdit.EditValue == null)
            {
                ErrorProvider.SetError(activityMaxDateEdit, "Please specify a valid date");
                success = false;
            }
            return success;
        }


        /// <summary>
        /// Turns the current control state into report criteria; an unchecked filter becomes null.
        /// Call it only after ValidateChildren has succeeded, since a checked period with an empty
        /// date fails when its null EditValue is cast to DateTime.
        /// </summary>
        public MatterProfitabilityReportCriteria GetCriteria()
        {
            MatterStatusType[] statusArray = null;
            // When the status filter is off, MatterStatuses stays null; when it is on but nothing
            // is ticked, the result is an empty array, not null.
            if (statusCheckEdit.Checked)
                statusArray = statusesCheckedComboBox.Properties.Items.Cast<CheckedListBoxItem>().Where(
                    li => li.CheckState == CheckState.Checked).
                    Select(li => (MatterStatusType)li.Value).ToArray();

            // A null selection falls back to grouping by Division.
            var groupBy = (MatterProfitabilityReportGroupByEnumInfo)(groupingComboBoxEdit.SelectedItem);
            MatterProfitabilityReportGroupBy matterProfitabilityReportGroupBy =
                groupBy == null ? MatterProfitabilityReportGroupBy.Division : (MatterProfitabilityReportGroupBy)groupBy.InternalValue;

            // DivisionID has no check box and is always read; the null row added by UpdateLookUp
            // is what yields a null DivisionID. The label filter getters take false for included
            // labels and true for excluded ones.
            return new MatterProfitabilityReportCriteria
            {
                OpenPeriod = openedPeriodCheckEdit.Checked
                    ? new Range<DateTime>((DateTime)(openedMinDateEdit.EditValue), ((DateTime)openedMaxDateEdit.EditValue))
                    : null,
                ActivityPeriod = periodCheckEdit.Checked
                    ? new Range<DateTime>((DateTime)(activityMinDateEdit.EditValue), ((DateTime)activityMaxDateEdit.EditValue))
                    : null,
                DivisionID = divisionLookUpEdit.EditValue as long?,
                ClientID = (clientCheckEdit.Checked && selectedClient != null) ? selectedClient.ClientID : null,
                MatterID = matterCheckEdit.Checked && matterButtonEdit.EditValue != null ? ((FormattedMatter)matterButtonEdit.EditValue).MatterID : null,
                MatterCategory = categoryCheckEdit.Checked && categoryLookUpEdit.EditValue != null ? ((SqlVariant)(categoryLookUpEdit.EditValue)).StringValue : null,
                MatterStatuses = statusArray,
                ResponsibleEmployeeID =
                    responsiblePersonCheckEdit.Checked && responsiblePersonButtonEdit.EditValue != null
                        ? ((FormattedEmployee) responsiblePersonButtonEdit.EditValue).EmployeeID : null,
                ActingEmployeeID = actingPersonCheckEdit.Checked && actingPersonButtonEdit.EditValue != null
                        ? ((FormattedEmployee)actingPersonButtonEdit.EditValue).EmployeeID : null,
                ClientPartnerEmployeeID  = clientPartnerCheckEdit.Checked && clientPartnerButtonEdit.EditValue != null
                        ? ((FormattedEmployee)clientPartnerButtonEdit.EditValue).EmployeeID : null,
                FeeEarnerID = feeEarnerCheckEdit.Checked && feeEarnerButtonEdit.EditValue != null
                        ? ((FormattedEmployee)feeEarnerButtonEdit.EditValue).EmployeeID : null,
                Characteristics = characteristicsCheckEdit.Checked
                    ? (MatterCharacteristics?)(characteristicsLookUpEdit.EditValue)
                    : null,IncludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(false),
                IncludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(false),
                ExcludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(true),
                ExcludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(true),
                GroupBy = matterProfitabilityReportGroupBy,
                ShowBreakDown = showDetailsCheckEdit.Checked
            };
        }

        /// <summary>
        /// Puts a null entry at the head of the division and category lists so each lookup has an
        /// empty row that shows its NullText. The statuses list must not be empty, because the
        /// first entry is used as the default value.
        /// </summary>
        private void UpdateLookUp(IList<Division> divisions, IList<PropertyValue> categories, IList<MatterStatusTypeInfo> statuses, 
            IList<MatterCharacteristicsInfo> characteristics)
        {
            IList<Division> divs = new Division[] { null }.Concat(divisions).ToList();
            divisionsBindingSource.DataSource = divs;
            // Starts with no division chosen, which GetCriteria passes on as a null DivisionID.
            divisionLookUpEdit.EditValue = null;

            matterCategoryBindingSource.DataSource = new PropertyValue[] { null }.Concat(categories).ToList();

            characteristicsBindingSource.DataSource = characteristics;
            statusBindingSource.DataSource = statuses;

            //default setting
            statusesCheckedComboBox.SetEditValue((statuses[0]).InternalValue);
        }

        /// <summary>
        /// Sets the client editor's Enabled state directly on every toggle of its check box, in
        /// addition to the binding made in the constructor.
        /// </summary>
        private void clientCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            clientButtonEdit.Enabled = clientCheckEdit.Checked;
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer-created controls; InitializeComponent builds them, and the check box bindings
        /// made in the constructor link them in pairs.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.DateEdit openedMinDateEdit;
        private DevExpress.XtraEditors.PanelControl datePanelControl;
        private DevExpress.XtraEditors.DateEdit openedMaxDateEdit;
        private DevExpress.XtraEditors.LookUpEdit categoryLookUpEdit;
        private System.Windows.Forms.BindingSource matterCategoryBindingSource;
        private DevExpress.XtraEditors.CheckEdit categoryCheckEdit;
        private DevExpress.XtraEditors.CheckEdit responsiblePersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit responsiblePersonButtonEdit;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.CheckEdit openedPeriodCheckEdit;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit statusesCheckedComboBox;
        private System.Windows.Forms.BindingSource statusBindingSource;
        private DevExpress.XtraEditors.CheckEdit statusCheckEdit;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.DateEdit activityMinDateEdit;
        private DevExpress.XtraEditors.DateEdit activityMaxDateEdit;
        private DevExpress.XtraEditors.CheckEdit periodCheckEdit;
        private DevExpress.XtraEditors.CheckEdit showDetailsCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit feeEarnerButtonEdit;
        private DevExpress.XtraEditors.CheckEdit feeEarnerCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit actingPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private DevExpress.XtraEditors.CheckEdit characteristicsCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit characteristicsLookUpEdit;
        private System.Windows.Forms.BindingSource characteristicsBindingSource;
        private DevExpress.XtraEditors.CheckEdit matterCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit matterButtonEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit groupingComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.CheckEdit clientPartnerCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientPartnerButtonEdit;
        private LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl matterLabelFilterUserControl1;

        /// <summary>
        /// Disposes the designer container, which owns the binding sources, before the base class
        /// releases the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. The optional editors and both date panels start disabled,
        /// statusCheckEdit starts checked, and the lookups get their display and value members from
        /// the binding sources that UpdateLookUp fills later.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.openedMinDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.datePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.openedMaxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.categoryLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.matterCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.categoryCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsiblePersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsiblePersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.openedPeriodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.statusesCheckedComboBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.statusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.activityMinDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.activityMaxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.periodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.showDetailsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.feeEarnerButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.feeEarnerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.characteristicsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.characteristicsLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.characteristicsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.matterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.groupingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.clientPartnerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientPartnerButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.matterLabelFilterUserControl1 = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.openedMinDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.openedMinDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePanelControl)).BeginInit();
            this.datePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.openedMaxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.openedMaxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.openedPeriodCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusesCheckedComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.activityMinDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMinDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showDetailsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerButtonEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // openedMinDateEdit
            // 
            this.openedMinDateEdit.EditValue = null;
            this.openedMinDateEdit.Location = new System.Drawing.Point(0, 0);
            this.openedMinDateEdit.Name = "openedMinDateEdit";
            this.openedMinDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.openedMinDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.openedMinDateEdit.Properties.NullText = "[Anytime]";
            this.openedMinDateEdit.Size = new System.Drawing.Size(87, 20);
            this.openedMinDateEdit.TabIndex = 0;
            // 
            // datePanelControl
            // 
            this.datePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.datePanelControl.Controls.Add(this.openedMinDateEdit);
            this.datePanelControl.Controls.Add(this.openedMaxDateEdit);
            this.datePanelControl.Enabled = false;
            this.datePanelControl.Location = new System.Drawing.Point(768, 9);
            this.datePanelControl.Name = "datePanelControl";
            this.datePanelControl.Size = new System.Drawing.Size(180, 20);
            this.datePanelControl.TabIndex = 21;
            // 
            // openedMaxDateEdit
            // 
            this.openedMaxDateEdit.EditValue = null;
            this.openedMaxDateEdit.Location = new System.Drawing.Point(93, 0);
            this.openedMaxDateEdit.Name = "openedMaxDateEdit";
            this.openedMaxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.openedMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.openedMaxDateEdit.Properties.NullText = "[Anytime]";
            this.openedMaxDateEdit.Size = new System.Drawing.Size(87, 20);
            this.openedMaxDateEdit.TabIndex = 1;
            // 
            // categoryLookUpEdit
            // 
            this.categoryLookUpEdit.Enabled = false;
            this.categoryLookUpEdit.Location = new System.Drawing.Point(439, 112);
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
            this.categoryLookUpEdit.TabIndex = 19;
            // 
            // matterCategoryBindingSource
            // 
            this.matterCategoryBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.PropertyValue);
            // 
            // categoryCheckEdit
            // 
            this.categoryCheckEdit.Location = new System.Drawing.Point(308, 112);
            this.categoryCheckEdit.Name = "categoryCheckEdit";
            this.categoryCheckEdit.Properties.Caption = "Matter Category:";
            this.categoryCheckEdit.Size = new System.Drawing.Size(110, 20);
            this.categoryCheckEdit.TabIndex = 18;
            // 
            // responsiblePersonCheckEdit
            // 
            this.responsiblePersonCheckEdit.Location = new System.Drawing.Point(8, 60);
            this.responsiblePersonCheckEdit.Name = "responsiblePersonCheckEdit";
            this.responsiblePersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.responsiblePersonCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.responsiblePersonCheckEdit.TabIndex = 4;
            // 
            // responsiblePersonButtonEdit
            // 
            this.responsiblePersonButtonEdit.Enabled = false;
            this.responsiblePersonButtonEdit.Location = new System.Drawing.Point(139, 60);
            this.responsiblePersonButtonEdit.Name = "responsiblePersonButtonEdit";
            this.responsiblePersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.responsiblePersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.responsiblePersonButtonEdit.TabIndex = 5;
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // openedPeriodCheckEdit
            // 
            this.openedPeriodCheckEdit.Location = new System.Drawing.Point(637, 9);
            this.openedPeriodCheckEdit.Name = "openedPeriodCheckEdit";
            this.openedPeriodCheckEdit.Properties.Caption = "Opened Between:";
            this.openedPeriodCheckEdit.Size = new System.Drawing.Size(125, 20);
            this.openedPeriodCheckEdit.TabIndex = 20;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point(8, 34);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client";
            this.clientCheckEdit.Size = new System.Drawing.Size(75, 20);
            this.clientCheckEdit.TabIndex = 2;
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
            this.clientButtonEdit.TabIndex = 3;
            // 
            // divisionLookUpEdit
            // 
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
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // statusesCheckedComboBox
            // 
            this.statusesCheckedComboBox.EditValue = "";
            this.statusesCheckedComboBox.Enabled = false;
            this.statusesCheckedComboBox.Location = new System.Drawing.Point(439, 33);
            this.statusesCheckedComboBox.Name = "statusesCheckedComboBox";
            this.statusesCheckedComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusesCheckedComboBox.Properties.DataSource = this.statusBindingSource;
            this.statusesCheckedComboBox.Properties.DisplayMember = "DisplayName";
            this.statusesCheckedComboBox.Properties.ValueMember = "InternalValue";
            this.statusesCheckedComboBox.Size = new System.Drawing.Size(155, 20);
            this.statusesCheckedComboBox.TabIndex = 14;
            // 
            // statusBindingSource
            // 
            this.statusBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Constants.MatterStatusTypeInfo);
            // 
            // statusCheckEdit
            // 
            this.statusCheckEdit.EditValue = true;
            this.statusCheckEdit.Location = new System.Drawing.Point(308, 33);
            this.statusCheckEdit.Name = "statusCheckEdit";
            this.statusCheckEdit.Properties.Caption = "Matter Status:";
            this.statusCheckEdit.Size = new System.Drawing.Size(110, 20);
            this.statusCheckEdit.TabIndex = 13;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.activityMinDateEdit);
            this.panelControl1.Controls.Add(this.activityMaxDateEdit);
            this.panelControl1.Enabled = false;
            this.panelControl1.Location = new System.Drawing.Point(439, 86);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(180, 20);
            this.panelControl1.TabIndex = 17;
            // 
            // activityMinDateEdit
            // 
            this.activityMinDateEdit.EditValue = null;
            this.activityMinDateEdit.Location = new System.Drawing.Point(0, 0);
            this.activityMinDateEdit.Name = "activityMinDateEdit";
            this.activityMinDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.activityMinDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.activityMinDateEdit.Properties.NullText = "[Anytime]";
            this.activityMinDateEdit.Size = new System.Drawing.Size(87, 20);
            this.activityMinDateEdit.TabIndex = 0;
            // 
            // activityMaxDateEdit
            // 
            this.activityMaxDateEdit.EditValue = null;
            this.activityMaxDateEdit.Location = new System.Drawing.Point(93, 0);
            this.activityMaxDateEdit.Name = "activityMaxDateEdit";
            this.activityMaxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.activityMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.activityMaxDateEdit.Properties.NullText = "[Anytime]";
            this.activityMaxDateEdit.Size = new System.Drawing.Size(87, 20);
            this.activityMaxDateEdit.TabIndex = 1;
            // 
            // periodCheckEdit
            // 
            this.periodCheckEdit.Location = new System.Drawing.Point(308, 86);
            this.periodCheckEdit.Name = "periodCheckEdit";
            this.periodCheckEdit.Properties.Caption = "Assessment Period:";
            this.periodCheckEdit.Size = new System.Drawing.Size(125, 20);
            this.periodCheckEdit.TabIndex = 16;
            // 
            // showDetailsCheckEdit
            // 
            this.showDetailsCheckEdit.Location = new System.Drawing.Point(637, 61);
            this.showDetailsCheckEdit.Name = "showDetailsCheckEdit";
            this.showDetailsCheckEdit.Properties.Caption = "Show Detailed Breakdown";
            this.showDetailsCheckEdit.Size = new System.Drawing.Size(186, 20);
            this.showDetailsCheckEdit.TabIndex = 24;
            // 
            // feeEarnerButtonEdit
            // 
            this.feeEarnerButtonEdit.Enabled = false;
            this.feeEarnerButtonEdit.Location = new System.Drawing.Point(139, 86);
            this.feeEarnerButtonEdit.Name = "feeEarnerButtonEdit";
            this.feeEarnerButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.feeEarnerButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.feeEarnerButtonEdit.TabIndex = 7;
            // 
            // feeEarnerCheckEdit
            // 
            this.feeEarnerCheckEdit.Location = new System.Drawing.Point(8, 86);
            this.feeEarnerCheckEdit.Name = "feeEarnerCheckEdit";
            this.feeEarnerCheckEdit.Properties.Caption = "Fee Earner:";
            this.feeEarnerCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.feeEarnerCheckEdit.TabIndex = 6;
            // 
            // actingPersonButtonEdit
            // 
            this.actingPersonButtonEdit.Enabled = false;
            this.actingPersonButtonEdit.Location = new System.Drawing.Point(139, 112);
            this.actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            this.actingPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingPersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.actingPersonButtonEdit.TabIndex = 9;
            // 
            // actingPersonCheckEdit
            // 
            this.actingPersonCheckEdit.Location = new System.Drawing.Point(8, 112);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            this.actingPersonCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.actingPersonCheckEdit.TabIndex = 8;
            // 
            // characteristicsCheckEdit
            // 
            this.characteristicsCheckEdit.Location = new System.Drawing.Point(637, 35);
            this.characteristicsCheckEdit.Name = "characteristicsCheckEdit";
            this.characteristicsCheckEdit.Properties.Caption = "Characteristics:";
            this.characteristicsCheckEdit.Size = new System.Drawing.Size(125, 20);
            this.characteristicsCheckEdit.TabIndex = 22;
            // 
            // characteristicsLookUpEdit
            // 
            this.characteristicsLookUpEdit.Enabled = false;
            this.characteristicsLookUpEdit.Location = new System.Drawing.Point(768, 35);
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
            this.characteristicsLookUpEdit.TabIndex = 23;
            // 
            // characteristicsBindingSource
            // 
            this.characteristicsBindingSource.DataSource = typeof(LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.MatterCharacteristicsInfo);
            // 
            // matterCheckEdit
            // 
            this.matterCheckEdit.Location = new System.Drawing.Point(308, 8);
            this.matterCheckEdit.Name = "matterCheckEdit";
            this.matterCheckEdit.Properties.Caption = "Matter:";
            this.matterCheckEdit.Size = new System.Drawing.Size(91, 20);
            this.matterCheckEdit.TabIndex = 12;
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.Enabled = false;
            this.matterButtonEdit.Location = new System.Drawing.Point(439, 8);
            this.matterButtonEdit.Name = "matterButtonEdit";
            this.matterButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.matterButtonEdit.TabIndex = 12;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(10, 11);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(40, 13);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Division:";
            // 
            // groupingComboBoxEdit
            // 
            this.groupingComboBoxEdit.EditValue = "";
            this.groupingComboBoxEdit.Location = new System.Drawing.Point(439, 60);
            this.groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            this.groupingComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.groupingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.groupingComboBoxEdit.Size = new System.Drawing.Size(180, 20);
            this.groupingComboBoxEdit.TabIndex = 15;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(310, 63);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 13);
            this.labelControl3.TabIndex = 15;
            this.labelControl3.Text = "Group By:";
            // 
            // clientPartnerCheckEdit
            // 
            this.clientPartnerCheckEdit.Location = new System.Drawing.Point(8, 138);
            this.clientPartnerCheckEdit.Name = "clientPartnerCheckEdit";
            this.clientPartnerCheckEdit.Properties.Caption = "Client Partner:";
            this.clientPartnerCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.clientPartnerCheckEdit.TabIndex = 10;
            // 
            // clientPartnerButtonEdit
            // 
            this.clientPartnerButtonEdit.Enabled = false;
            this.clientPartnerButtonEdit.Location = new System.Drawing.Point(139, 138);
            this.clientPartnerButtonEdit.Name = "clientPartnerButtonEdit";
            this.clientPartnerButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientPartnerButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.clientPartnerButtonEdit.TabIndex = 11;
            // 
            // matterLabelFilterUserControl1
            // 
            this.matterLabelFilterUserControl1.Location = new System.Drawing.Point(632, 82);
            this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            this.matterLabelFilterUserControl1.Size = new System.Drawing.Size(358, 58);
            this.matterLabelFilterUserControl1.TabIndex = 25;
            // 
            // MatterProfitabilityReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.matterLabelFilterUserControl1);
            this.Controls.Add(this.clientPartnerCheckEdit);
            this.Controls.Add(this.clientPartnerButtonEdit);
            this.Controls.Add(this.groupingComboBoxEdit);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.matterCheckEdit);
            this.Controls.Add(this.matterButtonEdit);
            this.Controls.Add(this.characteristicsLookUpEdit);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.periodCheckEdit);
            this.Controls.Add(this.statusesCheckedComboBox);
            this.Controls.Add(this.statusCheckEdit);
            this.Controls.Add(this.datePanelControl);
            this.Controls.Add(this.categoryLookUpEdit);
            this.Controls.Add(this.categoryCheckEdit);
            this.Controls.Add(this.actingPersonCheckEdit);
            this.Controls.Add(this.feeEarnerCheckEdit);
            this.Controls.Add(this.responsiblePersonCheckEdit);
            this.Controls.Add(this.actingPersonButtonEdit);
            this.Controls.Add(this.feeEarnerButtonEdit);
            this.Controls.Add(this.responsiblePersonButtonEdit);
            this.Controls.Add(this.showDetailsCheckEdit);
            this.Controls.Add(this.characteristicsCheckEdit);
            this.Controls.Add(this.openedPeriodCheckEdit);
            this.Controls.Add(this.clientCheckEdit);
            this.Controls.Add(this.clientButtonEdit);
            this.Controls.Add(this.divisionLookUpEdit);
            this.MinimumSize = new System.Drawing.Size(960, 200);
            this.Name = "MatterProfitabilityReportParameterView";
            this.Size = new System.Drawing.Size(1027, 200);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.openedMinDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.openedMinDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePanelControl)).EndInit();
            this.datePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.openedMaxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.openedMaxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.openedPeriodCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusesCheckedComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.activityMinDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMinDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showDetailsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerButtonEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
