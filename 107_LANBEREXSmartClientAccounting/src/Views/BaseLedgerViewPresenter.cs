/*
 * Provides ledger view presenters with shared commands that act on a matter, supplier or ledger
 * entry, mostly by running named actions through the action catalog. Most entry commands first
 * resolve a transaction ID: they use the entry's own ID, falling back to the transaction of its
 * journal entry, and show a message dialog when none is found. Recording and reversal actions run
 * against the parent work item, while viewing, printing and supplier credit actions use the
 * presenter's own work item.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Constants;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Resources;
using SelbeRa.Accounting.Resources;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The view type parameter is passed straight to the accounting base presenter.
    /// </summary>
    public class BaseLedgerViewPresenter<TView> : BaseAccountingPresenter<TView>
    {
        protected void AddOfficeReceipt(FormattedMatter matter)
        {
            // Office and trust receipts share one target type, and so do the payments, so only the
            // action constant decides which ledger is recorded.
            ActionCatalog.Execute(ActionConstants.RecordOfficeReceipt, WorkItem.Parent, this, new RecordReceiptActionTarget {Matter = matter});
        }

        protected void AddOfficePayment(FormattedMatter matter)
        {
            ActionCatalog.Execute(ActionConstants.RecordOfficePayment, WorkItem.Parent, this, new RecordPaymentActionTarget { Matter = matter });
        }

        protected void AddTrustReceipt(FormattedMatter matter)
        {
            ActionCatalog.Execute(ActionConstants.RecordTrustReceipt, WorkItem.Parent, this, new RecordReceiptActionTarget {Matter = matter});
        }

        protected void AddTrustPayment(FormattedMatter matter)
        {
            ActionCatalog.Execute(ActionConstants.RecordTrustPayment, WorkItem.Parent, this, new RecordPaymentActionTarget { Matter = matter });
        }

        protected void TransferTrustOffice(FormattedMatter matter)
        {
            // Unlike the other recording commands, this passes the matter itself as the target
            // instead of wrapping it, and names the action with a literal string.
            ActionCatalog.Execute("O:Accounting.RecordTrustOfficeTransfer", WorkItem.Parent, this, matter);
        }

        protected void Reverse(LedgerEntry ledgerEntry)
        {
            // If the entry has no transaction ID and no journal entry, the result is null and the
            // dialog below is shown.
            var transactionId = ledgerEntry.TransactionID ?? ledgerEntry.JournalEntry?.Transaction.TransactionID;
            if (transactionId == null)
            {
                ShowMessageDialog("Cannot perform this operation on the selected entry.", "Ledger", MessageBoxButtons.OK);
                return;
            }

            // Runs after the ID check, so an entry with no resolvable transaction gets the first
            // message even when it is a reversal.
            if (ledgerEntry.IsReversal)
            {
                ShowMessageDialog("Operation is invalid on a ledger entry that has participated in a reversal operation.", "Ledger Entry already reversed", MessageBoxIcon.Exclamation, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1);
                return;
            }

            if (transactionId != null)
                ActionCatalog.Execute(ActionConstants.ReverseTransaction, WorkItem.Parent, this, new ReverseTransactionActionTarget{TransactionID = transactionId.Value});
        }

        protected void Delete(LedgerEntry ledgerEntry)
        {
            var transactionId = ledgerEntry.TransactionID ?? ledgerEntry.JournalEntry?.Transaction.TransactionID;
            // Deletes through the service with no confirmation, and does nothing silently when no
            // transaction ID resolves.
            if (transactionId != null) AccountingService.DeleteTransaction(transactionId.Value);            
        }

        public void OpenTransaction(LedgerEntry entry)
        {
            // Checks the journal entry first, which is the opposite order from Reverse, Delete and
            // PrintDocument, and reads the journal entry's own TransactionID.
            if (entry.JournalEntry != null)
            {
                ActionCatalog.Execute(ActionConstants.ViewTransaction, WorkItem, View, entry.JournalEntry.TransactionID);
            }
            else if (entry.TransactionID.HasValue)
            {
                ActionCatalog.Execute(ActionConstants.ViewTransaction, WorkItem, View, entry.TransactionID);
            }
            else ShowMessageDialog("There is no transaction associated with this ledger entry.", "Ledger", MessageBoxButtons.OK);
        }

        protected virtual void IssueCreditNote(FormattedMatter matter)
        {
            // The child work item is added under the root work item, not the presenter's work
            // item.
            WorkItem childWorkItem = WorkItem.RootWorkItem.SmartParts.AddNew<WorkItem>();
            IIssueCreditNoteView creditNoteView = childWorkItem.SmartParts.AddNew<IssueCreditNoteView>();
            // The view is pointed at the matter before it is shown in the main workspace.
            creditNoteView.IssueForMatter(matter.MatterID);
            childWorkItem.Workspaces[LANBEREX.SmartClient.Infrastructure.Interface.Constants.WorkspaceNames.MainWorkspace].Show(creditNoteView, new SmartPartInfo("Discount Invoice", null));
        }

        protected virtual void RecordCreditNote(FormattedSupplier supplier)
        {
            var target = new RecordSupplierCreditActionTarget
            {
                Supplier = supplier
            };
            ActionCatalog.Execute(ActionConstants.RecordSupplierCredit, WorkItem, this, target);
        }

        protected virtual void SaveProtectedAmount(FormattedAccountingMatter accountingMatter, decimal? protectedAmount)
        {
            // Modifies the caller's matter object before saving its inner entity.
            accountingMatter.ProtectedTrustAmount = protectedAmount;
            AccountingService.SaveAccountingMatter(accountingMatter.Inner);
        }

        protected virtual void PrintDocument(LedgerEntry entry)
        {
            // Debit entries linked to an invoice print that invoice and stop; every other entry
            // falls back to its transaction document.
            if (entry.IsDebit && entry.InvoiceID != null)
            {
                ActionCatalog.Execute(ActionConstants.PrintInvoice, WorkItem, View, new PrintInvoiceTarget { InvoiceID = entry.InvoiceID.Value });
                return;
            }

            var transactionId = entry.TransactionID ?? entry.JournalEntry?.Transaction.TransactionID;
            if (transactionId != null)
                ActionCatalog.Execute(ActionConstants.PrintTransactionDocument, WorkItem, View, new PrintTransactionDocumentTarget { TransactionIDs = new[] { transactionId.Value } });
            else ShowMessageDialog("There is no report associated with this ledger entry.", "Ledger", MessageBoxButtons.OK);
        }
    }
}
