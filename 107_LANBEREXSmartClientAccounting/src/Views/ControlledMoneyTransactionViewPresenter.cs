/*
 * Drives a view for creating, loading and saving a controlled-money transaction against one
 * controlled-money ledger. Two fields hold the current transaction and ledger. CreateTransaction,
 * LoadTransaction or LoadEventData sets both and passes them to the view, and Commit and
 * GetAccountingEvent read them afterwards, so one of the first three must run first. OnViewSet
 * fills the view's lookups from enum lists and enabled transaction labels. Commit saves through
 * the accounting service, reloads the stored transaction and announces it on a work-item event
 * topic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.EventArgs;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using Microsoft.Practices.CompositeUI.EventBroker;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class ControlledMoneyTransactionViewPresenter : BaseAccountingPresenter<IControlledMoneyTransactionView>
    {
        /// <summary>
        /// Working transaction handed to the view by UpdateData; Commit and GetAccountingEvent read
        /// its values back, so whatever it holds then is what gets saved or turned into an event.
        /// </summary>
        private FormattedTransaction formattedTransaction;
        /// <summary>
        /// Ledger the transaction belongs to; its ControlledMoneyLedgerID is the target ledger for
        /// Commit and GetAccountingEvent.
        /// </summary>
        private FormattedControlledMoneyLedger controlledMoneyLedger;

        #region On Events

        protected override void OnViewSet()
        {
            base.OnViewSet();

            IList<UILabel> Labels = null;
            // Only enabled labels of the transaction label type are fetched, and ToList
            // materialises them before wrapping.
            var results = AccountingService.FindLabels(new LabelCriteria() { Type = (Int16)(LANBEREX.Accounting.Interface.Constants.LabelType.Transaction), ShowEnabledOnly = true }).ToList();
            // Each Label entity from the service is wrapped in a UILabel by the lambda for
            // display.
            Labels = new DecoratedItemTrackingList<Label, UILabel>(results, (entity) => new UILabel(entity));

            View.UpdateLookUp(EnumUtils.ToBindingList<ControlledMoneyTransactionType, ControlledMoneyTransactionTypeInfo>(),
                EnumUtils.ToBindingList<PaymentMethodType, PaymentMethodTypeInfo>(),
                EnumUtils.ToBindingList<ChequeType, ChequeTypeInfo>(), Labels);
        }

        public void CreateTransaction(Int64 controlledMoneyLedgerId)
        {
            controlledMoneyLedger = new FormattedControlledMoneyLedger(EntityTranslatorService.Translate<ControlledMoneyLedger>(AccountingService.GetControlledMoneyLedger(controlledMoneyLedgerId)));
            // A new transaction is dated now and given an empty Payment, because Commit and
            // GetAccountingEvent both read Payment.Inner.
            formattedTransaction = new FormattedTransaction(new Transaction { TransactionDate = DateTime.Now, Payment = new Payment() });
            View.UpdateData(formattedTransaction, controlledMoneyLedger);
        }


        public void LoadTransaction(Int64 transactionId)
        {
            var transaction = EntityTranslatorService.Translate<Transaction>(AccountingService.GetControlledMoneyTransaction(transactionId));
            formattedTransaction = new FormattedTransaction(transaction);
            // The ledger is not looked up by ID here; it is reached through the transaction's
            // first ledger entry.
            var ledgerEntry = transaction.LedgerEntries.FirstOrDefault(); // Get first ledgerEntry.
            // Of that entry's ledger, the first controlled-money ledger is taken as the one being
            // edited.
            controlledMoneyLedger = new FormattedControlledMoneyLedger(ledgerEntry.Ledger.ControlledMoneyLedgers.FirstOrDefault());
            View.UpdateData(formattedTransaction, controlledMoneyLedger);
        }

        public void LoadEventData(ControlledMoneyTransactionEvent aEvent)
        {
            // The ledger comes from the ID carried in the event data, as in CreateTransaction.
            controlledMoneyLedger = new FormattedControlledMoneyLedger(EntityTranslatorService.Translate<ControlledMoneyLedger>(AccountingService.GetControlledMoneyLedger(aEvent.EventInfo.ControlledMoneyLedgerID)));
            var tran = aEvent.EventInfo;
            formattedTransaction = new FormattedTransaction(new Transaction
            {
                TransactionDate = tran.EntryDate,
                TransactionType = (Int16)(tran.TransactionType == ControlledMoneyTransactionType.Deposit ? 1 : 2),
                Amount = tran.Amount,
                Payment = EntityTranslatorService.Translate<Payment>(tran.PaymentInfo),
                Description = aEvent.Description,
                Memo = aEvent.Memo,
                ReferenceNumber = tran.ReferenceNumber,
                AuthorisedBy = tran.AuthorisedBy,
                OtherEntityName = tran.OtherEntity,
                OtherEntityAddress = tran.OtherEntityAddress,
                StorageID = tran.StorageID,
            });

            View.UpdateData(formattedTransaction, controlledMoneyLedger);
        }

        public FormattedTransaction Commit(ControlledMoneyTransactionType transactionType, long? trustCashAccountId, long[] labelIds, string attachments)
        {
            // The ledger ID comes from the field and the rest from the working transaction. The
            // service returns the ID of the stored transaction.
            long transactionId = AccountingService.SaveControlledMoneyTransaction(
                    controlledMoneyLedger.ControlledMoneyLedgerID, transactionType, formattedTransaction.TransactionDate,
                    formattedTransaction.ReferenceNumber, formattedTransaction.Amount, formattedTransaction.OtherEntityName,
                    formattedTransaction.OtherEntityAddress, formattedTransaction.Description, formattedTransaction.Memo, formattedTransaction.AuthorisedBy,
                    EntityTranslatorService.Translate<PaymentData>(formattedTransaction.Payment.Inner), trustCashAccountId, labelIds, attachments);

            // Reloading from the service makes both the field and the return value reflect the
            // stored record, including the ledger entries the next line needs.
            formattedTransaction = new FormattedTransaction(EntityTranslatorService.Translate<Transaction>(AccountingService.GetControlledMoneyTransaction(transactionId)));
            // Subscribers in this work item get an Added notice carrying the inner entity of the
            // first ledger entry, or null if there is none.
            WorkItem.EventTopics["event://LANBEREX.Accounting/ControlledMoneyTransactionChanged"].Fire(this, new LedgerEntryCommittedEventArgs(ChangedEventType.Added, formattedTransaction.LedgerEntries.Select(le => le.Inner).FirstOrDefault()), WorkItem, PublicationScope.WorkItem);
            return formattedTransaction;
        }

        public void OnViewClose()
        {
            // Closing is delegated to the base presenter's CloseView.
            CloseView();
        }

        public void PrintTransactionNote(FormattedControlledMoneyLedger controlledMoneyLedger, FormattedTransaction transaction)
        {
            // Printing runs through the action catalog with a target holding just this one
            // transaction ID.
            ActionCatalog.Execute("O:Accounting.PrintControlledMoneyTransactionRecord", WorkItem, this,
                new PrintTransactionDocumentTarget
                {
                    TransactionIDs = new long[] { transaction.TransactionID }
                });
        }

        public FormattedAccount GetDivisionTrustAccount(long divisionId)
        {
            // Divisions are matched on Division.DivisionID, and the first match is taken.
            var division = AccountingService.FindAccountingDivisions().FirstOrDefault(dv => dv.Division.DivisionID == divisionId );
            if (division == null)
            {
                // An unknown division yields null rather than an account.
                return null;
            }

            // Searches the division's trust journal for accounts of type 0. Ordering by IsDefault
            // descending puts true before false, so a default account is picked when one exists.
            return new FormattedAccount(AccountingService.FindAccounts(new AccountSearchCriteria
            {
                JournalID = division.AccountingDivision.TrustJournalID,
                AccountTypes = new AccountType[] { 0 },
            }).OrderByDescending(ac => ac.IsDefault).FirstOrDefault());
        }

        public long? GetDivisionTrustJournal(long divisionId)
        {
            var division = AccountingService.FindAccountingDivisions().FirstOrDefault(dv => dv.Division.DivisionID == divisionId);
            // Null means no accounting division matched the ID.
            if (division == null) return null;
            else
                return division.AccountingDivision.TrustJournalID;
        }

        /// <summary>
        /// Builds an event from the current fields without saving anything. Its fields are the ones
        /// LoadEventData reads back, so the event can later rebuild a transaction in the view.
        /// </summary>
        public IAccountingEvent GetAccountingEvent(ControlledMoneyTransactionType transactionType, long? trustCashAccountId)
        {
            return new ControlledMoneyTransactionEvent
            {
                EventTime = formattedTransaction.TransactionDate,
                Description = formattedTransaction.Description,
                Memo = formattedTransaction.Memo,
                EventInfo = new ControlledMoneyTransactionEventData
                {
                    EntryDate = formattedTransaction.TransactionDate,
                    Amount = formattedTransaction.Amount,
                    AuthorisedBy = formattedTransaction.AuthorisedBy,
                    ControlledMoneyLedgerID = controlledMoneyLedger.ControlledMoneyLedgerID,
                    OtherEntity = formattedTransaction.OtherEntityName,
                    OtherEntityAddress = formattedTransaction.OtherEntityAddress,
                    PaymentInfo = EntityTranslatorService.Translate<PaymentData>(formattedTransaction.Payment.Inner),
					ReferenceNumber = formattedTransaction.ReferenceNumber,
					TransactionType = transactionType,
                    TrustCashAccountID = trustCashAccountId,
                }};
        }

        #endregion
    }
}
