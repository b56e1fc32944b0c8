/*
 * Records office receipts. A left panel picks the division, journal and cash account, and a grid
 * splits the receipt across matters, invoices, ledger accounts and disbursements. The
 * CreateReceipt overloads, ViewReceipt and the event methods set up the shared journalEntry and
 * ask the presenter to load data, which it pushes back through OnUpdateView and UpdateLookUps. A
 * division change picks that division's office journal, and a journal change refills the cash
 * accounts and retargets the account selector, so the lookups cascade in that order. Save
 * validates through ValidateChildren and ValidateJournal, commits through the presenter, raises
 * the accounting event and offers to print; Accept raises the event without committing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils.Extensions;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.Accounting.Resources;
using System.Diagnostics;
using Microsoft.Practices.ObjectBuilder;
using System.Drawing;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The view used to record office receipts
    /// </summary>
    [SmartPart]
    public partial class OfficeReceiptView : RecordReceiptView, IOfficeReceiptView
    {
        /// <summary>
        /// The receipt being edited. CreateReceipt and ViewReceipt set it, entity selection writes
        /// the payer into its transaction, and the amount editor reads its total to work out the
        /// unallocated remainder.
        /// </summary>
        private FormattedJournalEntry journalEntry;
        /// <summary>
        /// Cached copy of the journals passed to UpdateLookUps. The division handler searches it
        /// and does nothing while it is still null.
        /// </summary>
        private IList<FormattedJournal> _journals;
        /// <summary>
        /// The four selectors are created in OnLoad, so they are null before the view loads; code
        /// that can run earlier checks accountSelector for null first.
        /// </summary>
        MatterSelector matterSelector;
        InvoiceSelector invoiceSelector;
        AccountSelector accountSelector;
        DisbursementSelector disbursementSelector;
        /// <summary>
        /// Clients returned by the presenter when an entity is chosen. The invoice selector uses
        /// them to limit its list when the focused row has no matter.
        /// </summary>
        List<FormattedClient> selectedClients;
        /// <summary>
        /// Persisted view settings. OnApplySettings assigns it, the Presenter setter reads the
        /// saved grid layout from it, and OnSaveSettings writes the layout back.
        /// </summary>
        private OfficeReceiptViewConfig config;
        private OfficeReceiptViewPresenter _presenter;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource journalEntryBindingSource;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraBars.BarButtonItem saveBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem saveNewBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage officeReceiptRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup receiptRibbonPageGroup;
        private DevExpress.XtraGrid.GridControl allocationGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView allocationGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colAmountApplied;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit matterButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit invoiceButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit editAmountTextEdit;
        private System.Windows.Forms.BindingSource transactionBindingSource;
        private DevExpress.XtraBars.BarButtonItem closeBarButtonItem;
        private DevExpress.XtraEditors.TextEdit receiptNumberTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private System.Windows.Forms.BindingSource targetTypeBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colAllocationTargetType;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetDisplayName;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit allocationTypeLookUpEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit accountButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colBalance;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LookUpEdit bankAccountLookUpEdit;
        private System.Windows.Forms.BindingSource cashAccountBindingSource;
        private DevExpress.XtraEditors.LookUpEdit journalComboBox;
        private System.Windows.Forms.BindingSource journalBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colTaxCode;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit colTaxCodeLookUpEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colTax;
        private System.Windows.Forms.BindingSource taxCodesBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit balanceTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraBars.BarButtonItem importBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem acceptBarButtonItem;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetCostCentre;
        private System.Windows.Forms.BindingSource costCentreBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit colCostCentreLookUpEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetDivisionID;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit divisionGridLookUpEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit disbursementButtonEdit;
        
        /// <summary>
        /// Default constructor
        /// </summary>
        public OfficeReceiptView()
        {
            // Builds the controls and wires their event handlers; nothing here depends on the
            // presenter, which is injected afterwards.
            InitializeComponent();
        }

        /// <summary>
        /// Gets/sets the presenter
        /// </summary>
        [CreateNew]
        public OfficeReceiptViewPresenter Presenter
        {
            // Injection wires the presenter back to this view. The setter reads config, so config
            // must already be set when the presenter is injected.
            set
            {
                _presenter = value;
                _presenter.View = this;

                // A saved layout is a byte array written by OnSaveSettings. If it cannot be
                // restored, the empty catch keeps the designer's default grid layout.
                if (config.OfficeReceiptViewLayout != null)
                {
                    try { allocationGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(config.OfficeReceiptViewLayout)); }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Chooses how disbursement receipts are handled: at net (target balance, tax must be zero,
        /// amount capped at the net value) or at the edited amount. It is read by CreateReceipt for
        /// disbursements and by ValidateJournal.
        /// </summary>
        public bool ReceiptDisbursementsAtNet { get; set; }

        /// <summary>
        /// This is called after the view has been loaded
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Guards against running the setup twice. A second pass would add the ribbon page
            // again and create a second set of selectors with duplicate event subscriptions.
            if (HasLoaded) return;

            base.OnLoad(e);

            if (!this.DesignMode)
            {
                // Adds this view's ribbon page to the shell's contextual menu site. It is skipped
                // in design mode, where no WorkItem exists.
                WorkItem.UIExtensionSites["ContextualMainMenu"].Add(officeReceiptRibbonPage);

                // The presenter is told the view is ready before the selectors exist. Anything it
                // triggers through journal changes sees accountSelector as null and skips it.
                _presenter.OnViewReady();

                // Each selector wraps one grid button editor and is registered in the presenter's
                // WorkItem so it can take part in that container. Its events then fill the focused
                // allocation row.
                matterSelector = new MatterSelector(this.matterButtonEdit);
                _presenter.WorkItem.Items.Add(matterSelector);
                matterSelector.ConvertSelectedItem += matterSelector_ConvertSelectedItem;
                matterSelector.ItemSelectionCommitted += matterSelector_ItemSelectionCommitted;

                invoiceSelector = new InvoiceSelector(this.invoiceButtonEdit);
                _presenter.WorkItem.Items.Add(invoiceSelector);
                invoiceSelector.ItemSelectionCommitted += invoiceSelector_ItemSelectionCommitted;
                invoiceSelector.ShowingSelector += invoiceSelector_ShowingSelector;

                accountSelector = new AccountSelector(this.accountButtonEdit);
                _presenter.WorkItem.Items.Add(accountSelector);
                accountSelector.ShowingSelector += accountSelector_ShowingSelector;
                accountSelector.ItemSelectionCommitted += accountSelector_ItemSelectionCommitted;

                // Update the selector to the current journal
                if (journalComboBox.EditValue != null)
                {
                    // The source and context journal IDs both start at the journal already chosen.
                    // Later journal changes repeat this in journalComboBox_EditValueChanged and
                    // OnUpdateView.
                    accountSelector .SourceJournalId =accountSelector.ContextJournalID= (journalComboBox.EditValue as FormattedJournal).JournalID;
                }

                disbursementSelector = new DisbursementSelector(disbursementButtonEdit);
                _presenter.WorkItem.Items.Add(disbursementSelector);
                disbursementSelector.ItemSelectionCommitted += disbursementSelector_ItemSelectionCommitted;
                disbursementSelector.ShowingSelector += disbursementSelector_ShowingSelector;
            }
        }

        /// <summary>
        /// Gets the default receipt reason
        /// </summary>
        protected override IList<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIAutoText> OnGetReceiptReason()
        {
            // Reason and memo suggestions come from the presenter's auto texts, filtered by the
            // office receipt categories.
            return _presenter.GetAutoTexts((short)AutoTextCategory.OfficeReceiptReason);
        }

        /// <summary>
        /// Gets the default receipt memo
        /// </summary>
        protected override IList<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIAutoText> OnGetReceiptMemo()
        {
            return _presenter.GetAutoTexts((short)AutoTextCategory.OfficeReceiptMemo);
        }

        /// <summary>
        /// Called when an entity has been chosen from the entity selector.
        /// </summary>
        /// <param name="formattedEntity">The entity chosen. Null if the selection has been cleared.</param>
        protected override void OnEntitySelectionCommitted(FormattedEntity formattedEntity)
        {
            // The base class runs first so its own handling of the selection is done before the
            // transaction and invoice list are updated here.
            base.OnEntitySelectionCommitted(formattedEntity);

            if (formattedEntity != null)
            {
                // Update the journal entry
                if (journalEntry != null && journalEntry.Transaction != null)
                {
                    // The payer's ID, name and billing address are copied into the transaction
                    // only when a receipt is loaded. A selection made before that is not recorded
                    // in the transaction.
                    journalEntry.Transaction.OtherEntityID = formattedEntity.EntityID;
                    journalEntry.Transaction.OtherEntityName = formattedEntity.FullName;
                    journalEntry.Transaction.OtherEntityAddress = formattedEntity.BillingAddress;
                }

                // Load the list of invoices
                _presenter.LoadInvoices(formattedEntity, out selectedClients);
            }
            else
            {
                // Update the journal entry
                if (journalEntry != null && journalEntry.Transaction != null)
                {
                    // When the selection is cleared, only the entity ID is reset; the name and
                    // address stay as they were.
                    journalEntry.Transaction.OtherEntityID = null;
                }
            }
        }

        /// <summary>
        /// Validates all controls on this view.
        /// </summary>
        /// <returns>
        /// <c>true</c> if all controls validated successfully, otherwise <c>false</c>
        /// </returns>
        public override bool ValidateChildren()
        {
            // Errors are cleared before both checks run so that only current problems are shown.
            ErrorProvider.ClearErrors();
            // The non-short-circuit & makes ValidateJournal run even when the base checks fail, so
            // journal and allocation errors show in the same pass.
            return base.ValidateChildren() & ValidateJournal();
        }

        /// <summary>
        /// Gets the transaction.
        /// </summary>
        public override FormattedJournalEntry CreateReceipt()
        {
            // The base class creates the empty entry. LoadData then lets the presenter fill the
            // allocations and call back into OnUpdateView to bind it.
            journalEntry = base.CreateReceipt();

            _presenter.LoadData(journalEntry);

            return journalEntry;
        }

        /// <summary>
        /// Loads the view with details to create a new receipt.
        /// </summary>
        /// <param name="matter"></param>
        public virtual FormattedJournalEntry CreateReceipt(FormattedMatter matter)
        {
            // Payer details are copied only when the matter has a client with an entity. The
            // attachment context is set to the matter in every case.
            FormattedJournalEntry _receipt = CreateReceipt();
            if (matter.Client != null && matter.Client .Entity!= null)
            {
                _receipt.Transaction.OtherEntityName = matter.Client.FullName;
                _receipt.Transaction.OtherEntityAddress = matter.Client.BillingAddress;
                _receipt.Transaction.OtherEntityID = matter.Client.EntityID;               

                _presenter.LoadInvoices(matter);
            }

            attachmentDetailsView.SetContext(new AttachmentViewContext(AttachmentContextType.Matter, matter.MatterID));

            return _receipt;
        }
        
        /// <summary>
        /// Loads the view with details to create a new receipt.
        /// </summary>
        /// <param name="invoices"></param>
        public virtual FormattedJournalEntry CreateReceipt(IList<FormattedInvoice> invoices)
        {
            // Payer details, division and attachments come from the first invoice only. The amount
            // is the sum of all balances, with null counted as zero; for example, balances of 120
            // and null give 120. An empty list leaves the receipt blank but still loads it.
            FormattedInvoice firstInvoice = invoices.FirstOrDefault();
            FormattedJournalEntry _receipt = CreateReceipt();
            if (firstInvoice != null)
            {
                _receipt.Transaction.OtherEntityName = firstInvoice.BillingEntityName; ;
                _receipt.Transaction.OtherEntityAddress = firstInvoice.BillingEntityAddress;
                _receipt.Transaction.Amount = invoices.Sum(iv => iv.Balance ?? 0);

                // Select the division of the invoice matter
                SetJournalAccount(firstInvoice.Matter.DivisionID, null, null);

                // Load the attachments related to the invoice matter
                attachmentDetailsView.SetContext(new AttachmentViewContext(AttachmentContextType.Matter, firstInvoice.Matter.MatterID));
            }

            // This runs even for an empty list, so the presenter gets to set up the grid either
            // way.
            _presenter.LoadInvoices(invoices);
            return _receipt;
        }

        /// <summary>
        /// Loads the view with details to create a new receipt.
        /// </summary>
        /// <param name="disbursement"></param>
        public virtual FormattedJournalEntry CreateReceipt(FormattedDisbursement disbursement)
        {
            // Payer and attachment context come from the disbursement's matter client. The
            // disbursement must therefore carry a matter with a client.
            FormattedJournalEntry _receipt = CreateReceipt();
            _receipt.Transaction.OtherEntityID = disbursement.Matter.Client.EntityID;  
            _receipt.Transaction.OtherEntityName = disbursement.Matter.Client.FullName;
            _receipt.Transaction.OtherEntityAddress = disbursement.Matter.Client.BillingAddress;

            attachmentDetailsView.SetContext(new AttachmentViewContext(AttachmentContextType.Matter, disbursement.Matter.MatterID));


            // The disbursement must be loaded before the amount is read, because the amount comes
            // from the allocation targets this call creates.
            _presenter.LoadDisbursement(disbursement);

            //SAR-314
            if (ReceiptDisbursementsAtNet)
            {
                // At net the receipt amount is the first target's balance; otherwise it is the
                // first target's edit amount. If there are no targets, FirstOrDefault yields 0.
                _receipt.Transaction.Amount = this.AllocationTargets.Select(t => t.TargetBalance ?? 0).FirstOrDefault();
            }
            else
            {
                _receipt.Transaction.Amount = this.AllocationTargets.Select(t => t.EditAmount ?? 0).FirstOrDefault();
            }

            // Refreshes the totals now, since the amount was set in code and no grid edit has
            // triggered a recalculation.
            CalculateSummary();


            return _receipt;
        }

        /// <summary>
        /// Loads the view with details to create a new receipt from an unallocated entry.
        /// </summary>
        /// <param name="unallocatedEntry"></param>
        public FormattedJournalEntry CreateReceipt(UnallocatedEntry unallocatedEntry)
        {
            // The presenter loads the unallocated amounts. Attachments are read from the
            // transaction's storage ID, which is null when there is no transaction.
            FormattedJournalEntry _receipt = CreateReceipt();
            _presenter.LoadUnallocatedEntry(unallocatedEntry);
            attachmentDetailsView.LoadAttachments(unallocatedEntry.Transaction?.StorageID );
            return _receipt;
        }

        /// <summary>
        /// Creates/sets a receipt from an accounting event
        /// </summary>
        /// <param name="eventInfo"></param>
        public virtual void CreateReceipt(AccountingEvent eventInfo)
        {
            // Wraps the raw event and lets the presenter fill the view from it. Save & New and
            // Accept are then hidden, leaving Save and Close.
            var officeReceiptEvent = new OfficeReceiptEvent(eventInfo);
            _presenter.LoadEventData(officeReceiptEvent);

            saveNewBarButtonItem.Visibility = BarItemVisibility.Never;
            acceptBarButtonItem.Visibility = BarItemVisibility.Never;
        }

        /// <summary>
        /// Loads the modify event.
        /// </summary>
        /// <param name="eventInfo">The event info.</param>
        public void ModifyEvent(AccountingEvent eventInfo)
        {
            // Edits an existing accounting event. Save and Save & New are disabled and hidden, so
            // Accept is the only way to return changes, through acceptBarButtonItem_ItemClick.
            var officeReceiptEvent = new OfficeReceiptEvent(eventInfo);
            _presenter.LoadEventData(officeReceiptEvent);
            if (eventInfo.SetsDates)
            {
                // Dates are reset from the event time only when the event says it sets dates;
                // otherwise the loaded dates stay.
                _presenter.SetDefaultDates(officeReceiptEvent.EventTime);
            }
            
            saveBarButtonItem.Enabled = false;
            saveNewBarButtonItem.Enabled = false;
            saveNewBarButtonItem.Visibility = saveBarButtonItem.Visibility = BarItemVisibility.Never;
            acceptBarButtonItem.Visibility = BarItemVisibility.Always;
        }

        /// <summary>
        /// Loads and views the receipt with the specified journal entry.
        /// </summary>
        /// <param name="journalEntryId">The transaction id.</param>
        /// <returns>A populated receipt.</returns>
        public override FormattedJournalEntry ViewReceipt(long journalEntryId)
        {
            // Loads a saved entry through the base class, keeps it as the current entry, and lets
            // the presenter fill the allocations.
            journalEntry = base .ViewReceipt(journalEntryId);

            _presenter.LoadData(journalEntry);
            return journalEntry;
        }

        /// <summary>
        /// Gets the allocation targets.
        /// </summary>
        /// <value>The allocation targets.</value>
        public override IList<FormattedAllocationTarget> AllocationTargets
        {
            get 
            { 
                // Returns the base list unchanged. The override gives this class a single place
                // the summary and amount logic read from.
                return base.AllocationTargets; 
            }
        }

        /// <summary>
        /// Updates the view.
        /// </summary>
        /// <param name="journalEntry">The transaction.</param>
        /// <param name="transaction">The transaction.</param>
        protected override void OnUpdateView(FormattedJournalEntry journalEntry, FormattedTransaction transaction)
        {
            // The presenter calls this to bind a loaded entry and transaction to the panel
            // controls.
            journalEntryBindingSource.DataSource = journalEntry;

            // A journal ID of 0 means none has been chosen. The first journal in the bound list is
            // used, which needs UpdateLookUps to have supplied at least one journal.
            if (journalEntry.Transaction.JournalID == 0)
            {
                var journals = journalBindingSource.OfType<FormattedJournal>().ToList();
                journalEntry.Transaction.JournalID = journals[0].JournalID;
                // Update the selector to the current journal
                if (accountSelector != null)
                {
                    accountSelector.SourceJournalId= accountSelector.ContextJournalID = journalEntry.Transaction.JournalID;
                }
            }
            
            // Binding the transaction shows its reference in the receipt number box, which
            // displays a prompt while the reference is empty.
            transactionBindingSource.DataSource = transaction;
        }

        /// <summary>
        /// Updates the in memory look-ups.
        /// </summary>
        /// <param name="divisions">The divisions.</param>
        /// <param name="journals">The journals.</param>
        /// <param name="defaultReason">The default reason.</param>
        /// <param name="targetTypes">The target types.</param>
        /// <param name="taxCodes">The tax codes.</param>
        /// <param name="costCentres">The cost centres.</param>
        void IOfficeReceiptView.UpdateLookUps(IList<FormattedAccountingDivision> divisions,
            IList<FormattedJournal> journals,
            string defaultReason,
            IList<AllocationTargetTypeInfo> targetTypes,
            IList<TaxCodeDefinition> taxCodes, IList<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UICostCentre> costCentres)
        {
            // Update the division lookup
            FormattedAccountingDivision defaultDivision = null;
            // The division is set before _journals is assigned. On the first call the division
            // handler therefore returns early and does not pick a journal yet.
            divisionBindingSource.DataSource = divisions;
            divisionLookUpEdit.EditValue = defaultDivision = divisions.FirstOrDefault();

            // Update the journal lookup.
            journalBindingSource.DataSource = _journals = journals;
            // A journal is chosen only when none is selected, so a refresh keeps the user's
            // choice. The division then follows the default journal by matching OfficeJournalID.
            if (journalComboBox.EditValue == null)
            {
                FormattedJournal defaultJournal = journals.FirstOrDefault();
                journalComboBox.EditValue = defaultJournal;
                divisionLookUpEdit.EditValue = defaultDivision = divisions.Where(div => div.OfficeJournalID == defaultJournal.JournalID).FirstOrDefault();
            }
            // Falls back to the first division when no division uses the default journal as its
            // office journal.
            if (defaultDivision == null) divisionLookUpEdit.EditValue = defaultDivision = divisions.FirstOrDefault();

            targetTypeBindingSource.DataSource = targetTypes;
            taxCodesBindingSource.DataSource = taxCodes;

            // Update the reason 
            reasonPopupContainerEdit.Properties.NullValuePrompt = defaultReason;
            // The default reason appears as grey prompt text while the field is empty, and the
            // prompt also shows for empty values.
            reasonPopupContainerEdit.Properties.NullValuePromptShowForEmptyValue=true;

            costCentreBindingSource.DataSource = costCentres;
            // The cost centre column is shown only when at least one cost centre exists.
            colTargetCostCentre.Visible = costCentres.Count > 0;
        }

        /// <summary>
        /// Sets the journal account.
        /// </summary>
        /// <param name="divisionId">The division ID.</param>
        /// <param name="journalId">The journal id.</param>
        /// <param name="accountId">The account id.</param>
        public override void SetJournalAccount(long? divisionId, long? journalId, long? accountId)
        {
            // A null or zero division ID leaves the division unchanged. Setting a division fires
            // the division handler, which picks that division's journal.
            if (divisionId.HasValue && divisionId != 0)
            {
                divisionLookUpEdit.EditValue = divisionBindingSource.Cast<FormattedAccountingDivision>().SingleOrDefault(dv => dv.DivisionID == divisionId);
            }
            // An explicit journal ID then overrides the journal chosen by the division handler.
            // Setting it fires the journal handler, which resets the cash account to the default.
            if (journalId.HasValue)
            {
                journalComboBox.EditValue = journalBindingSource.Cast<FormattedJournal>().FirstOrDefault(jn => jn.JournalID == journalId);
                // The account is set last so that it overrides the default account picked by the
                // journal handler. If the ID is not in the journal, the account is cleared to
                // null.
                if (accountId.HasValue && journalComboBox.EditValue != null)
                {
                    var journal = journalComboBox.EditValue as FormattedJournal;
                    bankAccountLookUpEdit.EditValue = journal.GetAccounts().Where(ac => ac.AccountID == accountId).Select(ac => new FormattedAccount(ac)).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Gets the selected journal (same as EditValue of the journal the find edit).
        /// </summary>
        public FormattedJournal SelectedJournal
        {
            // Returns null when no journal is selected.
            get { return journalComboBox.EditValue as FormattedJournal; }
        }

        /// <summary>
        /// Method called to apply/get settings on the view
        /// </summary>
        protected override void OnApplySettings()
        {
            // A missing saved config is replaced by a new one, so config is never null after this
            // runs.
            config = GetViewConfig<OfficeReceiptViewConfig>();
            if (config == null) config = new OfficeReceiptViewConfig();
        }

        /// <summary>
        /// Method called to save settings
        /// </summary>
        protected override void OnSaveSettings()
        {
            // The grid layout is saved as bytes so the Presenter setter can restore it the next
            // time the view opens.
            var ms = new System.IO.MemoryStream();
            allocationGridView.SaveLayoutToStream(ms);
            config.OfficeReceiptViewLayout = ms.ToArray();

            SaveViewConfig(config);
        }

        // Selected journal changed
        // Changes the selections on the account selector
        private void journalComboBox_EditValueChanged(object sender, EventArgs e)
        {
            // Clearing the journal leaves the cash accounts and the account selector as they were.
            var selected = journalComboBox.EditValue as FormattedJournal;

            if (selected == null) return;

            // Update the accounts.
            cashAccountBindingSource.DataSource = selected.GetAccounts(AccountType.Cash)
                .Select(a => new FormattedAccount(a)).OrderByDescending(ac => ac.IsDefault).ToList();

            // Default accounts are sorted first, so the default cash account is selected; with
            // none flagged, the first cash account is used.
            bankAccountLookUpEdit.EditValue = cashAccountBindingSource.Cast<FormattedAccount>().OrderByDescending(ac => ac.IsDefault).FirstOrDefault();

            // Update the selector to the current journal
            if(accountSelector!=null)
            {
                accountSelector.SourceJournalId= accountSelector.ContextJournalID = selected.JournalID;
            }
        }

        private void saveBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The result is ignored; a failed validation simply leaves the view open.
            SaveReceipt();
        }

        private void saveNewBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The next receipt opens only after a successful save. It reuses this receipt's
            // journal, cash account and division; the division ID is null when no division is
            // selected.
            if (SaveReceipt())
            {
                _presenter.ActionCatalog.Execute("O:Accounting.RecordOfficeReceipt",
                    WorkItem.Parent, this, new RecordReceiptActionTarget()
                                             {
                                                 Journal = journalComboBox.EditValue as FormattedJournal,
                                                 CashAccount = bankAccountLookUpEdit.EditValue as FormattedAccount,
                                                 DivisionID = (divisionLookUpEdit.EditValue as FormattedAccountingDivision)?.DivisionID,
                                             });
            }
        }

        private void acceptBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Pending grid edits are committed so validation sees the latest cell values.
            allocationBindingSource.EndEdit();

            if (ValidateChildren())
            {
                // Raises the accepted event with the event built from the current division,
                // journal, account and tax-inclusive flag. Nothing is committed here, and the view
                // then closes.
                OnTransactionAccepted(
                    _presenter.GetAccountingEvent(
                    (divisionLookUpEdit.EditValue as FormattedAccountingDivision).DivisionID,
                    (journalComboBox.EditValue as FormattedJournal).JournalID,
                    (bankAccountLookUpEdit.EditValue as FormattedAccount).Inner,
                    taxInclusiveCheckEdit.Checked));
                
                _presenter.OnCloseView();
            }
        }

        private bool SaveReceipt()
        {
            // Subclasses can act before validation through this hook.
            OnSavingReceipt();
            if (ValidateChildren())
            {
                // Commit the Attachment data
                var attachmentId = this.attachmentDetailsView.CommitAttachmentData();
                
                var transaction = _presenter.Commit(
                    divisionLookUpEdit.EditValue as FormattedAccountingDivision,
                    journalComboBox.EditValue as FormattedJournal,
                    bankAccountLookUpEdit.EditValue as FormattedAccount, attachmentId);

                // The event is built after the commit from the same selections. It is raised
                // before the print prompt, so listeners see the receipt even if the user declines
                // to print.
                var accountingEvent = _presenter.GetAccountingEvent(
                    (divisionLookUpEdit.EditValue as FormattedAccountingDivision).DivisionID,
                    (journalComboBox.EditValue as FormattedJournal).JournalID,
                    (bankAccountLookUpEdit.EditValue as FormattedAccount).Inner,
                    taxInclusiveCheckEdit.Checked);

                OnTransactionAccepted(accountingEvent);
                PrintReceipt(transaction);
                return true;
            }
            // Validation failed, so nothing was committed and the view stays open for corrections.
            return false;
        }

        /// <summary>
        /// Do validations before saving receipt.
        /// </summary>
        protected virtual void OnSavingReceipt()
        {
            
        }

        /// <summary>
        /// Called to print a receipt.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        protected virtual void PrintReceipt(FormattedTransaction transaction)
        {
            // The receipt is printed only when the user answers Yes.
            if (DialogResult.Yes ==
                _presenter.MessageBoxService.Show("Would you like to print a receipt?",
                "Record Office Receipt",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Asterisk))
            {
                _presenter.PrintReceipt(transaction);
            }
        }

        private bool ValidateJournal()
        {
            // Collects problems from each allocation into a few lists. They are reported together
            // in one confirmation dialog, and the user can still choose to proceed.
            var error = false;

            // Check if this user can post cross journal
            var crossJournalPosting = new PostingPermission("P:Accounting.OfficePosting") { CrossJournalPosting = true }.IsGranted();

            var journal = journalComboBox.EditValue as FormattedJournal;
            // Without a journal the check fails at once, before any allocation is examined.
            if (journal == null) return false;

            var divisionMismatch = new List<string>();
            var taxCodeMismatch = new List<string>();
            var targetSummary = new List<string>();

            var allocations = allocationBindingSource.DataSource as IList<FormattedAllocationTarget>;

            var matterIds = new List<long>();
            // First pass: gathers the distinct matter IDs behind matter and invoice targets so
            // their unbilled fee totals can be fetched in one service call.
            foreach (var allocation in allocations)
            {
                var matterId = 0L;
                if (allocation.Target is FormattedMatter)
                {
                    matterId = ((FormattedMatter)allocation.Target).MatterID;
                }
                else if (allocation.Target is FormattedInvoice)
                {
                    matterId = ((FormattedInvoice)allocation.Target).MatterID;
                }

                if (matterId != 0 && !matterIds.Contains(matterId))
                {
                    matterIds.Add(matterId);
                }
            }

            // A single page from 0 to int.MaxValue returns all matching summaries in one request.
            var summaries = _presenter.AccountingService.FindMatterAccountSummaries(
                new LANBEREX.BusinessCore.Interface.DataTypes.MatterSearchCriteria() {MatterIDs = matterIds.ToArray()},
               new SummaryAmountType[] { SummaryAmountType.UnbilledFees }, new LANBEREX.Infrastructure.Interface.PageInfo(0, int.MaxValue), false);

            // Maps each matter ID to its unbilled fees total, which the credit balance check reads
            // below.
            var matterSummaries = summaries.ToDictionary(ms => ms.MatterID, ms => ms.SummaryAmounts[SummaryAmountType.UnbilledFees].Total);

            // Clears any earlier journal error before the allocations are checked again.
            ErrorProvider.SetError(journalComboBox, null, DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
            foreach (var allocation in allocations)
            {
                // Errors on each row are reset so only the current findings show on the grid.
                allocation.ClearErrors();

                if (allocation.Target == null)
                {
                    allocation.SetPropertyError("Target", UIResources.InvalidAllocationTarget);
                    continue;
                }

                if (allocation.Target is FormattedMatter)
                {
                    var division = _presenter.AccountingClientServices.GetDivisionByID(((FormattedMatter)allocation.Target).DivisionID);

                    // The matter's division must post to the selected journal through its office
                    // journal.
                    if (division.OfficeJournalID != journal.JournalID)
                    {
                        ErrorProvider.SetError(journalComboBox, "Matter does not belong to the selected accounting division.",
                           crossJournalPosting ? DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning : DevExpress.XtraEditors.DXErrorProvider.ErrorType.Default);
                        // With cross-journal posting granted, the mismatch is shown as a warning
                        // and the check still passes; without it, validation fails.
                        error = !crossJournalPosting;
                    }

                    var id = ((FormattedMatter)allocation.Target).MatterID;
                    var matterName = ((FormattedMatter)allocation.Target).DisplayName;
                    // The unbilled fee total is negated before comparison. For example, fees of
                    // 100 give -100; applying 150 gives -100 + 150 = 50, which is above 0, so the
                    // matter is listed as going into credit, but only when
                    // PreventOfficeCreditBalances is set.
                    var feeWip = -matterSummaries[id];
                    if (_presenter.AccountingConfig.PreventOfficeCreditBalances && (Math.Round(feeWip, 2) + Math.Round(allocation.AmountApplied, 2)) > 0)
                        targetSummary.Add(matterName);

                }
                else if (allocation.Target is FormattedInvoice)
                {
                    var invoice = (FormattedInvoice)allocation.Target;

                    Debug.Assert(invoice.Matter.DivisionID != 0);

                    if (_presenter.AccountingClientServices.GetDivisionByID(invoice.Matter.DivisionID).OfficeJournalID !=
                        journal.JournalID)
                    {
                        ErrorProvider.SetError(journalComboBox, "Invoice does not belong to the selected accounting division.",
                            crossJournalPosting ? DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning : DevExpress.XtraEditors.DXErrorProvider.ErrorType.Default);
                        error = !crossJournalPosting;
                    }
                    // Invoices with unpaid disbursements are recorded by number and flagged on the
                    // row. They do not set error, so they only add to the confirmation message.
                    if (invoice.UnpaidDisbursements > 0)
                    {
                        divisionMismatch.Add(invoice.InvoiceNumber);
                        allocation.SetPropertyError("Target", "Receipting against unpaid disbursements.");
                    }

                    var id = ((FormattedInvoice)allocation.Target).MatterID;
                    var matterName = ((FormattedInvoice)allocation.Target).DisplayName;
                    var feeWip = -matterSummaries[id];
                    if (_presenter.AccountingConfig.PreventOfficeCreditBalances &&
                        (Math.Round(feeWip, 2) + Math.Round(allocation.AmountApplied, 2)) > 0)
                        targetSummary.Add(matterName);

                }
                else if (allocation.Target is FormattedAccount)
                {
                    // Ledger account allocations must have a tax code. A missing code blocks
                    // saving; an account from another journal only raises a warning.
                    if (!allocation.TaxCode.HasValue)
                    {
                        allocation.SetPropertyError("TaxCode", "Tax code must be specified.");
                        error = true;
                    }
                    if (!journal.JournalAccounts.Any(ja => ja.AccountID == ((FormattedAccount)allocation.Target).AccountID))
                    {
                        //An account not belonging to the selected journal has been chosen
                        ErrorProvider.SetError(journalComboBox, "Account does not belong to the selected journal.",
                            DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning);
                    }
                }
                else if (allocation.Target is FormattedDisbursement)
                {
                    var disbursement = (FormattedDisbursement)allocation.Target;
                    // Outstanding disbursements are collected by reference number and flagged on
                    // the row, and they are included in the confirmation message.
                    if (disbursement.DisbursementSet?.PaymentStatus == (int)DisbursementPaymentStatus.Outstanding)
                    {
                        taxCodeMismatch.Add(disbursement.ReferenceNumber);
                        allocation.SetPropertyError("Target", "Receipting against unpaid disbursements.");
                    }

                    //SAR-314
                    if (ReceiptDisbursementsAtNet)
                    {
                        // At net, an apply amount above the target total is flagged on the row.
                        // This does not set error.
                        if (allocation.EditAmount > allocation.TargetTotal)
                        {
                            allocation.SetPropertyError("EditAmount", "Apply amount cannot be greater than the net value of the allocation and the tax component must be 0.");
                        }
                    }

                    //SAR-314
                    if (ReceiptDisbursementsAtNet)
                    {
                        // At net, any tax on the row is flagged, because the tax component must be
                        // zero.
                        if (allocation.Tax > 0)
                        {
                            allocation.SetPropertyError("EditAmount", "Tax component must be 0.");
                        }
                    }
                }
            }

            // Each group of findings adds one line, with singular or plural wording chosen by the
            // count, and is shown once in the confirmation below.
            var message = new StringBuilder();
            if (divisionMismatch.Any())
            {
                var messagePart = divisionMismatch.Count == 1
                    ? $"Invoice number {divisionMismatch.First()} has unpaid disbursement(s).{Environment.NewLine}Receiving money against this invoice may constitute a breach of regulations."
                    : $"Invoice numbers {String.Join(", ", divisionMismatch)} have unpaid disbursements.{Environment.NewLine}Receiving money against these invoices may constitute a breach of regulations.";
                message.AppendLine(messagePart);
            }

            if (taxCodeMismatch.Any())
            {
                var messagePart = taxCodeMismatch.Count == 1
                    ? $"Disbursement (Reference '{taxCodeMismatch.First()}') is unpaid.{Environment.NewLine}Receiving money against this disbursement may constitute a breach of regulations."
                    : $"Disbursements (References '{String.Join(", ", taxCodeMismatch)}') are unpaid.{Environment.NewLine}Receiving money against these disbursements may constitute a breach of regulations.";
                message.AppendLine(messagePart);
            }

            // Any entry date from tomorrow onward counts as future; today's date passes.
            if (entryDatePicker.DateTime >= DateTime.Today.AddDays(1))
            {
                string messagePart = $"You are entering this transaction on a future date.";
                message.AppendLine(messagePart);
            }

            if (targetSummary.Count > 0)
            {
                var messagePart = "Transactions for matter(s) " +
                                  String.Join(", ", targetSummary) +
                                  " will place the office balance in credit.";
                message.AppendLine(messagePart);
            }

            if (message.Length != 0)
            {
                // No is the default button, and answering No fails validation. Yes keeps the
                // result decided by the checks above.
                if (DialogResult.No == MessageBox.Show(message.ToString() + Environment.NewLine + "Would you still like to proceed?",
                 UIResources.OfficeReceipt, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2))
                {
                    error = true;
                }
            }

            return !error;
        }

        private void invoiceSelector_ShowingSelector(object sender, CancelEventArgs e)
        {
            // With no focused row there is nothing to filter, so the selector opens with its
            // current list.
            var currentRow = (FormattedAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);
            if (currentRow == null) return;

            // Invoice selector 
            if (currentRow.Inner.MatterID != null)
            {
                // Issued invoices are limited to the row's matter when it has one. Otherwise they
                // are limited to the clients of the chosen payer; without either, no criteria are
                // applied.
                this.invoiceSelector.InvoiceListView.ListByCriteria(new InvoiceSearchCriteria()
                {
                    InvoiceStatuses = new InvoiceStatusType[] { InvoiceStatusType.Issued },
                    MatterID = currentRow.Inner.MatterID
                });
            }
            else if (this.selectedClients != null)
            {
                this.invoiceSelector.InvoiceListView.ListByCriteria(new InvoiceSearchCriteria()
                {
                    InvoiceStatuses = new InvoiceStatusType[] { InvoiceStatusType.Issued },
                    ClientIDs = selectedClients.Select(cl => cl.ClientID).ToArray()
                });
            }
        }

        /// <summary>
        /// Puts the chosen invoice into the focused row and describes the row by the invoice
        /// number. Clearing the selection empties the description.
        /// </summary>
        private void invoiceSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            var currentRow = (FormattedAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);
            allocationGridView.SetFocusedRowCellValue(colTargetDisplayName, e.SelectedItem);
            allocationGridView.SetRowCellValue(allocationGridView.FocusedRowHandle, colDescription, 
                e.SelectedItem == null ? "" : "Receipt for Invoice " + ((FormattedInvoice)e.SelectedItem).InvoiceNumber);

            var invoice = e.SelectedItem as FormattedInvoice;

            if (invoice != null)
            {
                // The amount applied is capped at the invoice balance. For example, 200 applied
                // against a balance of 150 becomes 150.
                if (invoice.Balance < currentRow.AmountApplied)
                {
                    //If the amount being applied is greater than the invoice balance update the amount applied
                    currentRow.EditAmount = invoice.Balance;
                }
            }
        }

        private void matterSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            // A cleared selection gives null here, which skips the division, cost centre and
            // attachment updates but still clears the target and description.
            FormattedMatter matter = (FormattedMatter)e.SelectedItem;
            if (matter != null)
            {
                attachmentDetailsView.SetContext(new AttachmentViewContext(AttachmentContextType.Matter, matter.MatterID));
                allocationGridView.SetFocusedRowCellValue(colTargetDivisionID, matter.DivisionID);
                // The row takes the matter's division and a cost centre the presenter resolves
                // from the client's cost centre and the matter.
                allocationGridView.SetFocusedRowCellValue(colTargetCostCentre, _presenter.GetCostCentreFromId(matter.Client.CostCentreID, matter.MatterID));
            }

            var currentRow = (FormattedAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);
            allocationGridView.SetFocusedRowCellValue(colTargetDisplayName, e.SelectedItem);
            allocationGridView.SetFocusedRowCellValue(colDescription, 
                e.SelectedItem == null ? "" : "Receipt for Matter " + matter.MatterNumber);
        }

        /// <summary>
        /// Opening is cancelled, with an error on the journal box, when no journal is selected.
        /// Otherwise only that journal's accounts are listed.
        /// </summary>
        private void accountSelector_ShowingSelector(object sender, CancelEventArgs e)
        {
            var journal = journalComboBox.EditValue as FormattedJournal;
            if (journal != null)
            {
                ErrorProvider.SetError(journalComboBox, null);
            }
            else
            {
                ErrorProvider.SetError(journalComboBox, "Select a journal to record this transaction in.");
                e.Cancel = true;
                return;
            }
            accountSelector.AccountListView.LoadAccounts(journal.JournalID,null, null);
        }

        /// <summary>
        /// Fills the focused row with the chosen account, described by its account name.
        /// </summary>
        private void accountSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            var currentRow = (FormattedAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);

            allocationGridView.SetFocusedRowCellValue(colTargetDisplayName, e.SelectedItem);
            allocationGridView.SetFocusedRowCellValue(colDescription,
                e.SelectedItem == null ? "" : "Receipt for " + (e.SelectedItem as FormattedAccount).AccountName);
        }

        private void disbursementSelector_ShowingSelector(object sender, CancelEventArgs e)
        {
            // Only one disbursement can be picked, and only billable ones are listed.
            disbursementSelector.MatterDisbursementListView.SetMultiSelectOption(false);
            disbursementSelector.MatterDisbursementListView.Find(new DisbursementSearchCriteria() 
            {
                BillingStatusType = new BillingStatusType[] { BillingStatusType.Billable }
            });
        }

        /// <summary>
        /// Fills the focused row with the chosen disbursement and its description.
        /// </summary>
        private void disbursementSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            var selected = e.SelectedItem as FormattedDisbursement;
            allocationGridView.SetFocusedRowCellValue(colTargetDisplayName, e.SelectedItem);
            allocationGridView.SetFocusedRowCellValue(colDescription,
                selected == null ? "" : selected.Description);

            //SAR-314
            if (_presenter.AccountingConfig.ReceiptDisbursementsAtNetOnly)
                allocationGridView.SetFocusedRowCellValue(colAmountApplied, selected == null ? 0 : selected.Balance);
            else
                allocationGridView.SetFocusedRowCellValue(colAmountApplied, selected == null ? 0 : selected.EditAmount);
                
        }

        /// <summary>
        /// A chosen matter is replaced by the presenter's matter summary before it is stored, and
        /// the event is marked handled. Other values pass through unchanged.
        /// </summary>
        private void matterSelector_ConvertSelectedItem(object sender, ConvertItemEventArgs e)
        {
            if (!(e.Value is FormattedMatter))
                return;

            e.Value = _presenter.GetMatterSummary(e.Value as FormattedMatter);
            e.Handled = true;
        }

        /// <summary>
        /// When the apply amount cell gains focus, it is filled with the unallocated remainder. A
        /// non-zero value already in the cell is kept.
        /// </summary>
        private void amountAppliedTextEdit_Enter(object sender, EventArgs e)
        {
            var editValue = ((DevExpress.XtraEditors.BaseEdit)sender);

            // Prepopulate field with remaining money
            if (editValue.EditValue != null && !string.IsNullOrEmpty(editValue.EditValue.ToString()) && (decimal)editValue.EditValue != 0) return;

            var current = (FormattedAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);
            if (current == null) return;

            // The remainder is the receipt total minus the amounts already applied. For example,
            // 500 minus 300 leaves 200.
            var remainder = journalEntry.Transaction.Amount - this.AllocationTargets.Sum(at => at.AmountApplied);

            // For invoices the remainder is capped at the balance, with a negative balance counted
            // as zero: 200 against a balance of 150 gives 150. An invoice row with no target yet
            // is left unchanged.
            if (current .AllocationTargetType == AllocationTargetTypes.Invoice)
            {
                var invoice = current.Target as FormattedInvoice;

                if (invoice != null)
                    editValue.EditValue = Decimal.Round(invoice == null ? remainder : Math.Min(remainder, Math.Max(invoice.Balance ?? 0, 0)), 2);
            }
            else
                editValue.EditValue = Decimal.Round(Math.Max(remainder, 0), 2);
        }

        /// <summary>
        /// The Allocate To cell uses the selector editor that matches the row's type. Any other
        /// type keeps the column's default editor.
        /// </summary>
        private void allocationGridView_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column == colTargetDisplayName)
            {
                var targetType = allocationGridView.GetRowCellValue(e.RowHandle, colAllocationTargetType) as AllocationTargetTypes?;
                if (targetType == AllocationTargetTypes.MatterCredits)
                {
                    e.RepositoryItem = matterButtonEdit;
                }
                else if (targetType == AllocationTargetTypes.Invoice)
                {
                    e.RepositoryItem = invoiceButtonEdit;
                }
                else if (targetType == AllocationTargetTypes.Account)
                {
                    e.RepositoryItem = accountButtonEdit;
                }
                else if (targetType == AllocationTargetTypes.MatterDisbursement)
                {
                    e.RepositoryItem = disbursementButtonEdit;
                }
            }
        }

        /// <summary>
        /// Works with the editor choice above: a row with no type would get no selector editor, so
        /// editing its target is blocked until a type is set.
        /// </summary>
        private void allocationGridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            // A row's target is chosen once its target type is set.
            e.Cancel = allocationGridView.FocusedColumn == colTargetDisplayName
                && !(allocationGridView.GetRowCellValue(allocationGridView.FocusedRowHandle, colAllocationTargetType) is AllocationTargetTypes);
        }

        private void allocationGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes every selected allocation row, not only the focused one.
            if (e.KeyCode == Keys.Delete)
            {
                allocationGridView.DeleteSelectedRows();
            }
        }

        private void allocationGridView_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            // Only the tax code column is checked. Ledger account rows accept any tax code.
            if (allocationGridView.FocusedColumn == colTaxCode)
            {
                e.Valid = true;
                e.ErrorText = null;
                var currentRow = allocationGridView.GetRow(allocationGridView.FocusedRowHandle) as FormattedAllocationTarget;
                if (currentRow.AllocationTargetType == AllocationTargetTypes.MatterCredits
                    || currentRow.AllocationTargetType == AllocationTargetTypes.Invoice
                    || currentRow.AllocationTargetType == AllocationTargetTypes.MatterDisbursement)
                {
                    //Only the tax code with ID 1 is allowed for matter, invoice and disbursement allocations
                    if (((long?)e.Value).GetValueOrDefault() != 1)
                    {
                        e.Valid = false;
                        e.ErrorText = "Tax code is not relevant for receipts against matter and invoice";
                        
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Closing goes through the presenter without saving.
        /// </summary>
        private void closeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.OnCloseView();
        }

        /// <summary>
        /// Each change to an allocation reruns the journal checks and the totals, so row errors and
        /// totals stay in step with the grid.
        /// </summary>
        private void allocationBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            ValidateJournal();
            CalculateSummary();
        }

        /// <summary>
        /// A change is ignored until the journals have been loaded or when the division is cleared.
        /// </summary>
        private void divisionLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            var selected = divisionLookUpEdit.EditValue as FormattedAccountingDivision;
            if (_journals == null || selected == null) return;

            // The division's office journal is selected, or the default journal if that one is not
            // in the list. This in turn fires the journal handler, which refreshes the cash
            // accounts.
            journalComboBox.EditValue = _journals.Where(jn => jn.JournalID == selected.OfficeJournalID).FirstOrDefault() ?? 
                _journals.OrderByDescending(jn => jn.IsDefault).FirstOrDefault() ;
        }

        private void importBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The import dialog runs in a child WorkItem. The using block disposes it when the
            // import finishes, including on the early return.
            using (var workItem = WorkItem.WorkItems.AddNew<WorkItem>())
            {
                // The import view is set to office receipt mode and scoped to the selected
                // journal, which may be null.
                var view = workItem.SmartParts.AddNew<AllocationImportView>();
                view.SetOfficeReceiptMode();
                view.SetContextJournal(journalComboBox.EditValue as FormattedJournal);

                var icon = Icon.FromHandle(IconUtils.ResizeBitmap(
                   LANBEREX.SmartClient.Accounting.IconResources.ApplicationIcon_16, 16, 16).GetHicon());

                // The window is shown as modal, so the allocations are read only after the user
                // closes it.
                workItem.Workspaces["ModalWindows"].Show(view,
                       new RibbonWindowSmartPartInfo()
                       {
                           Title = "Import Allocations",
                           Modal = true,
                           MaximizeBox = false,
                           MinimizeBox = false,
                           Icon = icon
                       });

                var allocations = view.GetAllocationTargets();

                // A cancelled or empty import leaves the grid untouched.
                if (allocations == null || !allocations.Any())
                {
                    return;
                }

                var targetAllocations = allocationBindingSource.DataSource as IList<FormattedAllocationTarget>;
                
                foreach (var allocation in allocations)
                {
                    // Imported rows are appended to the existing allocations, not put in their
                    // place.
                    targetAllocations.Add(allocation);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here; the base class handles the
            // rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the panel, ribbon and allocation grid, and wires the handlers above. This
        /// includes the binding source change that triggers revalidation, the division and journal
        /// cascade, and the amount editor's Enter event. Accept starts hidden, new rows are added
        /// at the top, the balance column is read-only, and the division column starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.journalEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.bankAccountLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.cashAccountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.journalComboBox = new DevExpress.XtraEditors.LookUpEdit();
            this.journalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.receiptNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.transactionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.saveBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.officeReceiptRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.receiptRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.saveNewBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.acceptBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.closeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.importBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.allocationGridControl = new DevExpress.XtraGrid.GridControl();
            this.allocationGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colAllocationTargetType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.allocationTypeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.targetTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colTargetDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTargetCostCentre = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCostCentreLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.costCentreBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.balanceTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmountApplied = new DevExpress.XtraGrid.Columns.GridColumn();
            this.editAmountTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colTaxCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTaxCodeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.taxCodesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTargetDivisionID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.divisionGridLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.matterButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.invoiceButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.accountButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.disbursementButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).BeginInit();
            this.leftPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationPanelControl)).BeginInit();
            this.allocationPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.entityTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxInclusiveCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountingEventTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.originalDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.originalDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reasonPopupContainerEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoPopupContainerEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reasonPopupContainer)).BeginInit();
            this.reasonPopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoPopupContainer)).BeginInit();
            this.memoPopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reasonPanelControl)).BeginInit();
            this.reasonPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoPanelControl)).BeginInit();
            this.memoPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reasonListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalEntryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankAccountLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cashAccountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receiptNumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationTypeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colCostCentreLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editAmountTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colTaxCodeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionGridLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementButtonEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // leftPanelControl
            // 
            this.leftPanelControl.Appearance.BackColor = System.Drawing.Color.Gray;
            this.leftPanelControl.Appearance.BackColor2 = System.Drawing.Color.WhiteSmoke;
            this.leftPanelControl.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.leftPanelControl.Appearance.Options.UseBackColor = true;
            this.leftPanelControl.Controls.Add(this.groupControl4);
            this.leftPanelControl.Location = new System.Drawing.Point(0, 100);
            this.leftPanelControl.Padding = new System.Windows.Forms.Padding(6);
            this.leftPanelControl.Size = new System.Drawing.Size(175, 516);
            this.leftPanelControl.Controls.SetChildIndex(this.groupControl4, 0);
            // 
            // ribbonControl
            // 
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.saveBarButtonItem,
            this.saveNewBarButtonItem,
            this.closeBarButtonItem,
            this.importBarButtonItem,
            this.acceptBarButtonItem});
            this.ribbonControl.Margin = new System.Windows.Forms.Padding(4);
            this.ribbonControl.MaxItemId = 7;
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.officeReceiptRibbonPage});
            this.ribbonControl.SearchEditItem.AccessibleName = "Search Item";
            this.ribbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.ribbonControl.SearchEditItem.EditWidth = 150;
            this.ribbonControl.SearchEditItem.Id = -5000;
            this.ribbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.ribbonControl.Size = new System.Drawing.Size(874, 100);
            // 
            // allocationBindingSource
            // 
            this.allocationBindingSource.CurrentItemChanged += new System.EventHandler(this.allocationBindingSource_CurrentItemChanged);
            // 
            // allocationPanelControl
            // 
            this.allocationPanelControl.Controls.Add(this.allocationGridControl);
            this.allocationPanelControl.Margin = new System.Windows.Forms.Padding(4);
            this.allocationPanelControl.Padding = new System.Windows.Forms.Padding(6, 0, 6, 6);
            this.allocationPanelControl.Size = new System.Drawing.Size(699, 177);
            // 
            // entityTextBox
            // 
            this.entityTextBox.Margin = new System.Windows.Forms.Padding(5);
            this.entityTextBox.Size = new System.Drawing.Size(233, 20);
            // 
            // amountTextBox
            // 
            this.amountTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.amountTextBox.Properties.DisplayFormat.FormatString = "c2";
            this.amountTextBox.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.amountTextBox.Properties.EditFormat.FormatString = "d2";
            this.amountTextBox.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.amountTextBox.Properties.Mask.EditMask = "n2";
            this.amountTextBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            // 
            // addressMemoEdit
            // 
            this.addressMemoEdit.Margin = new System.Windows.Forms.Padding(5);
            this.addressMemoEdit.Size = new System.Drawing.Size(233, 54);
            // 
            // taxInclusiveCheckEdit
            // 
            this.taxInclusiveCheckEdit.Location = new System.Drawing.Point(576, 272);
            this.taxInclusiveCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.taxInclusiveCheckEdit.Size = new System.Drawing.Size(90, 20);
            // 
            // entryDatePicker
            // 
            this.entryDatePicker.EditValue = new System.DateTime(2008, 1, 16, 23, 31, 5, 219);
            this.entryDatePicker.Margin = new System.Windows.Forms.Padding(4);
            this.entryDatePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // originalDateEdit
            // 
            this.originalDateEdit.EditValue = new System.DateTime(2008, 1, 16, 23, 31, 5, 219);
            // 
            // reasonPopupContainerEdit
            // 
            this.reasonPopupContainerEdit.Margin = new System.Windows.Forms.Padding(5);
            this.reasonPopupContainerEdit.Size = new System.Drawing.Size(233, 20);
            // 
            // memoPopupContainerEdit
            // 
            this.memoPopupContainerEdit.Margin = new System.Windows.Forms.Padding(5);
            this.memoPopupContainerEdit.Size = new System.Drawing.Size(233, 20);
            // 
            // reasonLabel
            // 
            this.reasonLabel.Appearance.Options.UseTextOptions = true;
            this.reasonLabel.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.reasonLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // memoLabel
            // 
            this.memoLabel.Appearance.Options.UseTextOptions = true;
            this.memoLabel.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.memoLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // journalEntryBindingSource
            // 
            this.journalEntryBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournalEntry);
            // 
            // groupControl4
            // 
            this.groupControl4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl4.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl4.AppearanceCaption.Options.UseFont = true;
            this.groupControl4.ContentImage = LANBEREX.SmartClient.Accounting.IconResources.OfficeReceipt_32;
            this.groupControl4.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.groupControl4.Controls.Add(this.labelControl6);
            this.groupControl4.Controls.Add(this.divisionLookUpEdit);
            this.groupControl4.Controls.Add(this.labelControl3);
            this.groupControl4.Controls.Add(this.labelControl1);
            this.groupControl4.Controls.Add(this.bankAccountLookUpEdit);
            this.groupControl4.Controls.Add(this.journalComboBox);
            this.groupControl4.Controls.Add(this.receiptNumberTextEdit);
            this.groupControl4.Controls.Add(this.labelControl2);
            this.groupControl4.Location = new System.Drawing.Point(9, 9);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(158, 260);
            this.groupControl4.TabIndex = 0;
            this.groupControl4.Text = "Record Office Receipt";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(9, 65);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(40, 13);
            this.labelControl6.TabIndex = 0;
            this.labelControl6.Text = "Division:";
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(9, 84);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(141, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            this.divisionLookUpEdit.EditValueChanged += new System.EventHandler(this.divisionLookUpEdit_EditValueChanged);
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccountingDivision);
            // 
            // labelControl3
            // 
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.Location = new System.Drawing.Point(9, 155);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(43, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "Account:";
            // 
            // labelControl1
            // 
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new System.Drawing.Point(9, 110);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(39, 13);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "Journal:";
            // 
            // bankAccountLookUpEdit
            // 
            this.bankAccountLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bankAccountLookUpEdit.Location = new System.Drawing.Point(9, 174);
            this.bankAccountLookUpEdit.Name = "bankAccountLookUpEdit";
            this.bankAccountLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.bankAccountLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountName", "Account Name", 72, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.bankAccountLookUpEdit.Properties.DataSource = this.cashAccountBindingSource;
            this.bankAccountLookUpEdit.Properties.DisplayMember = "AccountName";
            this.bankAccountLookUpEdit.Properties.NullText = "";
            this.bankAccountLookUpEdit.Properties.ShowFooter = false;
            this.bankAccountLookUpEdit.Properties.ShowHeader = false;
            this.bankAccountLookUpEdit.Size = new System.Drawing.Size(141, 20);
            this.bankAccountLookUpEdit.TabIndex = 5;
            // 
            // cashAccountBindingSource
            // 
            this.cashAccountBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccount);
            // 
            // journalComboBox
            // 
            this.journalComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.journalComboBox.Location = new System.Drawing.Point(9, 129);
            this.journalComboBox.Name = "journalComboBox";
            this.journalComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.journalComboBox.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "JournalName", 150, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalTypeName", "JournalTypeName", 50, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.journalComboBox.Properties.DataSource = this.journalBindingSource;
            this.journalComboBox.Properties.DisplayMember = "JournalName";
            this.journalComboBox.Properties.NullText = "";
            this.journalComboBox.Properties.ShowFooter = false;
            this.journalComboBox.Properties.ShowHeader = false;
            this.journalComboBox.Size = new System.Drawing.Size(141, 20);
            this.journalComboBox.TabIndex = 3;
            this.journalComboBox.EditValueChanged += new System.EventHandler(this.journalComboBox_EditValueChanged);
            // 
            // journalBindingSource
            // 
            this.journalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // receiptNumberTextEdit
            // 
            this.receiptNumberTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transactionBindingSource, "ReferenceNumber", true));
            this.receiptNumberTextEdit.Location = new System.Drawing.Point(9, 219);
            this.receiptNumberTextEdit.Name = "receiptNumberTextEdit";
            this.receiptNumberTextEdit.Properties.AllowFocused = false;
            this.receiptNumberTextEdit.Properties.NullValuePrompt = "<Auto Generate>";
            this.receiptNumberTextEdit.Size = new System.Drawing.Size(141, 20);
            this.receiptNumberTextEdit.TabIndex = 7;
            // 
            // transactionBindingSource
            // 
            this.transactionBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedTransaction);
            // 
            // labelControl2
            // 
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.Location = new System.Drawing.Point(9, 200);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(57, 13);
            this.labelControl2.TabIndex = 6;
            this.labelControl2.Text = "Reference:";
            // 
            // saveBarButtonItem
            // 
            this.saveBarButtonItem.Caption = "Save";
            this.saveBarButtonItem.Id = 2;
            this.saveBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.Properties.Resources.disk_blue;
            this.saveBarButtonItem.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.Properties.Resources.disk_blue1;
            this.saveBarButtonItem.Name = "saveBarButtonItem";
            this.saveBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveBarButtonItem_ItemClick);
            // 
            // officeReceiptRibbonPage
            // 
            this.officeReceiptRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.receiptRibbonPageGroup});
            this.officeReceiptRibbonPage.Name = "officeReceiptRibbonPage";
            this.officeReceiptRibbonPage.Text = "Office Receipt";
            // 
            // receiptRibbonPageGroup
            // 
            this.receiptRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.receiptRibbonPageGroup.ItemLinks.Add(this.saveBarButtonItem);
            this.receiptRibbonPageGroup.ItemLinks.Add(this.saveNewBarButtonItem);
            this.receiptRibbonPageGroup.ItemLinks.Add(this.acceptBarButtonItem);
            this.receiptRibbonPageGroup.ItemLinks.Add(this.closeBarButtonItem);
            this.receiptRibbonPageGroup.ItemLinks.Add(this.importBarButtonItem);
            this.receiptRibbonPageGroup.Name = "receiptRibbonPageGroup";
            this.receiptRibbonPageGroup.Text = "Receipt";
            // 
            // saveNewBarButtonItem
            // 
            this.saveNewBarButtonItem.Caption = "Save && New";
            this.saveNewBarButtonItem.Id = 3;
            this.saveNewBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.SaveNew_32;
            this.saveNewBarButtonItem.Name = "saveNewBarButtonItem";
            this.saveNewBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.saveNewBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveNewBarButtonItem_ItemClick);
            // 
            // acceptBarButtonItem
            // 
            this.acceptBarButtonItem.Caption = "Accept";
            this.acceptBarButtonItem.Id = 6;
            this.acceptBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.SaveAccept_32;
            this.acceptBarButtonItem.Name = "acceptBarButtonItem";
            this.acceptBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.acceptBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.acceptBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.acceptBarButtonItem_ItemClick);
            // 
            // closeBarButtonItem
            // 
            this.closeBarButtonItem.Caption = "Close";
            this.closeBarButtonItem.Id = 4;
            this.closeBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Close_32;
            this.closeBarButtonItem.Name = "closeBarButtonItem";
            this.closeBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.closeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.closeBarButtonItem_ItemClick);
            // 
            // importBarButtonItem
            // 
            this.importBarButtonItem.Caption = "Import Allocations";
            this.importBarButtonItem.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.importBarButtonItem.Id = 5;
            this.importBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.TransactionList_16;
            this.importBarButtonItem.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.TransactionList_32;
            this.importBarButtonItem.Name = "importBarButtonItem";
            this.importBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.importBarButtonItem_ItemClick);
            // 
            // allocationGridControl
            // 
            this.allocationGridControl.DataSource = this.allocationBindingSource;
            this.allocationGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.allocationGridControl.Location = new System.Drawing.Point(6, 0);
            this.allocationGridControl.MainView = this.allocationGridView;
            this.allocationGridControl.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.allocationGridControl.Name = "allocationGridControl";
            this.allocationGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.matterButtonEdit,
            this.invoiceButtonEdit,
            this.editAmountTextEdit,
            this.allocationTypeLookUpEdit,
            this.accountButtonEdit,
            this.colTaxCodeLookUpEdit,
            this.balanceTextEdit,
            this.colCostCentreLookUpEdit,
            this.divisionGridLookUpEdit,
            this.disbursementButtonEdit});
            this.allocationGridControl.Size = new System.Drawing.Size(687, 171);
            this.allocationGridControl.TabIndex = 0;
            this.allocationGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.allocationGridView});
            // 
            // allocationGridView
            // 
            this.allocationGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.allocationGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.allocationGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAllocationTargetType,
            this.colTargetDisplayName,
            this.colTargetCostCentre,
            this.colBalance,
            this.colDescription,
            this.colAmountApplied,
            this.colTaxCode,
            this.colTax,
            this.colTargetDivisionID});
            this.allocationGridView.CustomizationFormBounds = new System.Drawing.Rectangle(434, 420, 208, 189);
            this.allocationGridView.GridControl = this.allocationGridControl;
            this.allocationGridView.Name = "allocationGridView";
            this.allocationGridView.NewItemRowText = "Click here to make a new allocation";
            this.allocationGridView.OptionsNavigation.AutoFocusNewRow = true;
            this.allocationGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.allocationGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            this.allocationGridView.OptionsView.ShowGroupPanel = false;
            this.allocationGridView.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.allocationGridView_CustomRowCellEditForEditing);
            this.allocationGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.allocationGridView_ShowingEditor);
            this.allocationGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.allocationGridView_KeyDown);
            this.allocationGridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.allocationGridView_ValidatingEditor);
            // 
            // colAllocationTargetType
            // 
            this.colAllocationTargetType.Caption = "Type";
            this.colAllocationTargetType.ColumnEdit = this.allocationTypeLookUpEdit;
            this.colAllocationTargetType.FieldName = "AllocationTargetType";
            this.colAllocationTargetType.Name = "colAllocationTargetType";
            this.colAllocationTargetType.OptionsColumn.FixedWidth = true;
            this.colAllocationTargetType.Visible = true;
            this.colAllocationTargetType.VisibleIndex = 0;
            this.colAllocationTargetType.Width = 84;
            // 
            // allocationTypeLookUpEdit
            // 
            this.allocationTypeLookUpEdit.AutoHeight = false;
            this.allocationTypeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.allocationTypeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.allocationTypeLookUpEdit.DataSource = this.targetTypeBindingSource;
            this.allocationTypeLookUpEdit.DisplayMember = "DisplayName";
            this.allocationTypeLookUpEdit.Name = "allocationTypeLookUpEdit";
            this.allocationTypeLookUpEdit.NullText = "[Select Type]";
            this.allocationTypeLookUpEdit.ShowFooter = false;
            this.allocationTypeLookUpEdit.ShowHeader = false;
            this.allocationTypeLookUpEdit.ValueMember = "InternalValue";
            // 
            // targetTypeBindingSource
            // 
            this.targetTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypeInfo);
            // 
            // colTargetDisplayName
            // 
            this.colTargetDisplayName.Caption = "Allocate To";
            this.colTargetDisplayName.FieldName = "Target";
            this.colTargetDisplayName.Name = "colTargetDisplayName";
            this.colTargetDisplayName.OptionsColumn.FixedWidth = true;
            this.colTargetDisplayName.Visible = true;
            this.colTargetDisplayName.VisibleIndex = 1;
            this.colTargetDisplayName.Width = 89;
            // 
            // colTargetCostCentre
            // 
            this.colTargetCostCentre.ColumnEdit = this.colCostCentreLookUpEdit;
            this.colTargetCostCentre.FieldName = "CostCentre";
            this.colTargetCostCentre.Name = "colTargetCostCentre";
            this.colTargetCostCentre.Visible = true;
            this.colTargetCostCentre.VisibleIndex = 2;
            // 
            // colCostCentreLookUpEdit
            // 
            this.colCostCentreLookUpEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.colCostCentreLookUpEdit.AutoHeight = false;
            this.colCostCentreLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.colCostCentreLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 37, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description", 63, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.colCostCentreLookUpEdit.DataSource = this.costCentreBindingSource;
            this.colCostCentreLookUpEdit.Name = "colCostCentreLookUpEdit";
            this.colCostCentreLookUpEdit.NullText = "N\\A";
            // 
            // costCentreBindingSource
            // 
            this.costCentreBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.CostCentre);
            // 
            // colBalance
            // 
            this.colBalance.AppearanceHeader.Options.UseTextOptions = true;
            this.colBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBalance.Caption = "Balance";
            this.colBalance.ColumnEdit = this.balanceTextEdit;
            this.colBalance.DisplayFormat.FormatString = "c2";
            this.colBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalance.FieldName = "TargetBalance";
            this.colBalance.Name = "colBalance";
            this.colBalance.OptionsColumn.AllowEdit = false;
            this.colBalance.OptionsColumn.AllowFocus = false;
            this.colBalance.Visible = true;
            this.colBalance.VisibleIndex = 4;
            this.colBalance.Width = 74;
            // 
            // balanceTextEdit
            // 
            this.balanceTextEdit.AutoHeight = false;
            this.balanceTextEdit.DisplayFormat.FormatString = "c2";
            this.balanceTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.balanceTextEdit.EditFormat.FormatString = "n2";
            this.balanceTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.balanceTextEdit.Name = "balanceTextEdit";
            this.balanceTextEdit.NullText = "-";
            this.balanceTextEdit.ReadOnly = true;
            // 
            // colDescription
            // 
            this.colDescription.Caption = "Description";
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 3;
            this.colDescription.Width = 116;
            // 
            // colAmountApplied
            // 
            this.colAmountApplied.AppearanceCell.Options.UseTextOptions = true;
            this.colAmountApplied.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmountApplied.AppearanceHeader.Options.UseTextOptions = true;
            this.colAmountApplied.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmountApplied.Caption = "Apply Amount";
            this.colAmountApplied.ColumnEdit = this.editAmountTextEdit;
            this.colAmountApplied.DisplayFormat.FormatString = "c2";
            this.colAmountApplied.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmountApplied.FieldName = "EditAmount";
            this.colAmountApplied.Name = "colAmountApplied";
            this.colAmountApplied.OptionsColumn.FixedWidth = true;
            this.colAmountApplied.Visible = true;
            this.colAmountApplied.VisibleIndex = 5;
            this.colAmountApplied.Width = 85;
            // 
            // editAmountTextEdit
            // 
            this.editAmountTextEdit.AutoHeight = false;
            this.editAmountTextEdit.DisplayFormat.FormatString = "c2";
            this.editAmountTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.editAmountTextEdit.EditFormat.FormatString = "n2";
            this.editAmountTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.editAmountTextEdit.Mask.EditMask = "n2";
            this.editAmountTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.editAmountTextEdit.Name = "editAmountTextEdit";
            this.editAmountTextEdit.Enter += new System.EventHandler(this.amountAppliedTextEdit_Enter);
            // 
            // colTaxCode
            // 
            this.colTaxCode.Caption = "Tax Code";
            this.colTaxCode.ColumnEdit = this.colTaxCodeLookUpEdit;
            this.colTaxCode.FieldName = "TaxCode";
            this.colTaxCode.Name = "colTaxCode";
            this.colTaxCode.Visible = true;
            this.colTaxCode.VisibleIndex = 6;
            this.colTaxCode.Width = 47;
            // 
            // colTaxCodeLookUpEdit
            // 
            this.colTaxCodeLookUpEdit.AutoHeight = false;
            this.colTaxCodeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.colTaxCodeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("CodeName", "CodeName", 58, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("TaxRate", "TaxRate", 47, DevExpress.Utils.FormatType.Numeric, "p", true, DevExpress.Utils.HorzAlignment.Far, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.colTaxCodeLookUpEdit.DataSource = this.taxCodesBindingSource;
            this.colTaxCodeLookUpEdit.DisplayMember = "CodeName";
            this.colTaxCodeLookUpEdit.Name = "colTaxCodeLookUpEdit";
            this.colTaxCodeLookUpEdit.NullText = "";
            this.colTaxCodeLookUpEdit.ShowFooter = false;
            this.colTaxCodeLookUpEdit.ShowHeader = false;
            this.colTaxCodeLookUpEdit.ValueMember = "TaxCodeDefinitionID";
            // 
            // taxCodesBindingSource
            // 
            this.taxCodesBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.TaxCodeDefinition);
            // 
            // colTax
            // 
            this.colTax.Caption = "Tax";
            this.colTax.DisplayFormat.FormatString = "c2";
            this.colTax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTax.FieldName = "Tax";
            this.colTax.Name = "colTax";
            this.colTax.Visible = true;
            this.colTax.VisibleIndex = 7;
            this.colTax.Width = 70;
            // 
            // colTargetDivisionID
            // 
            this.colTargetDivisionID.Caption = "Division";
            this.colTargetDivisionID.ColumnEdit = this.divisionGridLookUpEdit;
            this.colTargetDivisionID.FieldName = "DivisionID";
            this.colTargetDivisionID.Name = "colTargetDivisionID";
            // 
            // divisionGridLookUpEdit
            // 
            this.divisionGridLookUpEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.divisionGridLookUpEdit.AutoHeight = false;
            this.divisionGridLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionGridLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionGridLookUpEdit.DataSource = this.divisionBindingSource;
            this.divisionGridLookUpEdit.DisplayMember = "DivisionName";
            this.divisionGridLookUpEdit.Name = "divisionGridLookUpEdit";
            this.divisionGridLookUpEdit.NullText = "N\\A";
            this.divisionGridLookUpEdit.ValueMember = "DivisionID";
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.AutoHeight = false;
            this.matterButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterButtonEdit.Name = "matterButtonEdit";
            this.matterButtonEdit.NullText = "[Select Matter]";
            // 
            // invoiceButtonEdit
            // 
            this.invoiceButtonEdit.AutoHeight = false;
            this.invoiceButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.invoiceButtonEdit.Name = "invoiceButtonEdit";
            this.invoiceButtonEdit.NullText = "[Select Invoice]";
            // 
            // accountButtonEdit
            // 
            this.accountButtonEdit.AutoHeight = false;
            this.accountButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.accountButtonEdit.Name = "accountButtonEdit";
            this.accountButtonEdit.NullText = "[Select Account]";
            // 
            // disbursementButtonEdit
            // 
            this.disbursementButtonEdit.AutoHeight = false;
            this.disbursementButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.disbursementButtonEdit.Name = "disbursementButtonEdit";
            this.disbursementButtonEdit.NullText = "[Select Disbursement]";
            // 
            // OfficeReceiptView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MinimumSize = new System.Drawing.Size(699, 493);
            this.Name = "OfficeReceiptView";
            ((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).EndInit();
            this.leftPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationPanelControl)).EndInit();
            this.allocationPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.entityTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxInclusiveCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountingEventTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.originalDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.originalDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reasonPopupContainerEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoPopupContainerEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reasonPopupContainer)).EndInit();
            this.reasonPopupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoPopupContainer)).EndInit();
            this.memoPopupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.reasonPanelControl)).EndInit();
            this.reasonPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoPanelControl)).EndInit();
            this.memoPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.reasonListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalEntryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            this.groupControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankAccountLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cashAccountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receiptNumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationTypeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colCostCentreLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editAmountTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colTaxCodeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionGridLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementButtonEdit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
