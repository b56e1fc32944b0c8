/*
 * Drives the trust receipt screen on top of the shared receipt view, passing loading, committing,
 * printing and navigation to TrustReceiptViewPresenter. The presenter's setter wires the view and
 * the matter and invoice selectors. Once UpdateLookUps fills the divisions and journals, the
 * division, journal and cash account lookups cascade through their EditValueChanged handlers. A
 * receipt starts from one of the CreateReceipt overloads, ViewReceipt or ModifyEvent. Each
 * allocation row is checked against the selected journal. Saving validates, commits the
 * attachments and then the transaction, and offers to print; in modify mode Accept instead hands
 * the built accounting event back without committing.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.Infrastructure.Domain;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

#endregion

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Provides a view for recording a trust receipt.
    /// </summary>
    [SmartPart]
    public partial class TrustReceiptView : RecordReceiptView, ITrustReceiptView
    {
        /// <summary>
        /// Entry returned by the last CreateReceipt or ViewReceipt call;
        /// amountAppliedTextEdit_Enter reads its transaction amount.
        /// </summary>
        private FormattedJournalEntry journalEntry;
        private MatterSelector matterSelector;
        private InvoiceSelector invoiceSelector;
        /// <summary>
        /// Journals from UpdateLookUps, kept so the division handler can pick a journal; while null
        /// that handler does nothing.
        /// </summary>
        private IList<FormattedJournal> _journals;
        private TrustReceiptViewPresenter _presenter;

        /// <summary>
        /// Initializes a new instance of the <see cref="TrustReceiptView"/> class.
        /// </summary>
        public TrustReceiptView() : base()
        {
            // The resource strings below replace designer captions, so they must run after
            // InitializeComponent. Because the second assignment overwrites the group text, the
            // page takes TrustReceiptTitle while the group and the group box take
            // RecordTrustReceipt.
            InitializeComponent();

            trustReceiptRibbonPage.Text = trustReceiptRibbonPageGroup.Text = UIResources.TrustReceiptTitle;
            trustReceiptRibbonPageGroup.Text = UIResources.RecordTrustReceipt;
            groupControl4.Text = UIResources.RecordTrustReceipt;
        }

        #region Context

        /// <summary>
        /// Gets or sets the presenter the view will use.
        /// </summary>
        /// <value>The presenter the view will use.</value>
        [CreateNew]
        public TrustReceiptViewPresenter Presenter
        {
            // Injected once by ObjectBuilder because of CreateNew; this setter is where the
            // selectors get created, so the view is unusable until it has run.
            set
            {
                // The presenter gets its view back before anything else so that later presenter
                // calls can reach it.
                _presenter = value;
                _presenter.View = this;

                // handles selecting a matter
                matterSelector = new MatterSelector(matterButtonEdit);
                // Each selector is added to the presenter's WorkItem, which requires the presenter
                // to be set first.
                _presenter.WorkItem.Items.Add(matterSelector);
                matterSelector.ItemSelectionCommitted += new EventHandler<SelectEventArgs>(matterSelector_ItemSelectionCommitted);

                // Only the invoice selector hooks ShowingSelector, so its list can be narrowed to
                // the focused row's matter before it opens.
                invoiceSelector = new InvoiceSelector(invoiceButtonEdit);
                _presenter.WorkItem.Items.Add(invoiceSelector);
                invoiceSelector.ShowingSelector += new CancelEventHandler(invoiceSelector_ShowingSelector);
            }
        }
        
        #endregion
        
        #region Event Handlers
        
        /// <summary>
        /// Invokes when this instance is loaded.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // The ribbon page goes into the shell's contextual menu, and the presenter is told the
            // view is ready, before the base load runs.
            WorkItem.UIExtensionSites["ContextualMainMenu"].Add(trustReceiptRibbonPage);
            _presenter.OnViewReady();

            base.OnLoad(e);
        }

        /// <summary>
        /// Gets the collection of receipt reasons to display in the auto-complete list.
        /// </summary>
        /// <returns>List of <see cref="UIAutoText"/> instances.</returns>
        protected override IList<UIAutoText> OnGetReceiptReason()
        {
            // The category value picks which stored texts fill the reason auto-complete list.
            return _presenter.GetAutoTexts((short)AutoTextCategory.TrustReceiptReason);
        }

        /// <summary>
        /// Gets the collection of receipt memos to display in the auto-complete list.
        /// </summary>
        /// <returns>List of <see cref="UIAutoText"/> instances.</returns>
        protected override IList<UIAutoText> OnGetReceiptMemo()
        {
            return _presenter.GetAutoTexts((short)AutoTextCategory.TrustReceiptMemo);
        }

        #region Selectors

        /// <summary>
        /// Only passes through to the base class; CreateReceipt(FormattedMatter) calls it to apply
        /// the matter's client as the paying entity.
        /// </summary>
        protected override void OnEntitySelectionCommitted(FormattedEntity formattedEntity)
        {
            base.OnEntitySelectionCommitted(formattedEntity);
        }

        /// <summary>
        /// Validates data in the view, displaying any errors to the user.
        /// </summary>
        /// <returns>True if all validation rules pass.</returns>
        public override bool ValidateChildren()
        {
            // Errors are cleared first so warnings from an earlier pass do not linger. The single
            // & runs ValidateJournal even when the base checks fail, so all allocation errors
            // appear together.
            ErrorProvider.ClearErrors();
            return base.ValidateChildren() & ValidateJournal();
        }

        #endregion

        #endregion

        #region ITrustReceiptView Members

        /// <summary>
        /// Creates a new receipt.
        /// </summary>
        /// <returns>Returns a <see cref="FormattedJournalEntry"/> instance</returns>
        public override FormattedJournalEntry CreateReceipt()
        {
            // The base builds the blank entry; the presenter then loads it so its state matches
            // the new entry.
            journalEntry = base.CreateReceipt();

            _presenter.LoadData(journalEntry);
            return journalEntry;
        }

        /// <summary>
        /// Creates a new receipt for a matter.
        /// </summary>
        /// <returns>Returns a <see cref="FormattedJournalEntry"/> instance</returns>
        public virtual FormattedJournalEntry CreateReceipt(FormattedMatter matter)
        {
            // Builds on the plain CreateReceipt, so the presenter is loaded before the matter data
            // is applied.
            var entry = CreateReceipt();

            // The client fields are filled only when both the client and its entity exist;
            // otherwise the payer is left blank.
            if (matter.Client != null && matter.Client.Entity != null)
            {
                entry.Transaction.OtherEntityID = matter.Client.EntityID;
                entry.Transaction.OtherEntityName = matter.Client.FullName;
                entry.Transaction.OtherEntityAddress = matter.Client.BillingAddress;
                OnEntitySelectionCommitted(matter.Client.Entity);
            }
            // AddNew creates the first allocation row, and the matter becomes its target.
            var allocation = (FormattedAllocationTarget)allocationBindingSource.AddNew();
            allocation.Target = matter;
            // Matches the matter's division in the loaded list; no match clears the lookup, and
            // more than one match makes SingleOrDefault throw. The division change also moves the
            // journal to that division's trust journal.
            divisionLookUpEdit.EditValue = divisionBindingSource.Cast<FormattedAccountingDivision>().SingleOrDefault(dv => dv.DivisionID == matter.DivisionID);

            // Attachments are scoped to the matter.
            attachmentDetailsView.SetContext(new AttachmentViewContext(AttachmentContextType.Matter, matter.MatterID));

            return entry;
        }

        /// <summary>
        /// Creates a new trust receipt based on an unallocated entry.
        /// </summary>
        /// <param name="unallocatedEntry">An <see cref="UnallocatedEntry"/> instance.</param>
        /// <returns>A <see cref="FormattedJournalEntry"/> instance.</returns>
        public FormattedJournalEntry CreateReceipt(UnallocatedEntry unallocatedEntry)
        {
            // Starts a normal receipt, then lets the presenter fill it from the unallocated entry.
            // Its stored attachments are loaded by storage id, which is null when the entry has no
            // transaction.
            var entry = CreateReceipt();
            
            _presenter.LoadUnallocatedEntry(unallocatedEntry);
            attachmentDetailsView.LoadAttachments(unallocatedEntry.Transaction?.StorageID);
            return entry;
        }

        /// <summary>
        /// Modifies a record receipt.
        /// </summary>
        /// <param name="eventData">A <see cref="AccountingEvent"/> instance.</param>
        public void ModifyEvent(AccountingEvent eventData)
        {
            // Wraps the incoming event, and default dates are applied only when the event asks for
            // it.
            var trustEvent = new TrustReceiptEvent(eventData);
            
            _presenter.LoadEventData(trustEvent);
            if (eventData.SetsDates)
                _presenter.SetDefaultDates(trustEvent.EventTime);
            
            // Edit mode: Save and Save & New are disabled and hidden and Accept is shown, so the
            // only way out is handing the event back through acceptBarButtonItem_ItemClick.
            saveBarButtonItem.Enabled = false;
            saveNewBarButtonItem.Enabled = false;
            saveNewBarButtonItem.Visibility = saveBarButtonItem.Visibility = BarItemVisibility.Never;
            acceptBarButtonItem.Visibility = BarItemVisibility.Always;
        }
        
        /// <summary>
        /// Views a trust receipt.
        /// </summary>
        /// <param name="journalEntryId">The journal entry id.</param>
        /// <returns>A <see cref="FormattedJournalEntry"/> instance.</returns>
        public override FormattedJournalEntry ViewReceipt(long journalEntryId)
        {
            // Same pattern as CreateReceipt: base load, then the presenter sees the loaded entry.
            journalEntry = base.ViewReceipt(journalEntryId);

            _presenter.LoadData(journalEntry);
            return journalEntry;
        }
        
        /// <summary>
        /// Sets the journal and account to pre-configured values.
        /// </summary>
        /// <param name="journalId">A journal id.</param>
        /// <param name="accountId">A journal/bank account id.</param>
        public override void SetJournalAccount(long? divisionId, long? journalId, long? accountId)
        {
            // A division id of 0 counts as no division.
            FormattedAccountingDivision selectedDivision = null;
            // Setting the division fires divisionLookUpEdit_EditValueChanged, which picks that
            // division's journal; the explicit journal step below can then replace it.
            if (divisionId.HasValue && divisionId != 0)
            {
                selectedDivision = divisionBindingSource.Cast<FormattedAccountingDivision>().SingleOrDefault(dv => dv.DivisionID == divisionId);
                divisionLookUpEdit.EditValue = selectedDivision;
            }
            // An explicit journal id wins over the division's trust journal. Example: journalId 5
            // with a division whose trust journal is 7 selects journal 5; journalId null uses 7.
            if (journalId.HasValue || selectedDivision?.TrustJournalID != null)
            {
                journalComboBox.EditValue = journalBindingSource.Cast<FormattedJournal>()
                    .FirstOrDefault(jn => jn.JournalID == (journalId ?? selectedDivision.TrustJournalID));

                // The account is set after the journal because changing the journal reloads
                // cashAccountBindingSource and selects a default account; setting it earlier would
                // be overwritten.
                if (accountId.HasValue && journalComboBox.EditValue != null)
                {
                    bankAccountLookUpEdit.EditValue = cashAccountBindingSource.Cast<FormattedAccount>()
                        .FirstOrDefault(ac => ac.AccountID == accountId);
                }
            }
            else
            {
                // Otherwise default to the first journal if none is selected yet
                if (journalComboBox.EditValue == null)
                    journalComboBox.EditValue = journalBindingSource.Cast<FormattedJournal>().FirstOrDefault();
            }
            // Re-checks the allocations against the journal just chosen.
            ValidateJournal();
        }
        
        #endregion

        #region RecordReceiptView Members
        
        /// <summary>
        /// Fills unset ids before the transaction is bound. JournalID 0 and a null DivisionID take
        /// the first loaded journal and division, so at least one of each must be loaded.
        /// </summary>
        protected override void OnUpdateView(FormattedJournalEntry journalEntry, FormattedTransaction transaction)
        {
            this.journalEntryBindingSource.DataSource = journalEntry;
            if (journalEntry.Transaction.JournalID == 0)
            {
                var jns = journalBindingSource.OfType<FormattedJournal>().ToList();
                journalEntry.Transaction.JournalID = jns[0].JournalID;
            }

            if (journalEntry.Transaction.DivisionID == null)
            {
                var dvs = divisionBindingSource.Cast<FormattedAccountingDivision>().ToList();
                journalEntry.Transaction.DivisionID = dvs[0].DivisionID;
            }
            transactionBindingSource.DataSource = transaction;
        }

        /// <summary>
        /// Journals and divisions are bound first, so the lookups can resolve the values set below.
        /// </summary>
        void ITrustReceiptView.UpdateLookUps(IList<FormattedAccountingDivision> divisions, IList<FormattedJournal> journals, string defaultReason)
        {
            divisionBindingSource.DataSource = divisions;
            // _journals is set before any EditValue changes, so the division handler's null check
            // passes when it fires.
            journalBindingSource.DataSource = _journals = journals;

            // Sorting by IsDefault in descending order puts default journals first; an empty list
            // leaves the journal unset.
            FormattedJournal selectedJournal = journals.OrderByDescending(ac => ac.IsDefault).FirstOrDefault();
            journalComboBox.EditValue = selectedJournal;
            FormattedAccountingDivision selectedDivision = null;
            // Picks the division whose trust journal is the selected journal, falling back to the
            // first division.
            if (selectedJournal != null)
                selectedDivision = divisions.Where(div => div.TrustJournalID == selectedJournal.JournalID).FirstOrDefault();

            // Setting the division fires its handler, which selects that division's trust journal;
            // with the division found from the journal this keeps the same journal.
            divisionLookUpEdit.EditValue = selectedDivision ?? divisions.FirstOrDefault();

            // The default reason shows as a prompt while the reason field is empty.
            reasonPopupContainerEdit.Properties.NullValuePrompt = defaultReason;
            reasonPopupContainerEdit.Properties.NullValuePromptShowForEmptyValue = true;
        }
        
        /// <summary>
        /// Trust receipts allocate to matter jobs, so every new row gets that target type.
        /// </summary>
        protected override FormattedAllocationTarget CreateAllocation()
        {
            var alloc = base.CreateAllocation();
            alloc.AllocationTargetType = AllocationTargetTypes.MatterJob;
            return alloc;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// A null journal leaves the current accounts unchanged. Otherwise the journal's cash
        /// accounts are wrapped, default ones first, and the first default is selected.
        /// </summary>
        private void journalComboBox_EditValueChanged(object sender, EventArgs e)
        {
            var jn = journalComboBox.EditValue as FormattedJournal;
            if (jn == null) return;
            cashAccountBindingSource.DataSource = jn.GetAccounts(AccountType.Cash).Select(a => new FormattedAccount(a)).OrderByDescending(ac => ac.IsDefault).ToList();
            bankAccountLookUpEdit.EditValue = cashAccountBindingSource.Cast<FormattedAccount>().OrderByDescending(ac => ac.IsDefault).FirstOrDefault();
        }

        /// <summary>
        /// The Target Info group is hidden first and shown again only when the focused row targets
        /// a matter, so Open Matter never acts on a row without one.
        /// </summary>
        private void allocationBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            targetInfoRibbonPageGroup.Visible = false;
            FormattedAllocationTarget allocation = (FormattedAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);
            if (allocation != null)
            {
                targetInfoRibbonPageGroup.Visible = allocation.Target != null && allocation.Target is FormattedMatter;
            }

            // Any row change re-runs the journal checks and refreshes the totals.
            ValidateJournal();
            CalculateSummary();
        }

        /// <summary>
        /// The focused row is cast to MatterAllocationTarget. Invoices are listed only when that
        /// row has a MatterID; otherwise the selector opens without narrowing.
        /// </summary>
        private void invoiceSelector_ShowingSelector(object sender, CancelEventArgs e)
        {
            MatterAllocationTarget selectedRow = (MatterAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);

            if (selectedRow != null)
            {
                if (selectedRow.MatterID.HasValue)
                    invoiceSelector.InvoiceListView.ListByMatter(selectedRow.MatterID.Value);
            }
        }
        
        /// <summary>
        /// With no focused row a new row is added first, so SetFocusedRowCellValue writes the
        /// matter into that new row.
        /// </summary>
        private void matterSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            FormattedAllocationTarget selectedRow = (FormattedAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);
            if (selectedRow == null)
                allocationGridView.AddNewRow();

            // Writing the cell goes through the grid, so bound objects and change events update as
            // for a typed edit.
            allocationGridView.SetFocusedRowCellValue(colMatter, e.SelectedItem);
            // Only a row that already existed is validated here; a new row is checked when the
            // current item changes.
            if (selectedRow != null)
                ValidateAllocation(selectedRow);
        }

        /// <summary>
        /// After the receipt amount changes, the out-of-balance figure goes to the presenter, which
        /// may fill a zero amount, and the summary is recalculated.
        /// </summary>
        private void amountTextBox_Validated(object sender, EventArgs e)
        {
            var outOfBalance = GetOutOfBalance();
            _presenter.TryUpdateZeroAmount(outOfBalance);
            CalculateSummary();
        }

        /// <summary>
        /// The presenter receives the reason text and may use it to fill an empty description.
        /// </summary>
        private void ReasonPopupContainerEdit_Validated(object sender, EventArgs e)
        {
            var reasonPopup = sender as PopupContainerEdit;
            _presenter.TryUpdateEmptyDescription(reasonPopup.Text);
        }

        /// <summary>
        /// Returns false at once when no journal is chosen, leaving existing error markers as they
        /// are.
        /// </summary>
        private bool ValidateJournal()
        {
            if (!(journalComboBox.EditValue is FormattedJournal))
                return false;

            bool allValid = true;
            StringBuilder messageBuilder;

            // The journal's error is reset before the rows are checked, since ValidateAllocation
            // may set a warning on it again.
            ErrorProvider.SetError(journalComboBox, null, DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
            // &= keeps checking every allocation after a failure, so each row gets its own error.
            foreach (FormattedAllocationTarget allocation in allocationBindingSource)
                allValid &= ValidateAllocation(allocation);

            messageBuilder = new StringBuilder();
            // Dates from tomorrow 00:00 onward count as future. Example: on the 10th, a date of
            // the 10th at 23:59 passes and the 11th at 00:00 warns.
            if (entryDatePicker.DateTime >= DateTime.Today.AddDays(1))
            {
                const string line1 = "You are entering this transaction on a future date.";
                messageBuilder.AppendLine(line1);
            }

            if (messageBuilder.Length > 0)
            {
                // The second button, No, is the default. Answering No fails validation; Yes keeps
                // the current result.
                if (DialogResult.No == MessageBox.Show(messageBuilder.ToString() + System.Environment.NewLine + System.Environment.NewLine + "Are you sure you want to disregard this warning and continue?", UIResources.OfficeReceipt, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
                    allValid = false;   
            }

            // Passes only if every row passed, the user accepted any warning, and the error
            // provider holds no errors.
            return allValid && !ErrorProvider.HasErrors;
        }

        /// <summary>
        /// A missing journal or target fails the row. A matter from another division only adds a
        /// warning to the journal box, and the method still returns true.
        /// </summary>
        private bool ValidateAllocation(FormattedAllocationTarget allocation)
        {
            FormattedJournal jn = journalComboBox.EditValue as FormattedJournal;
            if (jn == null)
                return false;

            if (allocation.Target == null)
            {
                allocation.SetPropertyError("Target", "Select a matter to allocate to");
                return false;
            }

            // The target is cast to FormattedMatter, and its division is fetched through the
            // presenter's client services to compare trust journals.
            FormattedMatter matter = (FormattedMatter)allocation.Target;
            AccountingDivision division = _presenter.AccountingClientServices.GetDivisionByID(matter.DivisionID);
            // Each validated row repoints the attachment context, so after a full pass it follows
            // the last row checked.
            attachmentDetailsView.SetContext(new AttachmentViewContext(AttachmentContextType.Matter, matter.MatterID));

            if (division.TrustJournalID != jn.JournalID)
            {
                ErrorProvider.SetError(journalComboBox, "Matter does not belong to the selected accounting division.", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning);
            }
            return true;
        }

        /// <summary>
        /// When the focused cell's value is empty, null or zero, it is filled with what is left to
        /// allocate; any other value is kept.
        /// </summary>
        private void amountAppliedTextEdit_Enter(object sender, EventArgs e)
        {
            var cellEdit = (BaseEdit)sender;
            if (cellEdit.EditValue != null && !string.IsNullOrEmpty(cellEdit.EditValue.ToString()) && (decimal)cellEdit.EditValue != decimal.Zero) return;

            FormattedAllocationTarget at = (FormattedAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);
            if (at == null) return;

            // Remaining amount to allocate, as marked by the receipt amount field
            decimal remainingAmount = journalEntry.Transaction.Amount - AllocationTargets.Sum(t => t.AmountApplied);
            // Math.Max stops negatives. Example: amount 500 with 300 applied gives 200; with 600
            // applied it gives 0.
            at.EditAmount = Math.Max(decimal.Zero, remainingAmount);
        }

        private void saveBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            SaveReceipt();
        }

        private void acceptBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // EndEdit pushes any pending grid edit into the row before validation reads it.
            allocationBindingSource.EndEdit();
            if (ValidateChildren())
            {
                // The division, journal and account lookups are cast directly, so all three must
                // hold values; the built event is raised to the caller instead of being committed,
                // and then the view closes.
                OnTransactionAccepted(_presenter.GetAccountingEvent(((FormattedAccountingDivision)divisionLookUpEdit.EditValue).DivisionID,
                                                                    ((FormattedJournal)journalComboBox.EditValue).JournalID,
                                                                    ((FormattedAccount)bankAccountLookUpEdit.EditValue).Inner));
                
                _presenter.OnCloseView();

            }
        }

        private void saveNewBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (SaveReceipt())
            {
                // After a successful save, a fresh trust receipt opens with this one's division,
                // journal and cash account carried over.
                _presenter.ActionCatalog.Execute("O:Accounting.RecordTrustReceipt", WorkItem.Parent, this, new RecordReceiptActionTarget { DivisionID = (divisionLookUpEdit.EditValue as FormattedAccountingDivision)?.DivisionID, Journal = journalComboBox.EditValue as FormattedJournal, CashAccount = bankAccountLookUpEdit.EditValue as FormattedAccount });
            }
        }

        /// <summary>
        /// Returns true only when validation passed and the commit ran.
        /// </summary>
        private bool SaveReceipt()
        {
            if (ValidateChildren())
            {
                FormattedJournal jn = journalComboBox.EditValue as FormattedJournal;
                FormattedAccount ba = bankAccountLookUpEdit.EditValue as FormattedAccount;

                // Attachments are committed first, and the storage id they produce is passed into
                // the transaction commit.
                string storageId = attachmentDetailsView.CommitAttachmentData();
                FormattedTransaction transaction = _presenter.Commit(divisionLookUpEdit.EditValue as FormattedAccountingDivision, jn, ba, storageId);

                // ask to print receipts
                DialogResult dialogResult = _presenter.MessageBoxService.Show("Would you like to print a receipt?",
                                                                UIResources.RecordTrustReceipt,
                                                                MessageBoxButtons.YesNo,
                                                                MessageBoxIcon.Asterisk);

                // Printing uses the transaction Commit returned, so the receipt reflects the saved
                // data.
                if (dialogResult == DialogResult.Yes)
                {
                    // if the request was to send to printer
                    _presenter.PrintReceipt(transaction);
                }
                return true;
            }
            return false;
        }

        private void closeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.OnCloseView();
        }

        /// <summary>
        /// Delete removes the selected allocation rows directly.
        /// </summary>
        private void allocationGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                allocationGridView.DeleteSelectedRows();
            }
        }

        private void openMatterBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            FormattedAllocationTarget selectedRow = (FormattedAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);
            // Nothing opens unless the focused row targets a matter.
            if (selectedRow == null || selectedRow.Target == null || !(selectedRow.Target is FormattedMatter))
                return;

            _presenter.ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem.Parent, this, ((FormattedMatter)selectedRow.Target).MatterID);
        }

        private void allocationGridView_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            // Only the Matter column swaps in the matter button editor, and only while a cell is
            // being edited.
            if (e.Column == colMatter)
            {
                e.RepositoryItem = matterButtonEdit;
            }
        }

        /// <summary>
        /// Ignored until the journals are loaded or while no division is chosen.
        /// </summary>
        private void divisionLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            var selected = (FormattedAccountingDivision)divisionLookUpEdit.EditValue;
            if (_journals == null || selected == null) return;
            // The journal becomes the division's trust journal, or the first default journal when
            // the division has none in the list; the journal handler then reloads the cash
            // accounts.
            var defaultJournal = _journals.Where(jn => jn.JournalID == selected.TrustJournalID).FirstOrDefault();
            journalComboBox.EditValue = defaultJournal ?? _journals.OrderByDescending(jn => jn.IsDefault).FirstOrDefault();
        }      
        #endregion
      }
}
