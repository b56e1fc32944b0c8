/*
 * Turns a panel of checkbox-gated filter editors into an InvoiceSearchCriteria object. Most
 * editors are two-way bound to that object through criteriaBindingSource. The handlers here switch
 * each editor's read-only state with its checkbox, clear values when a filter is turned off, and
 * copy checked-list choices (statuses, labels, billing schedules) into the criteria by hand.
 * OnLoad fills the lookup lists from the injected services, then SetDefaults restores the user's
 * saved criteria from per-user configuration or builds fresh ones, locking the person filters
 * where permissions require it. The SearchCriteria getter copies the employee pickers, credit
 * controller and result count into the criteria each time it is read, and Save and Reset store the
 * result under this view's type name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.SmartClient.Accounting.Configurations;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using AccountingResources = SelbeRa.Accounting.Resources;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Label = LANBEREX.Infrastructure.Domain.Label;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class InvoiceSearchBarView : SearchBarView
    {
        #region Private Properties

        /// <summary>
        /// The criteria object every handler writes into. It is replaced by the constructor,
        /// SetDefaults and SetInvoiceSearchCriteria, and each replacement is re-assigned to
        /// criteriaBindingSource so the bound editors follow it.
        /// </summary>
        private InvoiceSearchCriteria searchCriteria;
        /// <summary>
        /// Credit controllers fetched in OnLoad. The combo box shows only their preferred names, so
        /// this list maps a chosen name back to an entity ID in the SearchCriteria getter and an ID
        /// back to a name in SetDefaults.
        /// </summary>
        private List<EmployeeSimpleAggregate> controllers = new List<EmployeeSimpleAggregate>();
		/// <summary>
		/// Statuses ticked when no saved criteria are restored. Set through SetDefaultStatus, or
		/// filled with Draft, Issued and PendingApproval by SetDefaults if still null.
		/// </summary>
		private InvoiceStatusType[] defaultInvoiceStatus;
        /// <summary>
        /// True when the plain view permission is granted. Despite the name, when this is true
        /// SetDefaults does not lock the person filters.
        /// </summary>
        private bool CanOnlyViewAll;
        private bool CanOnlyViewWhenActingFor;
        private bool CanOnlyViewWhenResponsibleFor;

        /// <summary>
        /// Label lists loaded in OnLoad. They filter the checked combo values so that only IDs of
        /// known labels reach the criteria.
        /// </summary>
        private List<Label> invoiceLabels;
        private List<Label> matterLabels;
        private List<Label> clientLabels;

        /// <summary>
        /// Per-user accounting configuration, read once by SetDefaults and then cached. It holds
        /// saved criteria keyed by view type name.
        /// </summary>
        private AccountingUserConfig _userConfig;

        /// <summary>
        /// Schedules loaded in OnLoad, used to filter the checked schedule IDs in
        /// SetSelectedBillingSchedules.
        /// </summary>
        private List<AutoBillingSchedule> billingSchedules;
        #endregion

        #region Constructor

        /// <summary>
        /// Builds the controls, reads the three invoicing permissions once, and binds an initial
        /// criteria object. OnLoad later replaces that object through SetDefaults.
        /// </summary>
        public InvoiceSearchBarView()
        {
            InitializeComponent();
            // Each permission object asks for a single right, so the three flags are independent.
            // SetDefaults combines them to decide whether the person filters are forced.
            CanOnlyViewAll = new InvoicingPermission { CanView = true }.IsGranted();
            CanOnlyViewWhenActingFor = new InvoicingPermission { CanViewWhenActing = true }.IsGranted();
            CanOnlyViewWhenResponsibleFor = new InvoicingPermission { CanViewWhenResponsible = true }.IsGranted();

            actingPersonCheckEdit.Properties.Caption = "&" + AccountingResources.UIResources.ActingPerson + ":";
            responsiblePersonCheckEdit.Properties.Caption = "&" + AccountingResources.UIResources.ResponsiblePerson + ":";



            // Starting statuses match the defaults SetDefaults uses, so the bound editors show a
            // consistent state before OnLoad runs.
            searchCriteria = new InvoiceSearchCriteria
            {
                InvoiceStatuses = new InvoiceStatusType[]{InvoiceStatusType.Draft, InvoiceStatusType.Issued, InvoiceStatusType.PendingApproval}
            };
            criteriaBindingSource.DataSource = searchCriteria;

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Exposes the acting-person editors and the schedule checkbox so outside code can preset
        /// or lock them.
        /// </summary>
        public CheckEdit ActingPersonCheckEdit
        {
            get { return actingPersonCheckEdit;  }
        }

        public ButtonEdit ActingPersonButtonEdit
        {
            get { return actingPersonButtonEdit; }
        }

        public CheckEdit AutoBillingPlanCheckEdit
        {
            get { return autoBillingPlanCheckEdit; }
        }

        /// <summary>
        /// Replaces the bound criteria with the caller's object and puts the current employee into
        /// the acting-person picker. The schedule IDs are first copied onto the outgoing object
        /// before it is swapped out.
        /// </summary>
        public void SetInvoiceSearchCriteria(InvoiceSearchCriteria criteria)
        {
            searchCriteria.AutoBillingScheduleIds = criteria.AutoBillingScheduleIds;
            searchCriteria = criteria;
            criteriaBindingSource.DataSource = criteria;
            // The picker value is only read back into ActingPersonID by the SearchCriteria getter,
            // and only while the acting-person checkbox is checked.
            actingPersonButtonEdit.EditValue = new FormattedEmployee(LANBEREX.Infrastructure.Security.BDIdentity.GetCurrent().Employee);
        }

        /// <summary>
        /// Order matters here. The lookup data sources must be filled before SetDefaults, because
        /// SetDefaults ticks items in the checked combos and those items come from the bound lists.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Returns early once loaded, so services are not queried twice and the Save and Reset
            // handlers are not attached a second time.
            if (HasLoaded) return;

            base.OnLoad(e);

            if (!DesignMode)
            {
                // The first 200 employees flagged as credit controllers. A controller beyond that
                // page is not offered in the combo and cannot be matched.
                controllers = BusinessCoreService.FindEmployeesByCriteria(new EmployeeSearchCriteria { IsCreditController = true },new PageInfo(0,200)).ToList();
                divisionBindingSource.DataSource = BusinessCoreClientService.FindDivisions(null).ToList();
                billingSchedules = AccountingService.GetAutoBillingSchedules();
                autoBillingScheduleBindingSource.DataSource = billingSchedules;
                // Status items take their values from InvoiceStatusType. setSelectedInvoiceStatus
                // and SetDefaults cast item values straight back to that enum.
                InvoiceStatusTypeInfoBindingSource.DataSource = EnumUtils.ToBindingList<InvoiceStatusType, InvoiceStatusTypeInfo>();

                // Each EmployeeSelector is attached to one button editor and registered in the
                // WorkItem. The pickers' EditValue is expected to hold a FormattedEmployee, which
                // the SearchCriteria getter checks for.
                var resp = new EmployeeSelector(respPersonButtonEdit);
                WorkItem.Items.Add(resp);
                var actingP = new EmployeeSelector((actingPersonButtonEdit));
                WorkItem.Items.Add(actingP);
                // Only names are added to the combo, so two controllers with the same preferred
                // name cannot be told apart later.
                var creditControllers = controllers.Select(c => c.EntityAggregate.Entity.PreferredName).ToList();
                creditControllerComboBoxEdit.Properties.Items.AddRange(creditControllers);

                // Three separate queries, one per label type, each feeding its own binding source
                // and cached list.
                invoiceLabels = AccountingService.FindLabels(new LabelCriteria {Type = (short) LabelType.Invoice}).ToList();
                invLabelsBindingSource.DataSource = invoiceLabels;
                matterLabels = AccountingService.FindLabels(new LabelCriteria { Type = (short) LabelType.Matter}).ToList();
                matterLabelsBindingSource.DataSource = matterLabels;
                clientLabels = AccountingService.FindLabels(new LabelCriteria { Type = (short)LabelType.Client }).ToList();
                clientLabelsBindingSource.DataSource = clientLabels;

                var clientPartner = new EmployeeSelector(clientPartnerButtonEdit);
                WorkItem.Items.Add(clientPartner);

                // Runs with cleanReset false, so saved criteria are restored if present.
                SetDefaults();
            }
            
            // Enabled in design mode too. The handlers below are attached on every first load.
            SetSaveAndResetEnabled(true);

            SaveClick += saveButton_Click;
            ResetClick += resetButton_Click;
        }

        /// <summary>
        /// Reading this property writes to the criteria object. The person IDs, credit controller
        /// and result count are not bound, so they are collected here from the editors each time.
        /// </summary>
        public override SearchCriteria SearchCriteria
        {
            get
            {
				long? responsiblePersonID =  null;
				// An ID is taken only when the checkbox is on and the picker holds a
				// FormattedEmployee. Otherwise it is null. For example, a checked box with an
				// empty picker gives null.
				if (responsiblePersonCheckEdit.Checked && respPersonButtonEdit.EditValue != null && respPersonButtonEdit.EditValue is FormattedEmployee)
				{
					responsiblePersonID = ((FormattedEmployee)respPersonButtonEdit.EditValue).EmployeeID;
				}

				long? actingPersonID = null;
                if (actingPersonCheckEdit.Checked && actingPersonButtonEdit.EditValue != null && actingPersonButtonEdit.EditValue is FormattedEmployee)
				{
					actingPersonID = ((FormattedEmployee)actingPersonButtonEdit.EditValue).EmployeeID;
				}

                long? clientPartnerID = null;
                if (clientPartnerCheckEdit.Checked && clientPartnerButtonEdit.EditValue != null && clientPartnerButtonEdit.EditValue is FormattedEmployee)
                {
                    clientPartnerID = ((FormattedEmployee)clientPartnerButtonEdit.EditValue).EmployeeID;
                }

                long? creditControllerID = null;
                // The ID is found by matching the selected name against the cached controllers.
                // FirstOrDefault takes the first match when names repeat, and gives null when
                // nothing matches.
                if (creditControllerCheckEdit.Checked && creditControllerComboBoxEdit.EditValue != null)
                {
                    creditControllerID = controllers.Where(c => c.EntityAggregate.Entity.PreferredName == (string)creditControllerComboBoxEdit.SelectedItem).FirstOrDefault()?.EntityAggregate.Entity.EntityID;
                }

                // Falls back to 200 when the box is unchecked, the editor is empty, or the text
                // does not parse as an int. For example, 50 gives 50, while unchecking gives 200
                // whatever is typed.
                int _numberOfInvoices = 200;
                int parsedNumberOfInvoices;
                if (numberOfInvoicesCheckEdit.Checked && numberOfInvoicesTextEdit.EditValue != null && int.TryParse(numberOfInvoicesTextEdit.EditValue.ToString(), out parsedNumberOfInvoices))
                {
                    _numberOfInvoices = parsedNumberOfInvoices;
                }  

				// Overwrites any values restored from configuration, so the editors' current state
				// always wins at read time.
				searchCriteria.ResponsiblePersonID = responsiblePersonID;
                searchCriteria.ActingPersonID = actingPersonID;
                searchCriteria.ClientPartnerID = clientPartnerID;
                searchCriteria.CreditControllerID = creditControllerID;
                searchCriteria.NumberOfInvoices = _numberOfInvoices;
                return searchCriteria;
            }
        }

		/// <summary>
		/// A null argument is ignored and keeps the earlier default. The value takes effect at the
		/// next SetDefaults call that does not restore saved criteria.
		/// </summary>
		public void SetDefaultStatus(InvoiceStatusType[] invoiceStatus)
		{
			if(invoiceStatus != null)
				defaultInvoiceStatus = invoiceStatus;
		}
        #endregion

        #region Public Properties

        /// <summary>
        /// Also resets the criteria. Disabling saving calls SetDefaults with cleanReset true, which
        /// ignores saved criteria. Enabling it restores them.
        /// </summary>
        public void SetSaveParametersEnabled(bool enabled)
        {
            SetSaveAndResetEnabled(enabled);

            SetDefaults(!enabled);
        }

        #endregion

        #region Private Methods

        #region Event Handlers

        /// <summary>
        /// Both date editors follow the checkbox. Clearing them on uncheck sends null into
        /// InvoiceDateFrom and InvoiceDateTo through their immediate-update bindings.
        /// </summary>
        private void issueDateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            invoiceDateFromDateEdit.Properties.ReadOnly = invoiceDateToDateEdit.Properties.ReadOnly = !this.invoiceDateCheckBox.Checked;
            if (!invoiceDateCheckBox.Checked)
            {
                invoiceDateFromDateEdit.EditValue = null;
                invoiceDateToDateEdit.EditValue = null;
            }

        }

        /// <summary>
        /// The sent-date range and Hide Sent exclude each other. Checking one unchecks the other,
        /// and unchecking the range clears both dates.
        /// </summary>
        private void sentDateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            sentDateFromDateEdit.Properties.ReadOnly = sentDateToDateEdit.Properties.ReadOnly = !sentDateCheckBox.Checked;
            if (!sentDateCheckBox.Checked)
            {
                sentDateFromDateEdit.EditValue = null;
                sentDateToDateEdit.EditValue = null;
            }
            else
            {
                // Set on the criteria as well, so HideSent is already false when the next search
                // reads it.
                excludeSentCheckEdit.Checked = false;
                searchCriteria.HideSent = false;
            }
        }

        /// <summary>
        /// Unchecking the date box here fires sentDateCheckBox_CheckedChanged, which makes the
        /// dates read-only and null. For example, ticking Hide Sent with dates entered wipes those
        /// dates.
        /// </summary>
        private void excludeSentCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (excludeSentCheckEdit.Checked)
                sentDateCheckBox.Checked = false;
        }

        /// <summary>
        /// Works like the sent-date pair, with Hide Approved as the opposite option.
        /// </summary>
        private void approvedDateCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            approvedDateFromDateEdit.Properties.ReadOnly = approvedDateToDateEdit.Properties.ReadOnly = !approvedDateCheckEdit.Checked;
            if (!approvedDateCheckEdit.Checked)
            {
                approvedDateFromDateEdit.EditValue = null;
                approvedDateToDateEdit.EditValue = null;

                // The To-date binding updates only on validation, not on every change. Writing
                // null to the criteria directly keeps both fields cleared even if that binding has
                // not pushed its value yet.
                searchCriteria.ApprovedDateFrom = null;
                searchCriteria.ApprovedDateTo = null;
            }
            else
            {
                excludeApprovedCheckEdit.Checked = false;
                searchCriteria.HideApproved = false;
            }
        }

        /// <summary>
        /// Unchecking the approved box triggers its handler, which clears both approved dates.
        /// </summary>
        private void excludeApprovedCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (excludeApprovedCheckEdit.Checked)
                approvedDateCheckEdit.Checked = false;
        }

        /// <summary>
        /// Clearing before making the box read-only leaves no stale number bound into
        /// InvoiceNumber.
        /// </summary>
        private void invoiceNumberCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!invoiceNumberCheckBox.Checked)
                invoiceNumberTextBox.EditValue = null;
            invoiceNumberTextBox.Properties.ReadOnly = !invoiceNumberCheckBox.Checked;
        }

        /// <summary>
        /// The whole min/max panel is enabled or disabled as one. Clearing pushes null into
        /// AmountMin and AmountMax through their bindings.
        /// </summary>
        private void amountCriteriaCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!amountCriteriaCheckBox.Checked)
            {
                minAmountTextEdit.EditValue = null;
                maxAmountTextEdit.EditValue = null;
            }
            amountCriteriaPanel.Enabled = amountCriteriaCheckBox.Checked;
        }

        private void matterNumberCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!matterNumberCheckBox.Checked)
                matterNumberTextBox.EditValue = null;
            matterNumberTextBox.Properties.ReadOnly = !matterNumberCheckBox.Checked;
        }

        private void clientCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!clientCheckEdit.Checked)
                clientTextEdit.EditValue = null;
            clientTextEdit.Properties.ReadOnly = !clientCheckEdit.Checked;
        }

        /// <summary>
        /// The lookup shows "(All)" once its value is null.
        /// </summary>
        private void divisionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            divisionLookUpEdit.Properties.ReadOnly = !divisionCheckEdit.Checked;
            if (!divisionCheckEdit.Checked)
                divisionLookUpEdit.EditValue = null;

        }

        private void showChildrenCheckEdit_CheckedChanged(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// An unchecked status filter sets InvoiceStatuses to null rather than an empty array.
        /// Re-checking rebuilds the array from whatever items are ticked.
        /// </summary>
        private void statusCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            statusCheckedComboBoxEdit.Properties.ReadOnly = !statusCheckEdit.Checked;

            if (!statusCheckEdit.Checked)
            {
                searchCriteria.InvoiceStatuses = null;
            }
            else
                setSelectedInvoiceStatus();
        }

        /// <summary>
        /// Same pattern as the status filter: null when off, otherwise rebuilt from the checked
        /// schedules.
        /// </summary>
        private void autoBillingPlanCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            autoBillingPlanComboBoxEdit.Properties.ReadOnly = !autoBillingPlanCheckEdit.Checked;
            if (!autoBillingPlanCheckEdit.Checked)
            {
                searchCriteria.AutoBillingScheduleIds = null; 
            }
            else
                SetSelectedBillingSchedules();
        }

        #region added for auto billing plans
        /// <summary>
        /// Ticks each schedule item whose value, as a string, is in ids. Items already ticked stay
        /// ticked, and ids must not be null.
        /// </summary>
        public void SetSchedule(string[] ids)
        {
            autoBillingPlanComboBoxEdit.Properties.GetItems().Cast<CheckedListBoxItem>().Where(i => ids.Contains(i.Value.ToString())).ForEach(p => p.CheckState = CheckState.Checked);
        }

        /// <summary>
        /// Item values are cast to long. They are then kept only if they match a loaded schedule,
        /// in the order of billingSchedules. For example, checked 3 and 7 with schedules 3 and 5
        /// gives [3].
        /// </summary>
        private void SetSelectedBillingSchedules()
        {
            long[] autoBillingSchedules = autoBillingPlanComboBoxEdit.Properties.GetItems()
                                        .Cast<CheckedListBoxItem>().Where(item => item.CheckState == CheckState.Checked)
                                        .Select(item => (long) item.Value)
                                        .ToArray();

            // The criteria are overwritten only when schedules are loaded and at least one item is
            // checked. Otherwise AutoBillingScheduleIds keeps its previous value.
            if (autoBillingSchedules != null && billingSchedules != null && billingSchedules.Count > 0 && autoBillingSchedules.Count()>0)
            {
                searchCriteria.AutoBillingScheduleIds = billingSchedules.Where(a => autoBillingSchedules.Contains(a.AutoBillingScheduleID))
                                                      .Select(l => l.AutoBillingScheduleID).ToArray();
            }
        }
        #endregion



        /// <summary>
        /// These three handlers only toggle read-only. The chosen values stay in the editors, and
        /// the SearchCriteria getter ignores them while the box is unchecked.
        /// </summary>
        private void actingPersonCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            actingPersonButtonEdit.Properties.ReadOnly = !actingPersonCheckEdit.Checked;
        }

        private void responsiblePersonCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            respPersonButtonEdit.Properties.ReadOnly = !responsiblePersonCheckEdit.Checked;
        }

        private void creditControllerCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            creditControllerComboBoxEdit.Properties.ReadOnly = !creditControllerCheckEdit.Checked;
        }

        /// <summary>
        /// An empty array results when no item is checked. This differs from the null the status
        /// checkbox sets when unchecked.
        /// </summary>
        private void setSelectedInvoiceStatus()
        {
            searchCriteria.InvoiceStatuses = statusCheckedComboBoxEdit.Properties.GetItems().Cast<CheckedListBoxItem>().Where(item => item.CheckState == CheckState.Checked)
                                                                      .Select(item => (InvoiceStatusType)item.Value).ToArray();
        }

        /// <summary>
        /// Checked IDs are filtered against the loaded labels, so an ID with no matching label is
        /// dropped. The result follows the label list's order.
        /// </summary>
        private void SetSelectedInvoiceLabels()
        {
            var selectedLabelnames = invoiceLabelsCheckedComboBoxEdit.Properties.GetItems()
                                    .Cast<CheckedListBoxItem>().Where(item => item.CheckState == CheckState.Checked)
                                    .Select(item => (long) item.Value)
                                    .ToList();
            searchCriteria.InvoiceLabelIds = invoiceLabels.Where(l => selectedLabelnames.Contains(l.LabelID))
                                                         .Select(l => l.LabelID).ToArray();
            
        }

        private void SetSelectedMatterLabels()
        {
            var selectedLabelnames = matterLabelsCheckedComboBoxEdit.Properties.GetItems()
                                    .Cast<CheckedListBoxItem>().Where(item => item.CheckState == CheckState.Checked)
                                    .Select(item => (long)item.Value)
                                    .ToList();
            searchCriteria.MatterLabelIds = matterLabels.Where(l => selectedLabelnames.Contains(l.LabelID))
                                                        .Select(l => l.LabelID).ToArray();
            
        }

        private void SetSelectedClientLabels()
        {
            var selectedLabelnames = clientLabelsCheckedComboBoxEdit.Properties.GetItems()
                                    .Cast<CheckedListBoxItem>().Where(item => item.CheckState == CheckState.Checked)
                                    .Select(item => (long)item.Value)
                                    .ToList();
            searchCriteria.ClientLabelIds = clientLabels.Where(l => selectedLabelnames.Contains(l.LabelID))
                                                        .Select(l => l.LabelID).ToArray();
        }


        /// <summary>
        /// Fires on every tick change, keeping InvoiceStatuses in step with the combo.
        /// </summary>
        private void statusCheckedComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            setSelectedInvoiceStatus();
        }

        /// <summary>
        /// Going through the SearchCriteria getter first copies the unbound picker values into the
        /// criteria, so they are included in what is saved.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            SaveConfig(SearchCriteria as InvoiceSearchCriteria);
        }

        /// <summary>
        /// Removes the saved entry, clears both person pickers, then rebuilds defaults and saves
        /// them. Because the entry is now null, SetDefaults(false) finds no saved
        /// InvoiceSearchCriteria and creates fresh ones.
        /// </summary>
        private void resetButton_Click(object sender, EventArgs e)
        {
            if (_userConfig.SearchCriteria != null)
                _userConfig.SearchCriteria[GetType().Name] = null;
            respPersonButtonEdit.EditValue = null;
            actingPersonButtonEdit.EditValue = null;

            SetDefaults(false);   
            
            // Uses the field SetDefaults just replaced, not the SearchCriteria getter, so the
            // picker-derived IDs are not re-read before saving.
            SaveConfig(searchCriteria);   
        }

        /// <summary>
        /// Stores the criteria under this view's type name inside the user config, then saves the
        /// whole packed config for the current user.
        /// </summary>
        private void SaveConfig(InvoiceSearchCriteria searchCriteria)
        {
            if(_userConfig.SearchCriteria == null)
            {
                _userConfig.SearchCriteria = new Dictionary<string, SearchCriteria>();
            }

            // An existing entry for this view is overwritten. Entries for other views in the
            // dictionary are left as they are.
            _userConfig.SearchCriteria[GetType().Name] = searchCriteria;

            ConfigurationService.SaveConfig(ConfigScopeType.User, "config://SelbeRa/Accounting/UserConfig", "Global",
                                            _userConfig.Pack(), BDIdentity.GetCurrent().UserID);
        }

        /// <summary>
        /// Chooses the criteria to bind and brings the checked combos, controller combo, count
        /// editor and pickers into line with them. With cleanReset true, saved criteria are skipped
        /// even if present.
        /// </summary>
        private void SetDefaults(bool cleanReset = false)
        {
            var loaded = false;

            // Configuration is fetched only on the first call. Later calls reuse the cached
            // object, including changes made by SaveConfig and reset.
            if (_userConfig == null)
            {
                var config = ConfigurationService.GetConfig(ConfigScopeType.User, "config://SelbeRa/Accounting/UserConfig", "Global", BDIdentity.GetCurrent().UserID);

                if (config != null && config.ConfigData != null)
                    _userConfig = config.ConfigData.Unpack<AccountingUserConfig>();
                else
                    _userConfig = new AccountingUserConfig();
            }

            // Restores only when the stored value really is an InvoiceSearchCriteria. A missing
            // key, a null entry or another type falls through to fresh defaults.
            if (!cleanReset && _userConfig.SearchCriteria != null && _userConfig.SearchCriteria.ContainsKey(GetType().Name) &&
                _userConfig.SearchCriteria[GetType().Name] is InvoiceSearchCriteria)
            {
                searchCriteria = _userConfig.SearchCriteria[GetType().Name] as InvoiceSearchCriteria;
                loaded = true;
            }
            else
            {
                searchCriteria = new InvoiceSearchCriteria
                {
                    InvoiceStatuses = new InvoiceStatusType[]{InvoiceStatusType.Draft, InvoiceStatusType.Issued, InvoiceStatusType.PendingApproval}
                };
            }

            if (defaultInvoiceStatus == null)
                defaultInvoiceStatus = new InvoiceStatusType[] { InvoiceStatusType.Draft, InvoiceStatusType.Issued, InvoiceStatusType.PendingApproval };

            // Saved criteria keep their own statuses. Fresh criteria take defaultInvoiceStatus for
            // the combo ticks.
            var restoredInvoiceStatus = loaded ? searchCriteria.InvoiceStatuses : defaultInvoiceStatus;
            var selectedLabelNames = searchCriteria.InvoiceLabelIds;
            var selectedMatterLabelNames = searchCriteria.MatterLabelIds;
            var selectedClientLabels = searchCriteria.ClientLabelIds;

            // Every item is set explicitly to checked or unchecked, so ticks left over from a
            // previous state are cleared.
            foreach (CheckedListBoxItem item in statusCheckedComboBoxEdit.Properties.GetItems())
            {
                item.CheckState = restoredInvoiceStatus != null &&
                                  restoredInvoiceStatus.Contains((InvoiceStatusType)item.Value) ? CheckState.Checked : CheckState.Unchecked;
            }

            foreach (CheckedListBoxItem item in invoiceLabelsCheckedComboBoxEdit.Properties.GetItems())
            {
                // Array.IndexOf compares the boxed item value with each stored ID using Equals. A
                // null array leaves every item unticked.
                item.CheckState = selectedLabelNames != null &&
                    Array.IndexOf(selectedLabelNames, item.Value) > -1 ? CheckState.Checked : CheckState.Unchecked;
            }

            foreach (CheckedListBoxItem item in matterLabelsCheckedComboBoxEdit.Properties.GetItems())
            {
                item.CheckState = selectedMatterLabelNames != null &&
                    Array.IndexOf(selectedMatterLabelNames, item.Value) > -1 ? CheckState.Checked : CheckState.Unchecked;
            }

            foreach (CheckedListBoxItem item in clientLabelsCheckedComboBoxEdit.Properties.GetItems())
            {
                item.CheckState = selectedClientLabels != null &&
                    Array.IndexOf(selectedClientLabels, item.Value) > -1 ? CheckState.Checked : CheckState.Unchecked;
            }


            // When the ID matches no loaded controller, the combo is set to null.
            if (searchCriteria.CreditControllerID != null)
            {
                var controller = controllers.Where(c => c.EntityAggregate.Entity.EntityID == searchCriteria.CreditControllerID).FirstOrDefault();
                creditControllerComboBoxEdit.EditValue = controller?.EntityAggregate.Entity.PreferredName;
            }
            // Fresh criteria show whatever NumberOfInvoices they start with. The SearchCriteria
            // getter later applies its 200 fallback if that value does not parse.
            numberOfInvoicesTextEdit.EditValue = searchCriteria.NumberOfInvoices;

            // A saved client partner is loaded by ID and its checkbox ticked. The bound enable
            // flag follows through the binding.
            if (searchCriteria.ClientPartnerID != null)
            {
                clientPartnerButtonEdit.EditValue = BusinessCoreClientService.GetEmployeeByID((long)searchCriteria.ClientPartnerID);
                clientPartnerCheckEdit.Checked = true;
            }

            // A user with the responsible-only right but not the plain view right is pinned to
            // themselves, and both editors are made read-only. Saved IDs are then ignored for this
            // filter.
            if (CanOnlyViewWhenResponsibleFor && !CanOnlyViewAll)
            {
                responsiblePersonCheckEdit.Checked = true;
                respPersonButtonEdit.EditValue = new FormattedEmployee(LANBEREX.Infrastructure.Security.BDIdentity.GetCurrent().Employee);
                responsiblePersonCheckEdit.Properties.ReadOnly = respPersonButtonEdit.Properties.ReadOnly = true;
            }
            else if (loaded && searchCriteria.ResponsiblePersonID != null)
            {
                // Restored only from saved criteria. Fresh defaults leave the picker as it was.
                respPersonButtonEdit.EditValue = BusinessCoreClientService.GetEmployeeByID((long) searchCriteria.ResponsiblePersonID);
            }

            // Same permission lock as above, applied to the acting-person filter.
            if (CanOnlyViewWhenActingFor && !CanOnlyViewAll)
            {
                actingPersonCheckEdit.Checked = true;
                actingPersonButtonEdit.EditValue = new FormattedEmployee(LANBEREX.Infrastructure.Security.BDIdentity.GetCurrent().Employee);
                actingPersonCheckEdit.Properties.ReadOnly = actingPersonButtonEdit.Properties.ReadOnly = true;
            }
            else if (loaded && searchCriteria.ActingPersonID != null)
            {
                actingPersonButtonEdit.EditValue = BusinessCoreClientService.GetEmployeeByID((long)searchCriteria.ActingPersonID);
            }

            // need to re-bind again here until the buttonEdits and combo box values are set
            criteriaBindingSource.DataSource = searchCriteria;
        }

        /// <summary>
        /// The three label checkboxes follow one pattern. Off sets the ID array to null. On
        /// rebuilds it from the currently ticked items.
        /// </summary>
        private void invoiceLabelCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            invoiceLabelsCheckedComboBoxEdit.Properties.ReadOnly = !invoiceLabelCheckEdit.Checked;
            if(invoiceLabelCheckEdit.Checked)
            {
                SetSelectedInvoiceLabels();
            }
            else
            {
                searchCriteria.InvoiceLabelIds = null;
            }
        }

        private void matterLabelCheckEdit_CheckedChanged_1(object sender, EventArgs e)
        {
            matterLabelsCheckedComboBoxEdit.Properties.ReadOnly = !matterLabelCheckEdit.Checked;
            if (matterLabelCheckEdit.Checked)
            {
                SetSelectedMatterLabels();
            }
            else
            {
                searchCriteria.MatterLabelIds = null;
            }
        }

        private void clientLabelCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            clientLabelsCheckedComboBoxEdit.Properties.ReadOnly = !clientLabelCheckEdit.Checked;
            if(clientLabelCheckEdit.Checked)
            {
                SetSelectedClientLabels();
            }
            else
            {
                searchCriteria.ClientLabelIds = null;  
            }
        }



        /// <summary>
        /// Fires on each tick change and rebuilds the IDs even while the label checkbox is off,
        /// because it does not test that checkbox.
        /// </summary>
        private void invoiceLabelsCheckedComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            SetSelectedInvoiceLabels();
        }

        private void matterLabelsCheckedComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            SetSelectedMatterLabels();
        }

        private void autoBillingPlanCheckedComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            SetSelectedBillingSchedules();
        }

        private void clientLabelsCheckedComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            SetSelectedClientLabels();
        }

        /// <summary>
        /// Only toggles read-only. ClientPartnerID is read by the SearchCriteria getter, and only
        /// while the checkbox is checked.
        /// </summary>
        private void clientPartnerCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            clientPartnerButtonEdit.Properties.ReadOnly = !clientPartnerCheckEdit.Checked;
        }

        /// <summary>
        /// The count editor stays editable by default because the designer starts this checkbox as
        /// checked.
        /// </summary>
        private void numberOfInvoicesCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            numberOfInvoicesTextEdit.Properties.ReadOnly = !numberOfInvoicesCheckEdit.Checked;
        }
        #endregion


        #endregion

        #region Service Dependencies
        /// <summary>
        /// Filled in by the CompositeUI container when the view is added to a WorkItem. OnLoad and
        /// SetDefaults use these services, so they must be set before the first load.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService
        {
            get;
            set;
        }

        [ServiceDependency]
        public SmartClient.BusinessCore.Interface.Services.IBusinessCoreClientService BusinessCoreClientService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IAccountingClientService AccountingClientService { get; set; }



        #endregion







    }
}
