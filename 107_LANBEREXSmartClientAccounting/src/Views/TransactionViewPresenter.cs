/*
 * Drives a transaction view. When the view is attached, it fills the lookup lists; LoadTransaction
 * then fetches one transaction, keeps it in a field and pushes it and its flattened ledger entries
 * to the view. Reversal, clearance and other updates go through AccountingService, while printing
 * and history open through named catalog actions. CommitReversal and MarkReceiptAsCleared take the
 * transaction ID from the stored field, so LoadTransaction must have run first. ValidateReversal
 * checks matter balances before a reversal and returns its findings as message strings instead of
 * throwing.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.ObjectBuilder;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class TransactionViewPresenter : BaseAccountingPresenter<ITransactionView>
    {
        /// <summary>
        /// Set only by LoadTransaction, and the ID source for CommitReversal and
        /// MarkReceiptAsCleared.
        /// </summary>
        private FormattedTransaction transaction;

        protected override void OnViewSet()
        {
            base.OnViewSet();

            // Payment method and billing status lists are built from their enums, while journals
            // are fetched with a null filter, translated to domain journals and wrapped for
            // display.
            var ptList = EnumUtils.ToBindingList<PaymentMethodType, PaymentMethodTypeInfo>();                        
            var bsList = EnumUtils.ToBindingList<BillingStatusType, BillingStatusTypeInfo>();                        
            var jList = AccountingService.FindJournals(null).Select(ja => EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Journal>(ja)).ToList();                        

            View.UpdateLookUp(AccountingClientServices.FindTaxCodeDefinitions(), jList.Select(jn => new FormattedJournal(jn)).ToList(), bsList.ToList(), ptList.ToList());
        }

        public void OnViewClose()
        {
            CloseView();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void UpdateTransaction(FormattedTransaction formattedTransaction, 
            LANBEREX.Infrastructure.Domain.Entity otherEntity, string otherEntityName, string description)
        {
            this.AccountingService.UpdateTransactionOtherEntity(formattedTransaction.TransactionID,
                otherEntity, otherEntityName, description);
        }
        
        public void OpenTransactionHistory(long? transactionId)
        {
            // The ID may be null and is passed to the catalog action unchanged.
            this.ActionCatalog.Execute("O:Accounting.OpenTransactionHistoryViewer", this.WorkItem, this, transactionId);
        }

        public void LoadTransaction(long transactionId)
        {
            // Fetches the details, translates them to a domain transaction and stores the wrapped
            // result before the view receives it.
            transaction = new FormattedTransaction(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Transaction>(
                AccountingService.GetTransactionDetails(transactionId)));
            this.View.UpdateData(transaction);

            // Flattens the ledger entries of every journal entry into one list and wraps each in a
            // new FormattedLedgerEntry.
            var ledgerEntries = this.transaction.JournalEntries.SelectMany(
                (FormattedJournalEntry je) => { return je.LedgerEntries; });

            var leList = ledgerEntries.Select(le => new FormattedLedgerEntry(le)).ToList();

            // With no journal entries, the transaction's own ledger entries are used instead,
            // added as they are without a new wrapper.
            if (this.transaction.JournalEntries.Count == 0)
            {
                this.transaction.LedgerEntries.ForEach((FormattedLedgerEntry ll) => leList.Add(ll));
            }

            this.View.UpdateData(new BindingList<FormattedLedgerEntry>(leList));
        }

        public void CommitReversal(FormattedTransaction reversalTransaction)
        {
            // A null reversal returns without calling the service; otherwise the ID comes from the
            // loaded transaction, and only the date and description come from the argument.
            if (reversalTransaction == null)
            {
                return;
            }
            this.AccountingService.ReverseTransaction(transaction.TransactionID, reversalTransaction.TransactionDate, 
                reversalTransaction.Description);
        }

        public void MarkReceiptAsCleared()
        {
            // Clears with today's local date, and the third argument is passed as null.
            AccountingService.UpdateTransactionClearanceDate(transaction.TransactionID, DateTime.Today, null);
        }

        public void PrintDocument(FormattedTransaction transaction)
        {
            var actionService = this.ActionCatalog;           
            var action = "O:Accounting.PrintTransactionDocument";
            var workItem = this.WorkItem;
            // The target carries a one-element ID array, so the action prints only this
            // transaction.
            var target = new PrintTransactionDocumentTarget { TransactionIDs = new long[] { transaction.TransactionID } };

            actionService.Execute(action, workItem, this, target);
        }

        public string[] ValidateReversal(FormattedTransaction transaction)
        {
            // Each problem becomes one message, so an empty array means no objection was found.
            var result = new List<string>();

            try
            {

                //  should not debit matter
                if ((transaction.Journal.JournalType == (short)JournalType.Trust && transaction.TransactionType == (short)TransactionType.Receipt) || (transaction.Journal.JournalType == (short)JournalType.Office && AccountingConfig.PreventOfficeCreditBalances))
                {
                    // The check runs only for trust receipts, or for office journals when
                    // PreventOfficeCreditBalances is set. Per matter, credits count positive and
                    // debits negative, and entries with no matter are skipped; for example, a
                    // credit of 100 and a debit of 30 give a delta of 70.
                    var matterDeltas = transaction.LedgerEntries.Where(le => le.Matter != null).GroupBy(le => le.Matter.MatterID)
                        .ToDictionary(gp => gp.Key, gp => gp.Sum(le => (le.IsDebit ? -1 : 1) * le.Amount));
                    var matterIDs = matterDeltas.Keys.ToArray();
                    var criteria = new MatterSearchCriteria() { MatterIDs = matterIDs };

                    var summaryAmounts = new SummaryAmountType[] { SummaryAmountType.TrustBalance, SummaryAmountType.OfficeBalance };
                    // A page starting at 0 with size int.MaxValue asks for every matching summary
                    // in one page.
                    var pageInfo = new PageInfo(0, int.MaxValue);
                    var summaries = AccountingService.FindMatterAccountSummaries(criteria, summaryAmounts, pageInfo, false);

                    // Flags a matter when its trust total plus the delta is above zero; for
                    // example, a trust total of -100 with a delta of 150 gives 50.
                    var trustDebitList = summaries.Where(s => (s.SummaryAmounts[SummaryAmountType.TrustBalance].Total + matterDeltas[s.MatterID]) > 0)
                        .Select(s => string.Format("Reversing this receipt would leave matter {0} in debit.", s.Matter.MatterNumber));
                    result.AddRange(trustDebitList);

                    // Flags a matter when the negated office total minus the delta is above zero;
                    // for example, an office total of 20 with a delta of -50 gives 30.
                    var officeCreditList = summaries.Where(s => (-s.SummaryAmounts[SummaryAmountType.OfficeBalance].Total - matterDeltas[s.MatterID]) > 0)
                        .Select(s => string.Format("Reversing transaction for matter {0} will place the office balance in credit.", s.Matter.MatterNumber));
                    result.AddRange(officeCreditList);
                }

            }
            catch (Exception ex)
            {
                // Any failure, including a service error, is returned as a message, so the caller
                // gets a non-empty result instead of an exception.
                result.Add(ex.Message);
            }

            return result.ToArray();
        }
    }
}
