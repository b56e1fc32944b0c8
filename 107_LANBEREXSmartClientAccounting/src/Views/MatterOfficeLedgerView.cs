/*
 * Code-behind for a ledger screen that shows one ledger at a time (office, trust or supplier) in a
 * grid with a nested disbursement level, plus a ribbon of posting and viewing commands. The host
 * sets the mode through SetContextMode; OnApplySettings must have loaded `config` first, because
 * the mode switch and OnLoad read saved layouts and filters from it, and OnSaveSettings writes
 * them back for the current mode. Button clicks are forwarded to `_presenter`, which loads data
 * and calls back into the UpdateView overloads to fill the binding sources. When the page is
 * activated it loads data once and merges the mode's ribbon page and groups into the WorkItem's
 * extension sites; deactivation removes them again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraBars;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Common.Logging;
using SelbeRa.Accounting.Resources;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Accounting.Interface.Constants;
using DevExpress.Data;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class MatterOfficeLedgerView : LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView, IMatterOfficeLedgerView, IRibbonTabPageView
    {
        /// <summary>
        /// Kept after each successful load so the grid's summary code can read the server-side
        /// debit and credit totals.
        /// </summary>
        private LedgerSummary ledgerSummary = null;
        /// <summary>
        /// Selected ledger; it decides which saved layout, filter, ribbon page and row colouring
        /// apply, and stays at the enum's default until SetContextMode runs.
        /// </summary>
        private LedgerType contextMode;
        /// <summary>
        /// Bound to the trust deposit and protected amount editors; the save and print handlers
        /// read amounts from it, so they need UpdateView to have supplied it first.
        /// </summary>
        private FormattedAccountingMatter accountingMatter;
        /// <summary>
        /// Per-user view settings loaded by OnApplySettings; null until then, so SetContextMode and
        /// OnLoad depend on settings being applied before them.
        /// </summary>
        private MatterLedgerViewConfig config;
        /// <summary>
        /// Makes the first OnPageActivate load data and later activations skip the load.
        /// </summary>
        private bool hasBeenActivated = false;
        private LedgerViewPresenter _presenter;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public MatterOfficeLedgerView()
        {
            // Designer controls must exist before the captions and bindings below can be set on
            // them.
            InitializeComponent();

            // Initialize Resources
            trustRibbonPage.Text = UIResources.TrustLedger;
            trustLedgerRibbonPageGroup.Text = UIResources.TrustLedger;
            addTrustReceiptBarButtonItem.Caption = UIResources.RecordTrustReceipt;
            addTrustPaymentBarButtonItem.Caption = UIResources.RecordTrustPayment;
            officeTrustBarButtonItem.Caption = UIResources.TrustOfficeTransfer;
            requestDepositBarButton.Caption =
                trustLedgerGroup.Text = UIResources.RequestTrustDeposit;
            requestAmountInfoLabel.Text = UIResources.TrustDepositRequestInfo;

            protectBarButtonItem.Caption =
                protectGroupControl.Text = UIResources.TrustSetProtectedAmount;
            protectAmountInfoLabel.Text = UIResources.TrustSetProtectedAmountInfo;

            // Default balance format for the office ledger; OnLoad replaces it for trust and
            // supplier modes.
            colRunningBalance.DisplayFormat.FormatString = FormatResources.CurrencyDebitPositive;

            // Binding Enabled to Checked makes the two date pickers usable only while the
            // date-range box is ticked, without any event handler.
            dateCriteriaPanel.DataBindings.Add("Enabled", dateCriteriaCheckBox, "Checked");
            // Default search window runs from one month ago to today; LoadData uses only the date
            // part of each picker.
            entryDatePicker1.DateTime = DateTime.Today.AddMonths(-1);
            entryDatePicker2.DateTime = DateTime.Today;

            // Permission Checks
            bool officeAccess, trustAccess, protectAccess;
            // Each check builds a permission object and asks whether the current user holds it;
            // the three results decide which ribbon groups are visible.
            officeAccess = new PostingPermission("P:Accounting.OfficePosting").IsGranted();
            trustAccess = new PostingPermission("P:Accounting.TrustPosting").IsGranted();
            protectAccess = new TrustAccountingPermission { AdjustProtected = true }.IsGranted();

            // The office posting group and the supplier group share one permission, so a user
            // without office posting sees neither.
            officeJournalRibbonPageGroup.Visible =
                supplierRibbonPageGroup.Visible = officeAccess;
            trustLedgerRibbonPageGroup.Visible = trustAccess;

            // special permission for adjusting protected amounts without trust posting privileges.
            if (!trustAccess && protectAccess)
            {
                // A user who may only adjust protected amounts still needs the trust group visible
                // to reach the protect toggle, so the group is shown and every posting command in
                // it is disabled.
                trustLedgerRibbonPageGroup.Visible = true;
                addTrustReceiptBarButtonItem.Enabled = addTrustPaymentBarButtonItem.Enabled = officeTrustBarButtonItem.Enabled =
                    requestDepositBarButton.Enabled = reverseBarButtonItem.Enabled = false;
            }

            // Reversal needs its own flag on the trust posting permission; the same check runs
            // again on every grid selection change.
            reverseBarButtonItem.Enabled = new PostingPermission("P:Accounting.TrustPosting")
            { PostReversalTransactions = true }.IsGranted();
        }

        /// <summary>
        /// Stores a reference to the local View's Presenter and 
        /// assigns itself to its view.
        /// </summary>
        [CreateNew]
        public LedgerViewPresenter Presenter
        {
            // Injected by the object builder because of CreateNew; wiring the view into the
            // presenter here means every other member can assume `_presenter` is set.
            set
            {
                // Update a reference to the local presenter.
                this._presenter = value;

                // Assign local view to its presenter.
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Asks the presenter to prepare its model first, then adjusts the layout and the
        /// entry-type filter for the current mode.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // call this to ensure the view-model is loaded.
            _presenter.OnViewReady();
            // The cash-account filter row is shown only in trust mode, so in the other modes the
            // grid moves up to close the gap it leaves.
            if (contextMode != LedgerType.Trust)
                ledgerGridControl.Location = new System.Drawing.Point(0, 30);

            // Clicking an attachment link in a row opens it through the presenter, using the
            // link's Uri.
            attachmentItemHyperLinkEdit.OpenAttachment += (s, c) => _presenter.OpenAttachment(c.Uri);

            //// bind entry type.
            entryTypeBindingSource.DataSource =
                EnumUtils.ToBindingList<LedgerEntryType, LedgerEntryTypeInfo>()
                .OrderBy(i => i.DisplayName).ToList();

            // Each branch restores the saved entry-type filter by OR-ing the stored flags into one
            // value; with two saved types A and B, Aggregate gives B | A.
            if (contextMode == LedgerType.Office)
            {
                // Aggregate throws on an empty array and on a null one; the empty catch then
                // leaves the filter unticked rather than failing the load.
                try
                {
                    filterComboBox.SetEditValue(config.OfficeLedgerEntryType.Aggregate((flagResult, next) => next | flagResult));
                }
                catch { }
            }
            else if (contextMode == LedgerType.Trust)
            {
                // Trust and supplier balances use the debit-negative format instead of the office
                // default set in the constructor.
                colRunningBalance.DisplayFormat.FormatString = FormatResources.CurrencyDebitNegative;

                accountCheckedComboBoxEdit.Visible =
                    labelControl5.Visible = true;

                // Account category 13 is left out of the trust account filter.
                var cashAccounts = _presenter.GetCashAccounts()
                    .Where(ac => ac.AccountCategoryID != 13L).ToArray();

                // The checked combo box is bound to this source, so it lists only the accounts
                // kept by the filter above.
                cashAccountBindingSource.DataSource = cashAccounts;

                try
                {
                    filterComboBox.SetEditValue(config.TrustLedgerEntryType.Aggregate((flagResult, next) => next | flagResult));
                }
                catch { }
            }
            else if (contextMode == LedgerType.Supplier)
            {
                colRunningBalance.DisplayFormat.FormatString = FormatResources.CurrencyDebitNegative;
                try
                {
                    filterComboBox.SetEditValue(config.SupplierLedgerEntryType.Aggregate((flagResult, next) => next | flagResult));
                }
                catch { }
            }
            else
            {
                // With no known mode, the filter starts from the fixed flag value 31.
                filterComboBox.SetEditValue((LedgerEntryType)31);
            }
        }

        /// <summary>
        /// Called by the presenter when a load finishes. The search button is re-enabled before the
        /// null check, so a failed or empty load still leaves it usable.
        /// </summary>
        void IMatterOfficeLedgerView.UpdateView(IList<FormattedLedgerEntry> ledgerEntries, LedgerSummary ledgerSummary)
        {
            searchButton.Enabled = true;
            if (ledgerEntries == null || ledgerSummary == null) return;

            // Both binding sources are replaced whole, and the summary is also kept in a field for
            // the grid's summary code.
            ledgerEntryBindingSource.DataSource = ledgerEntries;
            ledgerSummaryBindingSource.DataSource = this.ledgerSummary = ledgerSummary;

            //// update ledger balance.
            balanceTextEdit.EditValue = string.Format(FormatResources.CurrencyDebitCredit, -ledgerSummary.Balance);

            // New data collapses groups, so both views are expanded again after every load.
            ledgerGridView.ExpandAllGroups();
            disbursementGridView.ExpandAllGroups();
        }

        /// <summary>
        /// A matter ID of zero means no saved matter yet, so both ledger tab items are disabled.
        /// </summary>
        void IMatterOfficeLedgerView.UpdateView(FormattedMatter matter)
        {
            //// make tab view visible.
            officeJournalBarCheckItem.Enabled = matter.MatterID != 0;
            trustBarCheckItem.Enabled = matter.MatterID != 0;
        }

        /// <summary>
        /// The field and the binding source get the same object, so what the editors change is what
        /// the save and print handlers read.
        /// </summary>
        void IMatterOfficeLedgerView.UpdateView(FormattedAccountingMatter accountingMatter)
        {
            accountingMatterBindingSource.DataSource = this.accountingMatter = accountingMatter;
        }


        void IMatterOfficeLedgerView.UpdateView(FormattedSupplier supplier)
        {
        }

        /// <summary>
        /// Restores the saved grid layouts and reversal flag for the chosen mode, then tells the
        /// presenter the mode.
        /// </summary>
        public void SetContextMode(LedgerType ledgerType)
        {
            contextMode = ledgerType;
            if (ledgerType == LedgerType.Office)
            {
                // Layout restore runs only when a main layout was saved; the disbursement layout
                // is optional inside it. The saved reversal flag is restored only on this path,
                // and a corrupt stream is ignored, which leaves the default layout in place.
                if (config.OfficeViewLayout!=null)
                {
                    try
                    {
                        ledgerGridView.RestoreLayoutFromStream(new MemoryStream(config.OfficeViewLayout));

                        if (config.OfficeDisbursementViewLayout != null)
                        {
                            disbursementGridView.RestoreLayoutFromStream(new MemoryStream(config.OfficeDisbursementViewLayout));
                        }

                        reversalCheckEdit.Checked = config.OfficeShowReversal;
                    }
                    catch { }
                }
            }
            else if (ledgerType == LedgerType.Trust)
            {
                if (config.TrustViewLayout != null)
                {
                    try
                    {
                        ledgerGridView.RestoreLayoutFromStream(new MemoryStream(config.TrustViewLayout));
                        if (config.TrustDisbursementViewLayout != null)
                        {
                            disbursementGridView.RestoreLayoutFromStream(new MemoryStream(config.TrustDisbursementViewLayout));
                        }
                        reversalCheckEdit.Checked = config.TrustShowReversal;
                    }
                    catch { }
                }
            }
            else if (ledgerType == LedgerType.Supplier)
            {
                if (config.SupplierViewLayout != null)
                {
                    try
                    {
                        ledgerGridView.RestoreLayoutFromStream(new MemoryStream(config.SupplierViewLayout));
                        if (config.SupplierDisbursementViewLayout != null)
                        {
                            disbursementGridView.RestoreLayoutFromStream(new MemoryStream(config.SupplierDisbursementViewLayout));
                        }
                        reversalCheckEdit.Checked = config.SupplierShowReversal;
                    }
                    catch { }
                }
            }
            // The presenter is told the mode even when nothing could be restored.
            _presenter.SetContextMode(contextMode);
        }

        /// <summary>
        /// Runs before SetContextMode and OnLoad need `config`; with no saved settings a fresh
        /// default object is used, so later code never sees null here.
        /// </summary>
        protected override void OnApplySettings()
        {
            config = GetViewConfig<MatterLedgerViewConfig>();
            if (config == null)
                config = new MatterLedgerViewConfig();
        }

        /// <summary>
        /// Both grid layouts are serialized up front, but they are stored only under the current
        /// mode's keys; any other mode leaves config unchanged while still saving it.
        /// </summary>
        protected override void OnSaveSettings()
        {
            //// Save Grid Layout
            var stream = new MemoryStream();
            ledgerGridView.SaveLayoutToStream(stream);
            var stream2 = new MemoryStream();
            disbursementGridView.SaveLayoutToStream(stream2);

            if (contextMode == LedgerType.Office)
            {
                config.OfficeViewLayout = stream.ToArray();
                config.OfficeDisbursementViewLayout = stream2.ToArray();
                config.OfficeShowReversal = reversalCheckEdit.Checked;
                // Stores the ticked filter entries as separate flags; OnLoad ORs them back into
                // one value when the view opens again.
                config.OfficeLedgerEntryType =
                    filterComboBox.Properties.GetItems().Cast<CheckedListBoxItem>()
                    .Where(item => item.CheckState == CheckState.Checked)
                    .Select(item => (LedgerEntryType)item.Value).ToArray();
            }
            else if (contextMode == LedgerType.Trust)
            {
                config.TrustViewLayout = stream.ToArray();
                config.TrustDisbursementViewLayout = stream2.ToArray();
                config.TrustShowReversal = reversalCheckEdit.Checked;
                config.TrustLedgerEntryType =
                    filterComboBox.Properties.GetItems().Cast<CheckedListBoxItem>()
                    .Where(item => item.CheckState == CheckState.Checked)
                    .Select(item => (LedgerEntryType)item.Value).ToArray();
            }
            else if (contextMode == LedgerType.Supplier)
            {
                config.SupplierViewLayout = stream.ToArray();
                config.SupplierDisbursementViewLayout = stream2.ToArray();
                config.SupplierShowReversal = reversalCheckEdit.Checked;
                config.SupplierLedgerEntryType =
                    filterComboBox.Properties.GetItems().Cast<CheckedListBoxItem>()
                    .Where(item => item.CheckState == CheckState.Checked)
                    .Select(item => (LedgerEntryType)item.Value).ToArray();
            }

            SaveViewConfig(config);
        }

        /// <summary>
        /// async void lets the click handler await the load; the finally re-enables the button even
        /// when LoadData throws, and the exception then goes on to the UI context.
        /// </summary>
        private async void searchButton_Click(object sender, EventArgs e)
        {
            try
            {
                searchButton.Enabled = false;
                await LoadData();
            }
            finally
            {
                searchButton.Enabled = true;
            }
        }

        /// <summary>
        /// Gathers the date range, reversal flag, entry-type flags and account filter from the
        /// controls and passes them to the presenter's load.
        /// </summary>
        private async Task LoadData()
        {
            // Disabled here as well, so a refresh from the ribbon also blocks a second search
            // until UpdateView or the click handler turns it back on.
            searchButton.Enabled = false;
            // Both dates stay null when the range box is unticked, which asks for the whole
            // ledger.
            DateTime? startDate = null, endDate = null;
            if (dateCriteriaCheckBox.Checked)
            {
                startDate = entryDatePicker1.DateTime.Date;
                endDate = entryDatePicker2.DateTime.Date;
            }

            var reversal = reversalCheckEdit.Checked;

            // grab LedgerEntryType filters.
            var entryTypes = filterComboBox.Properties.GetItems().Cast<CheckedListBoxItem>()
                    .Where(item => item.CheckState == CheckState.Checked)
                    .Select(item => (LedgerEntryType)item.Value).ToArray();

            // aggregate LedgerEntryType.
            LedgerEntryType? entryTypeFilter =
                entryTypes.Length == 0 ? (LedgerEntryType)15 : entryTypes[0];
            // Starts from the first ticked type and ORs in every ticked type; with Receipt and
            // Payment ticked the result is Receipt | Payment. With none ticked it keeps the fixed
            // value 15.
            entryTypes.ForEach(et => entryTypeFilter = entryTypeFilter | et);

            // get account filter
            Dictionary<long, string> accountFilter = null;
            // A null edit value means the [Show All] prompt is showing, so no account filter is
            // sent.
            if (accountCheckedComboBoxEdit.EditValue != null)
            {
                // Maps each ticked account ID to its description; ToDictionary would throw if two
                // items had the same ID.
                accountFilter =
                accountCheckedComboBoxEdit.Properties.Items
                .Cast<CheckedListBoxItem>()
                .Where(ci => ci.CheckState == CheckState.Checked)
                .ToDictionary(ci => (long)ci.Value, ci => ci.Description);
            }

            // Results come back through UpdateView rather than as a return value.
            await _presenter.LoadData(startDate, endDate, entryTypeFilter, reversal, accountFilter);
        }

        private void addOfficeReceiptBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.AddOfficeReceipt();
        }

        private void addOfficePaymentBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.AddOfficePayment();
        }

        private void addTrustReceiptBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.AddTrustReceipt();
        }

        private void addTrustPaymentBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.AddTrustPayment();
        }

        private void transferToOfficeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.TransferTrustOffice();
        }

        /// <summary>
        /// Same pattern as the search click, but it guards the refresh button.
        /// </summary>
        private async void refreshBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                refreshBarButton.Enabled = false;
                await LoadData();
            }
            finally
            {
                refreshBarButton.Enabled = true;
            }
        }

        private void ledgerGridView_DoubleClick(object sender, EventArgs e)
        {
            OpenSelectedEntry();
        }

        private void viewTransactionBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenSelectedEntry();
        }

        private void viewDocumentBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Uses the focused row, not the multi-row selection; with no focused data row GetRow
            // returns null and nothing is printed.
            var selectedRow = (FormattedLedgerEntry)ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle);

            if (selectedRow != null)
                _presenter.PrintDocument(selectedRow);
        }

        private void printBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.PrintLedger();
        }

        /// <summary>
        /// Shared by the double-click and View Transaction commands so both open the focused entry
        /// the same way.
        /// </summary>
        private void OpenSelectedEntry()
        {
            var selectedRow = (FormattedLedgerEntry)ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle);
            if (selectedRow != null)
                _presenter.OpenTransaction(selectedRow);
        }

        /// <summary>
        /// Both toggles share group 1 with AllowAllUp, so pressing one releases the other and
        /// neither has to stay down; each handler refreshes both panels so the released one hides
        /// as well.
        /// </summary>
        private void requestDepositBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            trustLedgerGroup.Visible = requestDepositBarButton.Down;
            protectGroupControl.Visible = protectBarButtonItem.Down;
        }

        private void protectBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            protectGroupControl.Visible = protectBarButtonItem.Down;
            trustLedgerGroup.Visible = requestDepositBarButton.Down;
        }

        /// <summary>
        /// Any edit marks the protected amount as unsaved; the Save button stays disabled until
        /// then.
        /// </summary>
        private void protectAmountTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            saveProtectedButton.Enabled = true;
        }

        private void saveProtectedButton_Click(object sender, EventArgs e)
        {
            // Sends the value held in the bound matter object, which the text edit's binding
            // writes back to.
            _presenter.SaveProtectedAmount(accountingMatter.ProtectedTrustAmount);
            saveProtectedButton.Enabled = false;
        }

        private void printRequestButton_Click(object sender, EventArgs e)
        {
            // Null or zero means no amount has been entered, so no request is printed.
            if (accountingMatter.AnticipatedTrustDeposit == null || accountingMatter.AnticipatedTrustDeposit == 0)
                return;
            _presenter.PrintDepositRequest();
        }

        private void reverseBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Reverses only the focused row; the selection handler keeps this command enabled only
            // when exactly one row is selected.
            var selectedRow = (FormattedLedgerEntry)ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle);
            if (selectedRow != null)
                _presenter.Reverse(selectedRow);
        }

        private void creditNoteBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.IssueCreditNote();
        }

        #region IRibbonTabPageView Members

        /// <summary>
        /// Office mode returns the office tab item; trust and supplier modes both return the trust
        /// tab item.
        /// </summary>
        public DevExpress.XtraBars.BarCheckItem TabBarItem
        {
            get
            {
                if (contextMode == LedgerType.Office)
                    return officeJournalBarCheckItem;

                return trustBarCheckItem;
            }
        }

        /// <summary>
        /// Always reports only the office posting group, whatever the mode.
        /// </summary>
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup[] PageGroups
        {
            get
            {
                return new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { officeJournalRibbonPageGroup };
            }
        }

        /// <summary>
        /// The first activation starts a load with no date, type or account filter, using only the
        /// current reversal flag. The task is not awaited, so the ribbon is merged while the load
        /// is still running.
        /// </summary>
        public void OnPageActivate()
        {
            if (!hasBeenActivated)
            {
                _presenter.LoadData(null, null, null, reversalCheckEdit.Checked, null);
                hasBeenActivated = true;
            }

            ActivateRibbon();
        }

        public void OnPageDeactivate()
        {
            DeactivateRibbon();
        }

        public void OnPageLoad()
        {

        }

        #endregion

        /// <summary>
        /// Merges the current mode's ribbon page and its two groups into the host's extension
        /// sites. The Contains checks stop a second activation from adding the same item twice.
        /// </summary>
        private void ActivateRibbon()
        {
            if (contextMode == LedgerType.Office)
            {
                if (!_presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Contains(officeRibbonPage))
                    _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(officeRibbonPage);

                if (!_presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Contains(officeJournalRibbonPageGroup))
                    _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Add(officeJournalRibbonPageGroup);

                if (!_presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Contains(officeJournalViewRibbonPageGroup))
                    _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Add(officeJournalViewRibbonPageGroup);

            }
            else if (contextMode == LedgerType.Trust)
            {
                if (!_presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Contains(trustRibbonPage))
                    _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(trustRibbonPage);

                if (!_presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Contains(trustLedgerRibbonPageGroup))
                    _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Add(trustLedgerRibbonPageGroup);

                if (!_presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Contains(trustLedgerViewRibbonPageGroup))
                    _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Add(trustLedgerViewRibbonPageGroup);

            }
            else if (contextMode == LedgerType.Supplier )
            {
                if (!_presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Contains(supplierLedgerRibbonPage))
                    _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(supplierLedgerRibbonPage);

                if (!_presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Contains(supplierRibbonPageGroup))
                    _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Add(supplierRibbonPageGroup);

                if (!_presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Contains(supplierViewPageGroup))
                    _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Add(supplierViewPageGroup);
            }
        }

        /// <summary>
        /// Removes the items of all three modes whatever the current one is, so no page or group is
        /// left behind even if the mode changed between activations.
        /// </summary>
        private void DeactivateRibbon()
        {
            if (_presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Contains(officeRibbonPage))
                _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Remove(officeRibbonPage);
            if (_presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Contains(trustRibbonPage))
                _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Remove(trustRibbonPage);
            if (_presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Contains(supplierLedgerRibbonPage))
                _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Remove(supplierLedgerRibbonPage);

            
            if (_presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Contains(officeJournalRibbonPageGroup))
                _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Remove(officeJournalRibbonPageGroup);
            if (_presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Contains(officeJournalViewRibbonPageGroup))
                _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Remove(officeJournalViewRibbonPageGroup);

            if (_presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Contains(trustLedgerRibbonPageGroup))
                _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Remove(trustLedgerRibbonPageGroup);
            if (_presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Contains(trustLedgerViewRibbonPageGroup))
                _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Remove(trustLedgerViewRibbonPageGroup);

            if( _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Contains (supplierRibbonPageGroup ))
                _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Remove (supplierRibbonPageGroup );
            if(_presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Contains(supplierViewPageGroup))
                _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Remove(supplierViewPageGroup);

            
        }

        /// <summary>
        /// Replaces the grid's footer totals with the debit and credit totals from the last loaded
        /// summary, so the footer shows server figures rather than sums of the visible rows.
        /// </summary>
        private void gridView1_CustomSummaryCalculate(object sender, CustomSummaryEventArgs e)
        {
            e.TotalValueReady = true;
            if (e.SummaryProcess == CustomSummaryProcess.Finalize && e.Item is GridColumnSummaryItem)
            {
                GridColumnSummaryItem gsummary = (GridColumnSummaryItem)e.Item;
                if (gsummary.FieldName == colDebit.FieldName)
                    e.TotalValue = ledgerSummary.TotalDebit;
                else if (gsummary.FieldName == colCredit.FieldName)
                    e.TotalValue = ledgerSummary.TotalCredit;
            }
        }

        /// <summary>
        /// For row menus the grid's own menu is suppressed and the view/reverse popup opens at the
        /// click point, turned into screen coordinates.
        /// </summary>
        private void ledgerGridView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            if (e.MenuType == GridMenuType.Row)
            {
                e.Allow = false;
                contextPopupMenu.ShowPopup(ledgerGridControl.PointToScreen(e.Point));
            }
        }

        private void recordSupplierCreditBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.RecordCreditNote();
        }

        private void deleteTransactionBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The confirmation defaults to No (Button2), so pressing Enter does not delete.
            var selectedRow = (FormattedLedgerEntry)ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle);
            if (DialogResult.Yes == _presenter.ShowMessageDialog(
                "Are you sure you want to delete the transaction, journal entries " +
                "and ledger entries associated with this ledger entry?",
                "Delete Transaction", System.Windows.Forms.MessageBoxButtons.YesNo,
                MessageBoxDefaultButton.Button2))
            {
                _presenter.Delete(selectedRow);
            }
        }

        private void unlinkReceiptBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var selectedRow = (FormattedLedgerEntry)ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle);
            // Unlinking works from the entry's journal entry, so rows without one are turned away
            // with a message.
            if (selectedRow == null || selectedRow.JournalEntry == null)
            {
                _presenter.ShowMessageDialog("Cannot perform this operation on the selected entry.", "Ledger",
                    MessageBoxButtons.OK);
                return;
            }

            if (DialogResult.Yes == _presenter.ShowMessageDialog(
                "Are you sure you want to unlink the receipt from the invoice and convert it to a credit note?",
                "Unlink Transaction", System.Windows.Forms.MessageBoxButtons.YesNo,
                MessageBoxDefaultButton.Button2))
            {
                _presenter.UnlinkReceipt(selectedRow);
            }
        }


        /// <summary>
        /// Sets the row background: historical entries go light grey, and entries from a journal
        /// other than the active office or trust journal go misty rose.
        /// </summary>
        private void ledgerGridView_RowStyle(object sender, RowStyleEventArgs e)
        {
            // Skips handles that do not point to data rows before any lookup.
            if (!ledgerGridView.IsValidRowHandle(e.RowHandle)) return;

            // get current row.
            var ledgerEntry = (FormattedLedgerEntry)ledgerGridView.GetRow(e.RowHandle);

            if (ledgerEntry == null) return;

            // Get Current JournalID bindings.
            long? activeJournalID = null;
            // Supplier mode leaves the active journal null, so only the historical colouring
            // applies there.
            if (contextMode == LedgerType.Trust)
                activeJournalID = _presenter.TrustJournalID;
            else if (contextMode == LedgerType.Office)
                activeJournalID = _presenter.OfficeJournalID;

            // Picks Row for even visible positions and EvenRow for odd ones, then clones it so the
            // shared appearance object is not changed.
            var newAppearance = (ledgerGridView.GetVisibleIndex(e.RowHandle) % 2 == 0 ?
                ledgerGridView.Appearance.Row : ledgerGridView.Appearance.EvenRow).Clone() as AppearanceObject;
            // Historical is tested first, so a historical entry from another journal is still
            // grey.
            var color = newAppearance.BackColor;

            // Check XXXJournalID or LedgerTypeID

            if (ledgerEntry.EntryType == (short)LedgerEntryType.Historical)
                color = Color.LightGray;
            else if (activeJournalID != null && ledgerEntry.JournalID != activeJournalID)
                color = Color.MistyRose;

            newAppearance.BackColor = color;

            e.CombineAppearance(newAppearance);
            // The focused cell colour is one setting for the whole view, so it is overwritten with
            // the background of each row styled here.
            ledgerGridView.Appearance.FocusedCell.BackColor = newAppearance.BackColor;
        }

        private void ledgerGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The reverse button is enabled only when exactly one row is selected and the user
            // holds the reversal permission checked in the constructor.
            reverseBarButtonItem.Enabled = ledgerGridView.GetSelectedRows().Length == 1
                && new PostingPermission("P:Accounting.TrustPosting") { PostReversalTransactions = true }.IsGranted();
        }

        /// <summary>
        /// The attachment link editor is used only in rows that have a StorageID; other rows get no
        /// link in that cell.
        /// </summary>
        private void ledgerGridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column == colStorageID)
            {
                var ledgerEntry = ledgerGridView.GetRow(e.RowHandle) as FormattedLedgerEntry;
                if (ledgerEntry != null && !string.IsNullOrEmpty(ledgerEntry.StorageID))
                    e.RepositoryItem = attachmentItemHyperLinkEdit;
                else
                    e.RepositoryItem = null;
            }
        }

        /// <summary>
        /// Cancels editing for every column except the attachment column. Together with
        /// click-to-edit, this keeps the grid read-only while a single click still opens the link
        /// editor.
        /// </summary>
        private void LedgerGridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            e.Cancel = this.ledgerGridView.FocusedColumn != this.colStorageID;
        }

        private void unlinkDisbursementBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same guard and confirmation as the invoice unlink, but the presenter unlinks the
            // receipt from a disbursement.
            var selectedRow = (FormattedLedgerEntry)ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle);
            if (selectedRow == null || selectedRow.JournalEntry == null)
            {
                _presenter.ShowMessageDialog("Cannot perform this operation on the selected entry.", "Ledger",
                    MessageBoxButtons.OK);
                return;
            }

            if (DialogResult.Yes == _presenter.ShowMessageDialog(
                "Are you sure you want to unlink the receipt from the disbursement and convert it to a credit note?",
                "Unlink Transaction", System.Windows.Forms.MessageBoxButtons.YesNo,
                MessageBoxDefaultButton.Button2))
            {
                _presenter.UnlinkDisbursementReceipt(selectedRow);
            }
        }

        /// <summary>
        /// Gives other code direct access to the main grid view, for example to read its rows or
        /// layout.
        /// </summary>
        public GridView LedgerGridView
        {
            get
            {
                return ledgerGridView;
            }
        }
    }
}
