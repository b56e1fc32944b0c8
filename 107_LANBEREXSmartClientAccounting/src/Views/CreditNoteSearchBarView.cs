/*
 * Drives a search bar for credit notes: each option is a check box that unlocks its editor, and
 * the editors write into one shared CreditNoteSearchCriteria instance through
 * criteriaBindingSource. On load, the code fills the lookup lists and attaches employee selectors,
 * then restores the criteria saved in the user's accounting config. SetDefaults must run after the
 * status and label lists are filled, because it ticks their items. The person IDs and the status
 * and label arrays do not come through bindings; handlers and the SearchCriteria getter copy them
 * in. Save stores the current criteria under the view's type name, and Reset overwrites that entry
 * with fresh defaults.
 */
using System;
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Configurations;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.Accounting.Resources;
using DevExpress.XtraEditors.Controls;
using LANBEREX.BusinessCore.Interface.DataTypes;
using Division = LANBEREX.Infrastructure.Domain.Division;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class CreditNoteSearchBarView : SearchBarView
    {
        /// <summary>
        /// Injected by CompositeUI; OnLoad uses it for the first page of employees flagged as
        /// credit controllers.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreClientService { get; set; }
        /// <summary>
        /// OnLoad uses it to load the labels of the Invoice label type.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
        [ServiceDependency]
        public IAccountingClientService AccountingClientService { get; set; }

        /// <summary>
        /// This single instance is both the binding target and what SearchCriteria returns.
        /// SetDefaults replaces it, so cached references go stale after a reset.
        /// </summary>
        private CreditNoteSearchCriteria searchCriteria;
        /// <summary>
        /// Used only when no saved criteria exist. Callers set it through SetDefaultStatus, which
        /// has to run before OnLoad or a reset for the value to take effect.
        /// </summary>
        private InvoiceStatusType[] defaultinvoiceStatus;

        /// <summary>
        /// Holds up to 200 employees, one page from offset 0, loaded in OnLoad.
        /// </summary>
        List<EmployeeSimpleAggregate> controllers = new List<EmployeeSimpleAggregate>();

        /// <summary>
        /// Each flag records whether an InvoicingPermission with only that one right set is granted
        /// to the current user.
        /// </summary>
        private bool CanOnlyViewAll;
        private bool CanOnlyViewWhenActingFor;
        private bool CanOnlyViewWhenResponsibleFor;
        /// <summary>
        /// Mirrors the label list bound to the label combo; SetSelectedInvoiceLabels filters
        /// against it.
        /// </summary>
        private List<Label> invoiceLabels;
        private List<Label> matterLabels;
        private List<Label> clientLabels;
        /// <summary>
        /// Loaded lazily by the first SetDefaults call. Save and Reset dereference it, so they
        /// depend on OnLoad having run outside design mode.
        /// </summary>
        private AccountingUserConfig _userConfig;

        public CreditNoteSearchBarView()
        {
            InitializeComponent();

            InvoicingPermission canOnlyViewAllPermission = new InvoicingPermission();
            canOnlyViewAllPermission.CanView = true;
            CanOnlyViewAll = canOnlyViewAllPermission.IsGranted();

            InvoicingPermission canOnlyViewWhenActingForPermission = new InvoicingPermission();
            canOnlyViewWhenActingForPermission.CanViewWhenActing = true;
            CanOnlyViewWhenActingFor = canOnlyViewWhenActingForPermission.IsGranted();

            InvoicingPermission canOnlyViewWhenResponsibleForPermission = new InvoicingPermission();
            canOnlyViewWhenResponsibleForPermission.CanViewWhenResponsible = true;
            CanOnlyViewWhenResponsibleFor = canOnlyViewWhenResponsibleForPermission.IsGranted();

            actingPersonCheckEdit.Properties.Caption = "&" + UIResources.ActingPerson + ":";
            responsiblePersonCheckEdit.Properties.Caption = "&" + UIResources.ResponsiblePerson + ":";

            // Gives the bindings a live object in place of the schema-only type the designer sets,
            // so edits made with OnPropertyChanged mode reach the criteria at once.
            searchCriteria = new CreditNoteSearchCriteria();

            criteriaBindingSource.DataSource = searchCriteria;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            // Returns early if the view has already loaded, so lookups, selectors and event
            // handlers are not added a second time.
            if (HasLoaded)
                return;

            base.OnLoad(e);

            if (!DesignMode)
            {
                // Only the first 200 matches are kept (PageInfo(0, 200)).
                controllers = (BusinessCoreService.FindEmployeesByCriteria(new EmployeeSearchCriteria() { IsCreditController = true }, new PageInfo(0, 200))).ToList();
                
                divisionBindingSource.DataSource = BusinessCoreClientService.FindDivisions(null).ToList();
                
                // Builds one entry per InvoiceStatusType. The combo shows DisplayName and stores
                // InternalValue, which setSelectedInvoiceStatus casts back to the enum.
                InvoiceStatusTypeInfoBindingSource.DataSource = LANBEREX.Infrastructure.Interface.EnumUtils.ToBindingList<InvoiceStatusType, InvoiceStatusTypeInfo>();

                EmployeeSelector resPersonSelector = new EmployeeSelector(respPersonButtonEdit);
                // Adding the selector to the WorkItem places it in the CompositeUI item
                // collection.
                WorkItem.Items.Add(resPersonSelector);

                EmployeeSelector actingPersonSelector = new EmployeeSelector(actingPersonButtonEdit);
                WorkItem.Items.Add(actingPersonSelector);

                // Invoice Labels
                invoiceLabels = AccountingService.FindLabels(new LabelCriteria { Type = (short)LabelType.Invoice }).ToList();
                invLabelsBindingSource.DataSource = invoiceLabels;

                // Client Partner
                EmployeeSelector clientPartnerSelector = new EmployeeSelector(clientPartnerButtonEdit);
                WorkItem.Items.Add(clientPartnerSelector);

                // Must follow the data-source assignments above, because SetDefaults ticks combo
                // items that exist only once those lists are bound.
                SetDefaults();
            }
            // Handlers are attached even in design mode, but they use _userConfig, which only
            // SetDefaults loads.
            SetSaveAndResetEnabled(true);
            SaveClick += new System.EventHandler(saveButton_Click);
            ResetClick += new System.EventHandler(resetButton_Click);
        }


        #region override methods and properties
        /// <summary>
        /// Most fields arrive through data bindings. The two person button edits are not bound, so
        /// their IDs are copied in here on every read.
        /// </summary>
        public override Infrastructure.Interface.SearchCriteria SearchCriteria
        {
            get
            {
                long? respPersonID = null;
                long? actingPersonID = null;

                // Options
                if (responsiblePersonCheckEdit.Checked && respPersonButtonEdit.EditValue != null && respPersonButtonEdit.EditValue is FormattedEmployee)
                    respPersonID = (respPersonButtonEdit.EditValue as FormattedEmployee).EmployeeID;

                if (actingPersonCheckEdit.Checked && actingPersonButtonEdit.EditValue != null && actingPersonButtonEdit.EditValue is FormattedEmployee)
                    actingPersonID = (actingPersonButtonEdit.EditValue as FormattedEmployee).EmployeeID;
                
                searchCriteria.ResponsiblePersonID = respPersonID;
                searchCriteria.ActingPersonID = actingPersonID;

                return searchCriteria;
            }
        }


        public void SetDefaultStatus(InvoiceStatusType[] invoiceStatus)
        {
            // A null argument is ignored, so the previous default stays in place.
            if (invoiceStatus != null)
                defaultinvoiceStatus = invoiceStatus;
        }

        #endregion


        #region User interface events
        private void issueDateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking clears both dates; the OnPropertyChanged bindings carry the nulls into
            // the criteria.
            invoiceDateFromDateEdit.Properties.ReadOnly = invoiceDateToDateEdit.Properties.ReadOnly = !invoiceDateCheckBox.Checked;
            if (!invoiceDateCheckBox.Checked)
            {
                invoiceDateFromDateEdit.EditValue = null;
                invoiceDateToDateEdit.EditValue = null;
            }
        }
        

        private void sentDateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Enabling a sent-date range turns off Hide Sent. The reverse handler unchecks this
            // box, so the two cannot be on together.
            sentDateFromDateEdit.Properties.ReadOnly = sentDateToDateEdit.Properties.ReadOnly = !sentDateCheckBox.Checked;
            if (!sentDateCheckBox.Checked)
            {
                sentDateFromDateEdit.EditValue = null;
                sentDateToDateEdit.EditValue = null;
            }
            else
            {
                excludeSentCheckEdit.Checked = false;
                searchCriteria.HideSent = false;
            }
        }

        /// <summary>
        /// Unchecking sentDateCheckBox runs its handler, which clears the dates. Because that
        /// handler's unchecked branch does not touch excludeSentCheckEdit, the chain stops after
        /// one step.
        /// </summary>
        private void excludeSentCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (excludeSentCheckEdit.Checked)
                sentDateCheckBox.Checked = false;
        }

        private void approvedDateCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Works like the sent-date pair but also nulls the criteria fields directly, alongside
            // the bound editors.
            approvedDateFromDateEdit.Properties.ReadOnly = approvedDateToDateEdit.Properties.ReadOnly = !approvedDateCheckEdit.Checked;
            if (!approvedDateCheckEdit.Checked)
            {
                approvedDateFromDateEdit.EditValue = null;
                approvedDateToDateEdit.EditValue = null;
                searchCriteria.ApprovedDateFrom = null;
                searchCriteria.ApprovedDateTo = null;
            }
            else
            {
                excludeApprovedCheckEdit.Checked = false;
                searchCriteria.HideApproved = false;
            }
        }

        private void excludeApprovedCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (excludeApprovedCheckEdit.Checked)
                approvedDateCheckEdit.Checked = false;
        }

        private void invoiceNumberCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The value is cleared before the editor becomes read-only, so the criteria lose the
            // old number.
            if (!invoiceNumberCheckBox.Checked)
                invoiceNumberTextBox.EditValue = null;
            invoiceNumberTextBox.Properties.ReadOnly = !invoiceNumberCheckBox.Checked;
        }

        private void amountCriteriaCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!amountCriteriaCheckBox.Checked)
            {
                minAmountTextEdit.EditValue = null;
                maxAmountTextEdit.EditValue = null;
            }
            // Disabling the panel locks the min and max editors and the "and" label together,
            // rather than setting ReadOnly on each.
            amountCriteriaPanel.Enabled = amountCriteriaCheckBox.Checked;
        }

        private void creditNoteIDCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!creditNoteIDCheckBox.Checked)
                creditNoteIDTextEdit.EditValue = null;
            creditNoteIDTextEdit.Properties.ReadOnly = !creditNoteIDCheckBox.Checked;
        }

        private void divisionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            divisionLookUpEdit.Properties.ReadOnly = !divisionCheckEdit.Checked;
            // A null value makes the lookup show its "(All)" null text.
            if (!divisionCheckEdit.Checked)
                divisionLookUpEdit.EditValue = null;
        }

        private void showChildrenCheckEdit_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void statusCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            statusCheckedComboBoxEdit.Properties.ReadOnly = !statusCheckEdit.Checked;
            // A null status array means no status filter. Checking the box copies the currently
            // ticked items into the criteria.
            if (!statusCheckEdit.Checked)
                searchCriteria.InvoiceStatuses = null;
            else
                setSelectedInvoiceStatus();
        }

        private void actingPersonCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // The selection is kept; the SearchCriteria getter ignores it while the box is
            // unchecked.
            actingPersonButtonEdit.Properties.ReadOnly = !actingPersonCheckEdit.Checked;
        }

        private void responsiblePersonCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            respPersonButtonEdit.Properties.ReadOnly = !responsiblePersonCheckEdit.Checked;
        }

        /// <summary>
        /// Turns the ticked combo items into an enum array; if no items are ticked, the array is
        /// empty rather than null.
        /// </summary>
        private void setSelectedInvoiceStatus()
        {
            searchCriteria.InvoiceStatuses = statusCheckedComboBoxEdit.Properties.GetItems().Cast<CheckedListBoxItem>()
                                             .Where(item => item.CheckState == System.Windows.Forms.CheckState.Checked)
                                             .Select(item => (InvoiceStatusType)item.Value).ToArray();
        }

        /// <summary>
        /// Keeps only IDs that appear in invoiceLabels, in that list's order. For example, with
        /// labels 5, 7 and 9 loaded and 9 and 5 ticked, the result is [5, 9].
        /// </summary>
        private void SetSelectedInvoiceLabels()
        {
            var selectedLabelnames = invoiceLabelsCheckedComboBoxEdit.Properties.GetItems().Cast<CheckedListBoxItem>()
                                          .Where(item => item.CheckState == System.Windows.Forms.CheckState.Checked)
                                          .Select(item => (long)item.Value).ToList();

            searchCriteria.InvoiceLabelIds = invoiceLabels.Where(l => selectedLabelnames.Contains(l.LabelID)).Select(l => l.LabelID).ToArray();
        }

        private void statusCheckedComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            setSelectedInvoiceStatus();
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // Reading SearchCriteria refreshes the person IDs before the instance is stored.
            SaveConfig(SearchCriteria as CreditNoteSearchCriteria);
        }

        private void resetButton_Click(object sender, EventArgs e)
        {
            // Setting the entry to null, rather than removing it, still makes SetDefaults fall
            // back to fresh criteria, because null cast with "as" gives null.
            if (_userConfig.SearchCriteria != null)
                _userConfig.SearchCriteria[GetType().Name] = null;

            this.respPersonButtonEdit.EditValue = null;
            this.actingPersonButtonEdit.EditValue = null;

            SetDefaults();
            
            // Stores the new default criteria over the cleared entry, so the reset survives the
            // next load.
            SaveConfig(searchCriteria);
        }

        /// <summary>
        /// The parameter hides the field of the same name, so the instance passed in is what gets
        /// stored.
        /// </summary>
        private void SaveConfig(CreditNoteSearchCriteria searchCriteria)
        {
            if (_userConfig.SearchCriteria == null)
            {
                // The dictionary is created the first time anything is saved, keyed by the view's
                // type name, so each search bar type keeps its own entry.
                _userConfig.SearchCriteria = new System.Collections.Generic.Dictionary<string, Infrastructure.Interface.SearchCriteria>();
            }
            _userConfig.SearchCriteria[GetType().Name] = searchCriteria;

            // Packs and writes the whole accounting user config, not just this entry, under the
            // current user's ID at user scope.
            ConfigurationService.SaveConfig(ConfigScopeType.User,
                                                "config://SelbeRa/Accounting/UserConfig",
                                                "Global",
                                                _userConfig.Pack<AccountingUserConfig>(),
                                                BDIdentity.GetCurrent().UserID);
        }

        #endregion

        /// <summary>
        /// Restores the criteria this bar saved in the user's config (under its type's name), else
        /// starts new ones with the default statuses, binds them and ticks their statuses and labels.
        /// </summary>
        private void SetDefaults()
        {
            // The config is fetched only once; a missing config or empty ConfigData gives a new
            // blank AccountingUserConfig.
            if (_userConfig == null)
            {
                var config = ConfigurationService.GetConfig(ConfigScopeType.User, "config://SelbeRa/Accounting/UserConfig", "Global", BDIdentity.GetCurrent().UserID);
                _userConfig = config != null && config.ConfigData != null ? config.ConfigData.Unpack<AccountingUserConfig>() : new AccountingUserConfig();
            }

            Infrastructure.Interface.SearchCriteria saved = null;
            if (_userConfig.SearchCriteria != null)
                _userConfig.SearchCriteria.TryGetValue(GetType().Name, out saved);
            // A saved entry of any other SearchCriteria type also falls through to new criteria
            // seeded with defaultinvoiceStatus.
            searchCriteria = saved as CreditNoteSearchCriteria ?? new CreditNoteSearchCriteria { InvoiceStatuses = defaultinvoiceStatus };
            // Rebinding makes every bound editor show the restored or fresh values.
            criteriaBindingSource.DataSource = searchCriteria;

            foreach (CheckedListBoxItem item in statusCheckedComboBoxEdit.Properties.GetItems())
                item.CheckState = searchCriteria.InvoiceStatuses != null && searchCriteria.InvoiceStatuses.Contains((InvoiceStatusType)item.Value)
                    ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
            // item.Value is a boxed long. Array.IndexOf on the long[] compares it by value, so
            // saved IDs tick the matching items.
            foreach (CheckedListBoxItem item in invoiceLabelsCheckedComboBoxEdit.Properties.GetItems())
                item.CheckState = searchCriteria.InvoiceLabelIds != null && Array.IndexOf(searchCriteria.InvoiceLabelIds, item.Value) > -1
                    ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
        }

        private void invoiceLabelCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            invoiceLabelsCheckedComboBoxEdit.Properties.ReadOnly = !invoiceLabelCheckEdit.Checked;
            // Unchecking sets the label IDs to null, which means no label filter. Checking
            // re-reads the ticked labels.
            if (invoiceLabelCheckEdit.Checked)
                SetSelectedInvoiceLabels();
            else
                searchCriteria.InvoiceLabelIds = null;
        }

        private void invoiceLabelsCheckedComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            SetSelectedInvoiceLabels();
        }
       
        private void clientPartnerCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Only toggles editability; the shown code does not copy the client partner into the
            // criteria.
            clientPartnerButtonEdit.Properties.ReadOnly = !clientPartnerCheckEdit.Checked;
        }

    }
}
