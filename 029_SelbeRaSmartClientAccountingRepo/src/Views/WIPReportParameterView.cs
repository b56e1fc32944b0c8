/*
 * Collects the filters for a work-in-progress report and turns them into a WIPReportCriteria. The
 * constructor ties each filter's check box to its editor, and OnLoad fills the lists from the
 * injected services, attaches a selector to each person, client, matter and contact editor, sets
 * the default entry dates and limits users without full report rights to their own entries.
 * ValidateChildren flags filters that are ticked but left empty. GetCriteria then reads every
 * control and the client chosen through the client selector, so it should run after OnLoad and
 * after a successful validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;
using System.ComponentModel;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;

using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library.Security;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    [SmartPart]
    public partial class WIPReportParameterView : ReportParameterView
    {
        /// <summary>
        /// Client last committed through the client selector; GetCriteria takes ClientID from here
        /// rather than from the client editor's value, and it stays null until a selection is
        /// committed.
        /// </summary>
        FormattedClient selectedClient;
        /// <summary>
        /// Default criteria built in the constructor, with the recorded period running from the
        /// first of the current month to today.
        /// </summary>
        WIPReportCriteria criteria;

        /// <summary>
        /// Constructor.
        /// </summary>
        public WIPReportParameterView()
        {
            InitializeComponent();

            // Binds the check box's Checked to the editor's Enabled with updates on every change,
            // so ticking the box enables the editor; because the designer leaves these editors
            // disabled, the boxes start unticked. The same pattern follows for each optional
            // filter.
            this.employeeCheckEdit.DataBindings.Add("Checked", this.employeeButtonEdit,
                "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.responsiblePersonCheckEdit.DataBindings.Add("Checked",
                this.responsiblePersonButtonEdit, "Enabled", false,
                System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.actingPersonCheckEdit.DataBindings.Add("Checked", this.actingPersonButtonEdit,
                "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            this.clientPartnerCheckEdit.DataBindings.Add("Checked", this.clientPartnerButtonEdit,
                "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            // Adds a colon only when the resource text lacks one, so "Client Partner" becomes
            // "Client Partner:" and "Client Partner:" stays as it is.
            this.clientPartnerCheckEdit.Text = SelbeRa.Accounting.Resources.UIResources.ClientPartner.EndsWith(":") ?
                SelbeRa.Accounting.Resources.UIResources.ClientPartner :
                SelbeRa.Accounting.Resources.UIResources.ClientPartner + ":";
            
            this.createdByCheckEdit.DataBindings.Add("Checked", this.createdByButtonEdit,
                "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            this.clientCheckEdit.DataBindings.Add("Checked",
                this.clientButtonEdit, "Enabled", false,
                System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.clientLabelCheckEdit.DataBindings.Add("Checked",
                this.labelTokenEdit, "Enabled", false,
                System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            this.matterCheckEdit.DataBindings.Add("Checked",
                this.matterButtonEdit, "Enabled", false,
                System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            // The whole date panel, holding both status-updated date editors, is enabled and
            // disabled as one unit.
            this.statusUpdatedPeriodCheckEdit.DataBindings.Add("Checked",
                this.statusUpdatedPeriodPanelControl, "Enabled", false,
                System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            this.billingContactCheckEdit.DataBindings.Add("Checked",
                this.billingContactButtonEdit, "Enabled", false,
                System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            // Unlike the client partner caption, these two captions always get a colon appended to
            // the resource text.
            responsiblePersonCheckEdit.Properties.Caption = SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson + ":";
            actingPersonCheckEdit.Properties.Caption = SelbeRa.Accounting.Resources.UIResources.ActingPerson + ":";

            // Midnight local time on the 1st of the current month; on the 17th of a month the
            // default range runs from the 1st to the 17th.
            DateTime start = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, DateTimeKind.Local);

            this.criteria = new WIPReportCriteria()
            {
                RecordedPeriod = new Range<DateTime?>(start, DateTime.Today)
            };

            // These resource-based captions only last until OnLoad, which clears the list again
            // and fills it with grouping info objects.
            this.groupingComboBoxEdit.Properties.Items.Clear();
            this.groupingComboBoxEdit.Properties.Items.AddRange(new object[] { 
                SelbeRa.Accounting.Resources.UIResources.ActingPerson + @", then by Client",
                SelbeRa.Accounting.Resources.UIResources.ActingPerson + @", then by Matter",
                @"Client",
                @"Invoice Age", 
                SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson + @", then by Client", 
                SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson + @", then by Matter" });
        }        

        /// <summary>
        /// Load event handler. All data binding goes here.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/>.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Runs the base load before any of the lookups or selectors below are set up.
            base.OnLoad(e);

            //use BusinessCore as we are using the formatted classes
            IList<Division> divisions = BusinessCoreService.FindDivisions(null).ToList();
            // Each property value is passed through the translator service and the list is sorted
            // by Name before it is bound to the category lookup.
            IList<PropertyValue> categories = BusinessCoreService.FindPropertyValues(9L).Select(
                pv => EntityTranslatorService.Translate<PropertyValue>(pv)).OrderBy(pva => pva.Name).ToList();

            // Populate the billing status checked combobox.
            this.billingStatusBindingSource.DataSource = EnumUtils.ToBindingList<BillingStatusType, BillingStatusTypeInfo>().Where(ci => ci.InternalValue != BillingStatusType.WriteOff && ci.InternalValue != BillingStatusType.NoChargingCitizens);
            // Makes the checked combo re-read its edit value now that its binding source has new
            // items.
            this.billingStatusCheckedComboBoxEdit.RefreshEditValue();

            foreach (WorkItemTypeInfo itemTypeInfo in EnumUtils.ToBindingList<WorkItemType, WorkItemTypeInfo>())
            {
                // Timed and itemised fees start checked, so by default the report covers those two
                // entry types only.
                bool isChecked = itemTypeInfo.InternalValue == WorkItemType.TimedFee ||
                    itemTypeInfo.InternalValue == WorkItemType.ItemisedFee;
                // Item value is the enum member itself; GetCriteria casts it back to WorkItemType
                // before converting it to short.
                this.entryTypeCheckedComboBoxEdit.Properties.Items.Add(itemTypeInfo.InternalValue,
                    itemTypeInfo.DisplayName,
                    (isChecked ? CheckState.Checked : CheckState.Unchecked), true);
            }

            // Task types are sorted by name; each item's value is TaskTypeID, which GetCriteria
            // unboxes as a long.
            this.taskTypeBindingSource.DataSource = AccountingClientService.FindTaskTypes().OrderBy(
                tt => tt.TaskTypeName).ToList();

            WIPReportGroupingInfo[] groupingTypes = EnumUtils.ToBindingList<WIPReportGrouping, WIPReportGroupingInfo>().ToArray();
            this.groupingComboBoxEdit.Properties.Items.Clear();
            this.groupingComboBoxEdit.Properties.Items.AddRange(groupingTypes);
            // Selects the first grouping by default; First throws if the enum yields no entries,
            // and GetCriteria relies on SelectedItem being a WIPReportGroupingInfo.
            this.groupingComboBoxEdit.SelectedItem = groupingTypes.First();

            // Binds divisions and categories with a leading empty row; see UpdateLookUp.
            this.UpdateLookUp(divisions, categories);

            // The client selector is the only one whose commit event is handled; its selection is
            // kept in selectedClient for GetCriteria.
            ClientSelector clientSelector = new ClientSelector(this.clientButtonEdit);
            this.WorkItem.Items.Add(clientSelector);
            clientSelector.ItemSelectionCommitted +=
                new EventHandler<SelectEventArgs>(this.selector_ItemSelectionCommitted);

            // Each selector is added to the WorkItem and attached to one button editor;
            // GetCriteria later casts each editor's EditValue to FormattedEmployee.
            EmployeeSelector employeeSelector = new EmployeeSelector(this.employeeButtonEdit);
            this.WorkItem.Items.Add(employeeSelector);

            MatterSelector matterSelector = new MatterSelector(this.matterButtonEdit);
            this.WorkItem.Items.Add(matterSelector);

            EmployeeSelector responsiblePersonSelector = new EmployeeSelector(this.responsiblePersonButtonEdit);
            this.WorkItem.Items.Add(responsiblePersonSelector);

            EmployeeSelector actingPersonSelector = new EmployeeSelector(this.actingPersonButtonEdit);
            this.WorkItem.Items.Add(actingPersonSelector);

            EmployeeSelector clientPartnerSelector = new EmployeeSelector(this.clientPartnerButtonEdit);
            this.WorkItem.Items.Add(clientPartnerSelector);

            // Billing contact uses the generic entity selector, and its value is read as a
            // FormattedEntity.
            var billingContactSelector = new EntitySelector(this.billingContactButtonEdit);
            this.WorkItem.Items.Add(billingContactSelector);

            EmployeeSelector createdByPersonSelector = new EmployeeSelector(this.createdByButtonEdit);
            this.WorkItem.Items.Add(createdByPersonSelector);

            // Default the entry date range to the current month.
            DateTime monthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, DateTimeKind.Local);
            // Entry date range covers the whole current month: the 1st plus one month minus one
            // day, so in a 30-day month it runs from the 1st to the 30th.
            this.minDateEdit.DateTime = monthStart.Date;
            this.maxDateEdit.DateTime = monthStart.Date.AddMonths(1).AddDays(-1);

            // Without full report rights the user may only report on their own entries.
            if (!new ReportPermission("report://Accounting/Report/WIPReportReport", true).IsGranted())
            {
                // Ticking the box also enables the editor through the constructor's binding; the
                // editor is then filled with the current user and both controls are made read-only
                // so the filter cannot be changed or cleared.
                this.employeeCheckEdit.Checked = true;
                this.employeeButtonEdit.EditValue = new FormattedEmployee(BDIdentity.GetCurrent().Employee);
                this.employeeCheckEdit.Properties.ReadOnly = this.employeeButtonEdit.Properties.ReadOnly = true;
            }

            // Only client-type labels are loaded; each becomes a token whose text is the label
            // name and whose value is its LabelID.
            List<LANBEREX.Infrastructure.Domain.Label> labels = AccountingService.FindLabels(
                new LabelCriteria() { Type = (short)LabelType.Client }).ToList();
            foreach (UILabel label in new DecoratedItemTrackingList<LANBEREX.Infrastructure.Domain.Label, UILabel>(
                labels, entity => new UILabel(entity)).OrderBy(lb => lb.Name))
            {
                this.labelTokenEdit.Properties.Tokens.Add(
                    new DevExpress.XtraEditors.TokenEditToken(label.Name, label.LabelID));
            }
        }

        public override bool ValidateChildren()
        {
            // Clears errors left from an earlier attempt before any new ones are set.
            this.ErrorProvider.ClearErrors();

            bool isValid = base.ValidateChildren();

            // Every check below runs even after one fails, so all empty ticked filters are marked
            // at once; the method returns false if any one of them fails.
            if (this.matterCheckEdit.Checked && this.matterButtonEdit.EditValue == null)
            {
                this.ErrorProvider.SetError(matterButtonEdit, "Please specify a valid matter");
                isValid = false;
            }
            // Checks the editor's value, while GetCriteria takes the client ID from the committed
            // selection in selectedClient.
            if (this.clientCheckEdit.Checked && this.clientButtonEdit.EditValue == null)
            {
                this.ErrorProvider.SetError(clientButtonEdit, "Please specify a valid client");
                isValid = false;
            }
            if (this.employeeCheckEdit.Checked && this.employeeButtonEdit.EditValue == null)
            {
                this.ErrorProvider.SetError(this.employeeButtonEdit, "Please specify a valid fee earner");
                isValid = false;
            }
            if (this.responsiblePersonCheckEdit.Checked && this.responsiblePersonButtonEdit.EditValue == null)
            {
                this.ErrorProvider.SetError(this.responsiblePersonButtonEdit, "Please specify a valid responsible person");
                isValid = false;
            }

            return isValid;
        }

        private void selector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            // Any selected item that is not a FormattedClient leaves selectedClient null.
            this.selectedClient = e.SelectedItem as FormattedClient;
        }

        public WIPReportCriteria GetCriteria()
        {
            List<WorkItemStatusType> statusTypes = new List<WorkItemStatusType>();
            // Items are looked up by value in the two fixed designer entries; if neither is
            // checked the list stays empty and EntryStatus becomes null.
            if (this.statusCheckedComboBox.EditValue != null)
            {
                if (this.statusCheckedComboBox.Properties.Items["Finalised"].CheckState == CheckState.Checked)
                {
                    statusTypes.Add(WorkItemStatusType.Finalized);
                }
                if (this.statusCheckedComboBox.Properties.Items["Pending"].CheckState == CheckState.Checked)
                {
                    statusTypes.Add(WorkItemStatusType.Pending);
                }
            }

            BillingStatusType[] billingTypes = null;
            if (this.billingStatusCheckedComboBoxEdit.EditValue != null)
            {
                billingTypes = this.billingStatusCheckedComboBoxEdit.Properties.Items.Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>()
                    .Where(ci => ci.CheckState == CheckState.Checked)
                    .Select(ci => (BillingStatusType)ci.Value)
                    .ToArray();
            }

            // Billing status falls back to every listed status when none is ticked, so
            // BillingStatuses is never null; ticking none and ticking all send the same array.
            if (billingTypes == null || billingTypes.Count() == 0)
            {
                // if they have no checked value, then show all.
                billingTypes = this.billingStatusCheckedComboBoxEdit.Properties.Items.Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>()
                    .Select(ci => (BillingStatusType)ci.Value)
                    .ToArray();
            }

            // Either end may be null when its editor is cleared and shows "[Anytime]", which
            // leaves that side of the range open.
            Range<DateTime?> recordedPeriod = new Range<DateTime?>(
                (DateTime?)this.minDateEdit.EditValue, (DateTime?)this.maxDateEdit.EditValue);

            Range<DateTime?> createdOnPeriod = new Range<DateTime?>(
                (DateTime?)this.createdOnMinDateEdit.EditValue, (DateTime?)this.createdOnMaxDateEdit.EditValue);

            // Sent only when the status-updated box is ticked; otherwise the whole range is null,
            // whatever the panel's editors still hold.
            Range<DateTime?>? statusUpdatedPeriod = null;
            if (this.statusUpdatedPeriodCheckEdit.Checked)
            {
                statusUpdatedPeriod = new Range<DateTime?>(
                    (DateTime?)this.statusUpdatedMinDateEdit.EditValue, (DateTime?)this.statusUpdatedMaxDateEdit.EditValue);
            }

            short[] workItemTypes = null;
            if (this.entryTypeCheckedComboBoxEdit.EditValue != null)
            {
                workItemTypes = this.entryTypeCheckedComboBoxEdit.Properties.Items.Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>()
                    .Where(ci => ci.CheckState == CheckState.Checked)
                    .Select(ci => (short)(WorkItemType)ci.Value)
                    .ToArray();
            }
            // Unlike billing status, no ticked entry type means null, which the comment treats as
            // showing all types.
            if (workItemTypes == null || workItemTypes.Count() == 0)
            {
                // if they have no checked value, then show all.
                workItemTypes = null;
            }

            long[] taskTypes = null;
            if (this.taskTypeCheckedComboBoxEdit.EditValue != null)
            {
                // The unboxing cast needs each item value to be a boxed long, which the TaskTypeID
                // value member supplies.
                taskTypes = this.taskTypeCheckedComboBoxEdit.Properties.Items.Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>()
                    .Where(ci => ci.CheckState == CheckState.Checked)
                    .Select(ci => (long)ci.Value)
                    .ToArray();
            }
            if (taskTypes == null || taskTypes.Count() == 0)
            {
                // if they have no checked value, then show all.
                taskTypes = null;
            }

            // Each optional ID is set only when its box is ticked and its editor holds a value,
            // otherwise null; an empty division row or category row also gives null.
            WIPReportCriteria criteria = new WIPReportCriteria()
            {
                RecordedPeriod = recordedPeriod,
                StatusUpdatedPeriod = statusUpdatedPeriod,
                DivisionID = (long?)this.divisionLookUpEdit.EditValue,
                IncludeMatterComments = this.showCommentsCheckEdit.Checked,
                IncludeDetailedListing = this.checkEdit1.Checked,
                ClientID = (this.clientCheckEdit.Checked && this.selectedClient != null) ?
                    selectedClient.ClientID : null,
                MatterID = (this.matterCheckEdit.Checked && this.matterButtonEdit.EditValue != null) ?
                    ((FormattedMatter)this.matterButtonEdit.EditValue).MatterID : null,
                MatterCategory = (SqlVariant)this.categoryLookUpEdit.EditValue == null ?
                    null : ((SqlVariant)this.categoryLookUpEdit.EditValue).StringValue,
                EmployeeID = (this.employeeCheckEdit.Checked && this.employeeButtonEdit.EditValue != null) ?
                    ((FormattedEmployee)this.employeeButtonEdit.EditValue).EmployeeID : null,
                ResponsiblePersonID = (this.responsiblePersonCheckEdit.Checked && this.responsiblePersonButtonEdit.EditValue != null) ?
                    ((FormattedEmployee)responsiblePersonButtonEdit.EditValue).EmployeeID : null,
                ActingPersonID = (this.actingPersonCheckEdit.Checked && this.actingPersonButtonEdit.EditValue != null) ?
                    ((FormattedEmployee)actingPersonButtonEdit.EditValue).EmployeeID : null,
                ClientPartnerID = (this.clientPartnerCheckEdit.Checked && this.clientPartnerButtonEdit.EditValue != null) ?
                    ((FormattedEmployee)this.clientPartnerButtonEdit.EditValue).EmployeeID : null,                
                BillingContactID = (this.billingContactCheckEdit.Checked && this.billingContactButtonEdit.EditValue != null) ?
                    ((FormattedEntity)this.billingContactButtonEdit.EditValue).EntityID : null,
                EntryStatus = statusTypes.Count == 0 ? null : statusTypes.ToArray(),
                BillingStatuses = billingTypes,
                EntryTypes = workItemTypes,
                TaskTypes = taskTypes,
                GroupMode = (WIPReportGrouping)((WIPReportGroupingInfo)this.groupingComboBoxEdit.SelectedItem).InternalValue,
                ReportOnBillingAmount = this.useBillingAmountCheckEdit.Checked,
                CalculateMatterUnbilledWIP = this.calcUnbilledWIPTotalCheckEdit.Checked,
                IncludeDeletedEntries = this.showDeletedCheckEdit.Checked,
                CreatedByID = (this.createdByCheckEdit.Checked && this.createdByButtonEdit.EditValue != null) ?
                    ((FormattedEmployee)this.createdByButtonEdit.EditValue).EmployeeID : null,
                CreatedOnPeriod = createdOnPeriod,
                ClientLabelIDs = string.IsNullOrWhiteSpace((string)this.labelTokenEdit.EditValue) ? null :
                ((string)this.labelTokenEdit.EditValue).Split(',').Select(lb => long.Parse(lb)).ToArray()
            };

            return criteria;
        }

        /// <summary>
        /// Sets the client editor's Enabled from the check box, the same link the constructor's
        /// binding creates.
        /// </summary>
        private void clientCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.clientButtonEdit.Enabled = this.clientCheckEdit.Checked;
        }

        private void UpdateLookUp(IList<Division> divisions, IList<PropertyValue> categories)
        {
            // Puts a null row first so the user can pick "no division"; three divisions give four
            // rows, and the null value shows the "(Show All Divisions)" text.
            IList<Division> divisionList = new List<Division>() { null }.Concat(divisions).ToList();

            this.divisionsBindingSource.DataSource = divisionList;
            // Resets the division choice to that null row after rebinding.
            this.divisionLookUpEdit.EditValue = null;

            // Categories get the same leading null row, which shows as "[All Matter Categories]".
            IList<PropertyValue> valueList = new List<PropertyValue>() { null }.Concat(categories).ToList();

            this.matterCategoryBindingSource.DataSource = valueList;
        }

        /// <summary>
        /// Business core service from the host.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService
        {
            // Injected by the CompositeUI container through ServiceDependency; OnLoad reads
            // divisions and property values from it, so it must be set before the view loads.
            set;
            get;
        }

        /// <summary>
        /// Accounting service from the host.
        /// </summary>
        [ServiceDependency]
        public IAccountingClientService AccountingClientService
        {
            // Supplies the task types that OnLoad binds to the task type editor.
            set;
            get;
        }

        /// <summary>
        /// Accounting service from the host.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService
        {
            // Supplies the client labels that OnLoad turns into tokens.
            set;
            get;
        }

        /// <summary>
        /// The Entity Translator Service from the host.
        /// </summary>
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService
        {
            // Translates the property values used for the matter category lookup in OnLoad.
            set;
            get;
        }
    }
}
