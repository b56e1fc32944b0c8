/*
 * Drives the bank import screen's "post new" detail panel, side-by-side matching of bank feed rows
 * against journal entries, selection of existing matches, and the toolbar actions for loading,
 * fetching unmatched items, viewing history and importing. The checkbox handlers keep
 * _sideBySideSelectedTransactions and _sideBySideSelectedJournalEntries in step with each row's
 * IsMatched flag. They then call adjustSideBySideBalances, which records unbalanced account
 * numbers in _unbalancedAccountIds. ValidateSideBySideMatching reads that set before
 * ImportBarButton_ItemClick saves rows through the presenter and posts them. The loadFromFile
 * flag, set by the Load and Unmatched buttons, decides whether rows marked for posting are also
 * saved as unmatched during import.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.Accounting.Resources;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using AutoMapper;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting
{
    public partial class ImportBankTransactionsView : BaseView, IImportBankTransactionsView
    {
        /// <summary>
        /// Handles only the four office and trust receipt and payment event types; any other event
        /// yields an empty list. Allocations are gathered first and then given display reference
        /// numbers by AddAllocationsTo.
        /// </summary>
        private BindingList<AllocationTarget> GetNewPostAllocations(IAccountingEvent ae)
        {
            List<AllocationTarget> ats = new List<AllocationTarget>();

            if (ae is OfficeReceiptEvent)
            {
                (ae as OfficeReceiptEvent).EventInfo.Allocations.ForEach(a => ats.Add(a));
            }
            else if (ae is OfficePaymentEvent)
            {
                (ae as OfficePaymentEvent).EventInfo.Allocations.ForEach(a => ats.Add(a));
            }
            else if (ae is TrustReceiptEvent)
            {
                (ae as TrustReceiptEvent).EventInfo.Allocations.ForEach(a => ats.Add(a));
            }
            else if (ae is TrustPaymentEvent)
            {
                (ae as TrustPaymentEvent).EventInfo.Allocations.ForEach(a => ats.Add(a));
            }

            // With no allocations the service lookups in AddAllocationsTo are skipped entirely.
            if (ats.Count == 0)
            {
                return new BindingList<AllocationTarget>();
            }

            return new BindingList<AllocationTarget>(AddAllocationsTo(ats));
        }

        /// <summary>
        /// Sets each target's ReferenceNumber with one service call per target and returns the same
        /// list. The ID matching the target's type must be set, because .Value on a null nullable
        /// throws InvalidOperationException.
        /// </summary>
        private List<AllocationTarget> AddAllocationsTo(List<AllocationTarget> allocationTargets)
        {
            foreach (AllocationTarget target in allocationTargets)
            {
                switch (target.AllocationTargetType)
                {
                    case AllocationTargetTypes.Invoice:
                        // An invoice numbered 1042, for example, shows as "Invoice 1042".
                        target.ReferenceNumber = "Invoice " + AccountingService.GetInvoiceByID(target.InvoiceID.Value).Invoice.InvoiceNumber;
                        break;
                    case AllocationTargetTypes.MatterCredits:
                        target.ReferenceNumber = BusinessCoreClientService.GetMatterByID(target.MatterID.Value).DisplayName;
                        break;
                    case AllocationTargetTypes.Account:
                        AccountSummary acc = AccountingService.GetAccount(target.AccountID.Value);
                        target.ReferenceNumber = acc.Account.AccountName;
                        break;
                    default:
                        // Types without a lookup get an empty reference rather than keeping an
                        // earlier value.
                        target.ReferenceNumber = string.Empty;
                        break;
                }
            }

            return allocationTargets;
        }

        /// <summary>
        /// Fills the post-new panel from a payment, driven by the first allocation alone. The event
        /// must carry at least one allocation, or the [0] index throws.
        /// </summary>
        private void SetPostNewFields(PaymentEventData ped, string description)
        {
            postNewPayToButtonEdit.Text = ped.OtherParty;

            AllocationTargetTypes type = ped.Allocations[0].AllocationTargetType;
            allocationLookUpEdit.EditValue = type;
            if (type == AllocationTargetTypes.MatterCredits)
            {
                postNewTargetAllocationMatterButtonEdit.EditValue = BusinessCoreClientService.GetMatterByID(ped.Allocations[0].MatterID.Value);
            }
            else if (type == AllocationTargetTypes.Invoice)
            {
                postNewTargetAllocationInvoiceButtonEdit.EditValue = EntityTranslatorService.Translate<FormattedInvoice>(AccountingService.GetInvoiceByID(ped.Allocations[0].InvoiceID.Value));
            }
            else
            {
                // For account and other types, no matter or invoice is shown.
                postNewTargetAllocationMatterButtonEdit.EditValue = null;
            }

            postNewReasonTextEdit.Text = description;
            // The payment info is translated to the domain Payment and wrapped so the embedded
            // payment view can display it.
            paymentInfoView.LoadPayment(new FormattedPayment(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Payment>(ped.PaymentInfo)));
        }

        /// <summary>
        /// Receipt counterpart of the payment overload, with the same reliance on the first
        /// allocation and the same editor choices.
        /// </summary>
        private void SetPostNewFields(ReceiptEventData red, string description)
        {
            postNewPayToButtonEdit.Text = red.OtherParty;

            AllocationTargetTypes type = red.Allocations[0].AllocationTargetType;
            allocationLookUpEdit.EditValue = type;
            if (type == AllocationTargetTypes.MatterCredits)
            {
                postNewTargetAllocationMatterButtonEdit.EditValue = BusinessCoreClientService.GetMatterByID(red.Allocations[0].MatterID.Value);
            }
            else if (type == AllocationTargetTypes.Invoice)
            {
                postNewTargetAllocationInvoiceButtonEdit.EditValue = EntityTranslatorService.Translate<FormattedInvoice>(AccountingService.GetInvoiceByID(red.Allocations[0].InvoiceID.Value));
            }
            else
            {
                postNewTargetAllocationMatterButtonEdit.EditValue = null;
            }

            postNewReasonTextEdit.Text = description;

            paymentInfoView.LoadPayment(new FormattedPayment(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Payment>(red.PaymentInfo)));
        }

        /// <summary>
        /// Swaps the post-new area between the detail editors and the grid: enabling shows the
        /// editors and hides postNewGridControl, and disabling does the reverse.
        /// </summary>
        private void SetPostNewFieldsEnabled(bool enable)
        {
            postNewPayToLabel.Visible = enable;
            postNewPayToButtonEdit.Visible = enable;
            postNewTargetTypeLabel.Visible = enable;
            allocationLookUpEdit.Visible = enable;
            postNewTargetAllocationLabel.Visible = enable;
            postNewTargetAllocationMatterButtonEdit.Visible = enable;
            postNewTargetAllocationInvoiceButtonEdit.Visible = enable;
            postNewReasonLabel.Visible = enable;
            postNewReasonTextEdit.Visible = enable;
            paymentInfoView.Enabled = enable;
            paymentInfoView.Visible = enable;
            postnewPaymentDetailsGroupControl.Visible = enable;
            postNewGridControl.Visible = !enable;

            // Only on disable are the editors emptied and ErrorProvider errors cleared, so the
            // hidden fields keep no values or validation messages.
            if (!enable)
            {
                postNewPayToButtonEdit.EditValue = null;
                allocationLookUpEdit.EditValue = null;
                postNewTargetAllocationMatterButtonEdit.EditValue = null;
                postNewTargetAllocationInvoiceButtonEdit.EditValue = null;
                postNewReasonTextEdit.EditValue = null;
                ErrorProvider.ClearErrors();
            }
        }

        /// <summary>
        /// Tick handler for the bank grid's matched column in side-by-side mode.
        /// </summary>
        private void matchedGridCheckEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // A null value is refused, which keeps the (bool) cast below from failing.
            if (e.NewValue == null)
            {
                e.Cancel = true;
                return;
            }

            // Works on the focused row, on the assumption that the cell being edited belongs to
            // it.
            var transaction = bankGridView.GetRow(bankGridView.FocusedRowHandle) as UIBankFeedTransaction;
            if (transaction == null)
            { return; }

            transaction.IsMatched = (bool)e.NewValue;
            if (transaction.IsMatched)
            {
                _sideBySideSelectedTransactions.Add(transaction);
            }
            else
            {
                _sideBySideSelectedTransactions.Remove(transaction);
            }

            // Totals are recomputed after every tick or untick so the balance fields stay current.
            adjustSideBySideBalances();
        }

        /// <summary>
        /// Journal-entry counterpart of matchedGridCheckEdit_EditValueChanging, with the same null
        /// refusal and list upkeep.
        /// </summary>
        private void matchedSbsGridCheckEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            if (e.NewValue == null)
            {
                e.Cancel = true;
                return;
            }

            var journalEntry = matchSideBySideGridView.GetRow(matchSideBySideGridView.FocusedRowHandle) as UISelectableJournalEntry;
            if (journalEntry == null)
            { return; }

            journalEntry.IsMatched = (bool)e.NewValue;
            if (journalEntry.IsMatched)
            {
                _sideBySideSelectedJournalEntries.Add(journalEntry);
            }
            else
            {
                _sideBySideSelectedJournalEntries.Remove(journalEntry);
            }

            adjustSideBySideBalances();
        }

        /// <summary>
        /// Compares the ticked journal entries with the ticked bank rows for the focused row's
        /// account. Example: ticked entries with debit 150 and credit 20 give accTotal 130; ticked
        /// receipts of 200 and a payment of 70 give bankTotal 130; balance is 0, so the account
        /// leaves _unbalancedAccountIds.
        /// </summary>
        private void adjustSideBySideBalances()
        {
            var transaction = bankGridView.GetRow(bankGridView.FocusedRowHandle) as UIBankFeedTransaction;
            string accountNumber = string.Empty;
            if (transaction != null)
            {
                accountNumber = transaction.AccountNumber;
            }

            // Journal entries are not filtered by account; every ticked entry counts.
            var accTotal = _sideBySideSelectedJournalEntries.Sum(e => e.Debit) - _sideBySideSelectedJournalEntries.Sum(e => e.Credit);
            // Only bank rows whose AccountNumber equals the focused row's count, with receipts
            // added and payments subtracted.
            var bankTotal = _sideBySideSelectedTransactions.Where(t => t.AccountNumber == accountNumber && t.Type == TransactionType.Receipt).Sum(t => t.Amount) - _sideBySideSelectedTransactions.Where(t => t.AccountNumber == accountNumber && t.Type == TransactionType.Payment).Sum(t => t.Amount);
            var balance = accTotal - bankTotal;

            // accTotal is nullable, so it falls back to 0 for display; amounts are shown as
            // currency in the current culture.
            txtSbsMatchCashbookTotal.Text = (accTotal ?? 0).ToString("c2", System.Globalization.CultureInfo.CurrentCulture);
            txtSbsMatchBankTotal.Text = bankTotal.ToString("c2", System.Globalization.CultureInfo.CurrentCulture);
            txtSbsMatchBalance.Text = balance.Value.ToString("c2", System.Globalization.CultureInfo.CurrentCulture);

            // Each call updates only the focused row's account. Any other account stays in the set
            // until it is recalculated with one of its rows focused.
            if (balance != 0)
            {
                _unbalancedAccountIds.Add(accountNumber);
                return;
            }

            _unbalancedAccountIds.Remove(accountNumber);
        }

        /// <summary>
        /// Side-by-side import is allowed only when no account is recorded as unbalanced.
        /// </summary>
        private bool ValidateSideBySideMatching()
        {
            return _unbalancedAccountIds.Count == 0;
        }

        /// <summary>
        /// Rebuilds the ticked bank rows from their IsMatched flags and empties the journal-entry
        /// selection before recomputing the totals.
        /// </summary>
        private void resetSideBySideTransactionsBalance(List<UIBankFeedTransaction> transactions)
        {
            _sideBySideSelectedTransactions.Clear();
            transactions.ForEach(e =>
            {
                if (e.IsMatched)
                {
                    _sideBySideSelectedTransactions.Add(e);
                }
            });

            _sideBySideSelectedJournalEntries.Clear();

            adjustSideBySideBalances();
        }

        /// <summary>
        /// Rebuilds the journal-entry selection from IsMatched flags and leaves the bank-row
        /// selection as it is.
        /// </summary>
        private void resetSideBySideBalance(List<UISelectableJournalEntry> journalEntries)
        {
            _sideBySideSelectedJournalEntries.Clear();
            journalEntries.ForEach(e =>
            {
                if (e.IsMatched)
                {
                    _sideBySideSelectedJournalEntries.Add(e);
                }
            });
            adjustSideBySideBalances();
        }

        /// <summary>
        /// Radio-like selection of an existing match. Unticking is refused, so a choice can only be
        /// changed by ticking another entry. A chosen journal entry becomes the one selected match
        /// for this transaction and is taken away from every other transaction.
        /// </summary>
        private void MatchGridCheckEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            if (e.NewValue is bool isChecked && !isChecked)
            {
                e.Cancel = true;
                return;
            }
            if (bankGridView.GetRow(bankGridView.FocusedRowHandle) is UIBankFeedTransaction transaction == true)
            {
                // A transaction without existing matches offers nothing to select.
                if (transaction.ExistingMatches == null)
                {
                    return;
                }

                UISelectableJournalEntry currentEntry = matchExistingGridView.GetRow(matchExistingGridView.FocusedRowHandle) as UISelectableJournalEntry;
                //Unselect others in this transaction
                foreach (var match in transaction.GetExistingMatchesBindingList().Where(m => m.JournalEntryID != currentEntry.JournalEntryID))
                {
                    // Clears any other match on this transaction so that one journal entry stays
                    // selected.
                    match.IsSelected = false;
                }

                //Unselect others in other transactions
                foreach (var other in _dataList.Where(t => t != transaction))
                {
                    foreach (var match in other.GetExistingMatchesBindingList().Where(m => m.JournalEntryID == currentEntry.JournalEntryID && m.IsSelected))
                    {
                        match.IsSelected = false;
                        // A transaction that loses its match to this one falls back to being
                        // posted as new.
                        other.PostingMethod = BankPostingAction.Post;
                    }
                }

                // Every row that shares this BankTransactionID gets the chosen journal entry ID,
                // so they stay consistent.
                foreach (var t in _dataList.Where(a => a.BankTransactionID == transaction.BankTransactionID))
                {
                    t.MatchedJournalEntryID = currentEntry.JournalEntryID;
                }
            }
        }

        /// <summary>
        /// Opens the linked journal entry through the action catalog and marks the event handled so
        /// the editor's own link handling does not run.
        /// </summary>
        private void ViewExistingLinkEdit_OpenLink(object sender, OpenLinkEventArgs e)
        {
            e.Handled = true;

            long journalEntryId = (long)e.EditValue;

            // An ID of 0 opens nothing.
            if (journalEntryId == 0)
                return;

            ActionCatalog.Execute("O:Accounting.ViewTransaction", this.WorkItem.Parent, this, journalEntryId);
        }

        /// <summary>
        /// Switches to file-load mode. loadFromFile makes the import also save rows marked Post as
        /// unmatched, and the label's position and text come back from their stored defaults.
        /// </summary>
        private void LoadBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            loadFromFile = true;
            lblImportTransactions.Location = lblImportTransactionLocation;
            lastImportedTextEdit.Visible = lblLastImportedTo.Visible = true;
            lblImportTransactions.Text = lblImportTransactions.Tag.ToString();
        }

        /// <summary>
        /// Opens the matched-transaction history for the presenter's current account, journal and
        /// journal type.
        /// </summary>
        private void HistoryBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            ActionCatalog.Execute("O:Accounting.OpenMatchedBankTransactionList", this.WorkItem, this, new MatchedTransactionListTarget() { AccountID = _presenter.AccountId, JournalID = _presenter.JournalId, JournalType = _contextJournalType });
        }

        /// <summary>
        /// Switches to unmatched mode and asks, in a modal selector, for the account, journal and
        /// reconciliation style. The result is read straight after Show, and anything other than OK
        /// leaves the presenter unchanged.
        /// </summary>
        private async void UnmatchedBarButton_ItemClickAsync(object sender, ItemClickEventArgs e)
        {
            loadFromFile = false;
            lblImportTransactions.Location = lblLastImportedTo.Location;
            lastImportedTextEdit.Visible = lblLastImportedTo.Visible = false;
            lblImportTransactions.Text = $"Import Unmatched Transactions{Environment.NewLine}{Environment.NewLine}1. Specify an action for all the transaction you wish to post or match{Environment.NewLine}{Environment.NewLine}2. Press Import";
            var unmatchedBankTransactionSelectorView = this.WorkItem.SmartParts.AddNew<Views.UnmatchedBankTransactionSelectorView>();
            var smartPartInfo = new WindowSmartPartInfo { Title = "Unmatched Bank Transactions" };
            smartPartInfo.Modal = true;
            smartPartInfo.Width = 700;
            this.WorkItem.Workspaces["ModalWindows"].Show(unmatchedBankTransactionSelectorView, smartPartInfo);

            if (unmatchedBankTransactionSelectorView.Result == DialogResult.OK)
            {
                // The account and journal are copied only when the dialog is confirmed.
                _presenter.AccountId = unmatchedBankTransactionSelectorView.AccountId;
                _presenter.JournalId = unmatchedBankTransactionSelectorView.JournalId;

                // Records a switch only when side-by-side goes from off or unset to on. Example: a
                // previous null gives switchMode false, and a new true then sets
                // SwitchedToSideBySideMode true.
                bool switchMode = _presenter.SideBySideReconciliation ?? false;
                _presenter.SideBySideReconciliation = unmatchedBankTransactionSelectorView.SideBySideReconciliation;
                _presenter.SwitchedToSideBySideMode = !switchMode && _presenter.SideBySideReconciliation.Value;

                await GetUnmatched(unmatchedBankTransactionSelectorView.AccountId, unmatchedBankTransactionSelectorView.JournalId);
            }
        }

        /// <summary>
        /// Loads the account's unmatched items and searches for matches in the current mode. When
        /// nothing is returned, the grid and presenter state are left as they were.
        /// </summary>
        public async Task GetUnmatched(long accountId, long journalId)
        {
            var unmatchedSelected = await _presenter.GetUnmatched(accountId);

            if (unmatchedSelected == null || unmatchedSelected.Count() == 0)
            {
                return;
            }

            // An unset mode is treated as standard, non side-by-side matching.
            UpdateBankTXGridForSideBySideReconciliation(_presenter.SideBySideReconciliation.HasValue ? _presenter.SideBySideReconciliation.Value : false);

            if (_presenter.SideBySideReconciliation == true)
            {
                // The journal ID is applied only in side-by-side mode, where matching runs against
                // that journal.
                _presenter.JournalId = journalId;
                if (_presenter.SwitchedToSideBySideMode)
                    UpdateBankTXGridForSideBySideReconciliation(true);
                await _presenter.FindBankAccountMatchesAsync(unmatchedSelected, true);
            }
            else
            {
                await _presenter.FindMatchesAsync(unmatchedSelected, true);
            }
        }

        /// <summary>
        /// Commits the focused row, validates, then saves and posts the rows. Empty or missing data
        /// does nothing.
        /// </summary>
        private async void ImportBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_dataList == null || _dataList.Count == 0)
            {
                return;
            }

            // The focused row's pending edits are pushed in first so validation and posting see
            // them.
            UpdateRow(bankGridView.FocusedRowHandle);


            if (!this.ValidateChildren())
            {
                return;
            }

            if (_presenter.SideBySideReconciliation == true)
            {
                if (!ValidateSideBySideMatching())
                {
                    _presenter.ShowMessageDialog("Selected items do not match. Please review possible matches", "Validation Error", MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                    return;
                }

                // In side-by-side mode, each row's ticked state overrides any posting choice:
                // ticked rows are Matched, all others Post.
                _dataList.ForEach(t => t.PostingMethod = t.IsMatched ? BankPostingAction.Matched : BankPostingAction.Post);
            }

            // Disabling the button during the awaited calls prevents a second import starting; the
            // finally block turns it back on even after an exception.
            importBarButton.Enabled = false;
            try
            {
                if (loadFromFile == true)
                    await _presenter.SaveToUnmatched(_dataList.Where(a => a.PostingMethod == BankPostingAction.Post).Select(a => a.Inner).ToDictionary(s => s, s => (long?)null));

                // Matched rows are always saved with the journal entry each one was matched to.
                await _presenter.SaveToUnmatched(_dataList.Where(a => a.PostingMethod == BankPostingAction.Matched).ToDictionary(s => s.Inner, s => s.MatchedJournalEntryID));

                // List change notifications are suspended while posting changes rows and are
                // restored with a single ResetBindings in the finally block.
                _dataList.RaiseListChangedEvents = false;

                if (_presenter.SideBySideReconciliation == true)
                {
                    await _presenter.PostSideBySideMatches(_journalEntries.Where(je => je.IsMatched).ToList(), _dataList);
                    // ToArray takes a snapshot so posted entries can be removed from
                    // _journalEntries while iterating.
                    foreach (var entry in _journalEntries.Where(je => je.IsMatched).ToArray())
                    {
                        _journalEntries.Remove(entry);
                    }
                    // Rebinding makes the side-by-side grid show only the entries that are still
                    // unmatched.
                    matchSideBySideBindingSource.DataSource = _journalEntries;
                }
                else
                {
                    await _presenter.PostEntries(_dataList);
                }
            }
            finally
            {
                importBarButton.Enabled = true;


                _dataList.RaiseListChangedEvents = true;
                _dataList.ResetBindings();
            }
        }
    }
}
