/*
 * Drives the trust statutory deposit view. When the view is ready, payment methods of the
 * trust-payment and refund types and the trust journals go to it as lookups. LoadTrustJournal
 * sends the held transaction with summaries of the journal's cash account and a chosen cash
 * account. Commit saves two opposite entries of one amount as a payment or deposit, then shows a
 * confirmation. The held transaction is dated at presenter construction and carries payment method
 * ID 2.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Library;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
	[SmartPart]
	public class TrustStatutoryDepositViewPresenter : BaseAccountingPresenter<ITrustStatutoryDepositView>
    {
        private FormattedTransaction transaction;

		public TrustStatutoryDepositViewPresenter()
        {
            // Created once, and this same instance is passed to the view on every LoadTrustJournal
            // call.
            transaction = new FormattedTransaction(new Transaction(){TransactionDate = DateTime.Now,Payment = new Payment(){PaymentMethodID = 2}});
        }

        /// <summary>
        /// Override the OnViewSet method to perform relevant class field initialization that requires access
        /// to the View property.
        /// </summary>
        protected override void OnViewSet()
        {
            base.OnViewSet();
        }

        /// <summary>
        /// Refresh data in the view.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();

            // refresh payment methods.
            var paymentMethods = AccountingService.FindPaymentMethods().Where(pm=>pm.PaymentMethodType == (short)PaymentMethodType.PaymentInTrust || pm.PaymentMethodType == (short)PaymentMethodType.Refund).ToList();

            // Trust journal aggregates from the service are translated to domain journals and then
            // wrapped as FormattedJournal for the lookup.
            var surcharges = AccountingService.FindJournals(JournalType.Trust).Select(ja=>EntityTranslatorService.Translate<Journal>(ja)).ToList();

            View.UpdateLookUp(surcharges.Select(jn=>new FormattedJournal(jn)).ToList(), paymentMethods);
        }

         // code to handle events from View
        public void OnViewClose()
        {
            CloseView();
        }

        public void LoadTrustJournal(FormattedJournal trustJournal, LANBEREX.Infrastructure.Domain.Account cashAccount)
        {
            EntityTranslatorService.Translate<Journal>(AccountingService.GetJournal(trustJournal.JournalID));

            // The cash account comes from the journal's inner data, then is fetched again from the
            // service by its ID.
            var bankAccount = AccountingService.GetAccount(trustJournal.Inner.GetAccount(AccountType.Cash).AccountID);

                  var ba = new FormattedAccountSummary(bankAccount);
            var cba = new FormattedAccountSummary(AccountingService.GetAccount(cashAccount.AccountID));


            View.UpdateData(transaction, ba, cba);
        }

		public void Commit(bool isWithdrawal, 
        FormattedJournal journal,
        LANBEREX.Infrastructure.Domain.Account account, 
        DateTime entryDate, 
        decimal amount,
        string memo,
        Payment paymentInfo)
		{
            // The debit side flips with isWithdrawal. A withdrawal debits the journal's cash
            // account (found by type) and credits the chosen account; a deposit does the reverse.
            // Both sides use the same amount, zero tax and tax code 1, so 500 gives a 500 debit
            // and a 500 credit.
            JournalEntryData[] entries = new[]
            {
                new JournalEntryData{ AccountType = AccountType.Cash, Amount = amount, Tax = decimal.Zero, TaxCode = 1, IsDebit = isWithdrawal},
                new JournalEntryData{ AccountID = account.AccountID,  Amount = amount, Tax = decimal.Zero, TaxCode = 1, IsDebit = !isWithdrawal},
            };

        var transactionType = isWithdrawal ? TransactionType.Payment : TransactionType.Deposit;
            // The first cash account on the journal supplies the counterparty name: its bank
            // account name when not null, otherwise its account name.
            var bankAccount = journal.GetAccounts(AccountType.Cash)
                .FirstOrDefault();




            AccountingService.SaveTransaction(
                journal.JournalID,
                divisionId: null,
                entryDate: entryDate,
                originalDate: entryDate,
                amount: amount,
                transactionType: transactionType,
                taxReportType: TaxReportType.Period,
                memo: memo,
                description: String.Empty,
                otherEntityName: bankAccount.BankAccountName ?? bankAccount.AccountName,
                otherEntityId: null,
                paymentInfo: EntityTranslatorService.Translate<PaymentData>(paymentInfo),
                journalEntries: entries);

                // Shown only after SaveTransaction returns; an exception from the save skips the
                // message.
                MessageBoxService.Show("Statutory deposit transaction recorded", "Statutory Deposit", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}


        /// <summary>
        /// Same translation of a service journal aggregate to a domain journal as used in
        /// OnViewReady.
        /// </summary>
        private Journal TranslateJournal(LANBEREX.WebService.ServiceContracts.DataTypes.JournalAggregate ja)
        {
            return EntityTranslatorService.Translate<Journal>(ja);
        }

    }
}
