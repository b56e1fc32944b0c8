/*
 * Drives the bank deposit screen. It loads the unprocessed deposits for a journal and account,
 * shows them as selectable entries and saves a selection as a deposit slip. Commit sends the
 * chosen payments to the accounting service, turns the returned slip into a formatted slip and
 * reloads the list of unprocessed deposits. PrintAndCommit runs Commit first, then builds a
 * deposit slip report for the matching division and opens a print preview. The journal id and the
 * loaded entry list are kept in fields between calls.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class BankDepositActionViewPresenter : BaseAccountingPresenter<IBankDepositActionView>
    {

        private long journalId;
        private BindingList<SelectionJournalEntry> journalEntries;

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void OnViewClose()
        {
            CloseView();
        }

        /// <summary>
        /// The service call runs on a thread-pool task so the caller is not blocked; translation
        /// and the view update run after the await.
        /// </summary>
        public async Task LoadData(long journalId, long accountId)
        {
            this.journalId = journalId;
            AccountJournalEntriesAggregate result =
                await Task.Run(() =>
                {
                    var accountingSvc = AccountingService;
                    return accountingSvc.FindUnprocessedDeposits(journalId, accountId);
                });
            // Each returned entry is translated to a JournalEntry and wrapped for selection, and
            // an empty result gives an empty list.
            journalEntries = new BindingList<SelectionJournalEntry>(result.JournalEntries.Select(a => new SelectionJournalEntry(EntityTranslatorService.Translate<JournalEntry>(a))).ToList());
            View.UpdateView(journalEntries);
        }

        public FormattedDepositSlip Commit(long journalId, long accountId, string reference, DateTime depositDate, string memo, SelectionJournalEntry[] journalEntries)
        {
            // An empty or null reference is sent as null. Only the payment IDs of the selected
            // entries are passed, so an empty selection sends an empty array.
            var depositSlip = AccountingService.SaveDepositSlip(journalId, accountId,
                 string.IsNullOrEmpty(reference) ? null : reference,
                 depositDate,
                 memo,
                (from je in journalEntries
                 select je.Transaction.Payment.PaymentID).ToArray());
            // Before translation, each saved payment is rebuilt into an aggregate holding a cloned
            // Payment, and then paired with its ledger entries.
            var ret = new FormattedDepositSlip(EntityTranslatorService.Translate<DepositSlip>(depositSlip),
                new BindingList<UIDepositSlipPayment>(depositSlip.Payments
                    .Select(pay => new UIDepositSlipPayment(EntityTranslatorService.Translate<Payment>(new PaymentAggregate
                                                                                       {                                                                                           
                                                                                           Payment = pay.Payment.Clone(),
                                                                                           PaymentMethod = pay.PaymentMethod,
                                                                                           Transaction = pay.Transaction
                                                                                       }), pay.LedgerEntries))
                    .ToList()));
            LoadData(journalId, accountId);
            return ret;
        }

        public void PrintAndCommit(long journalId, long accountId, string reference, DateTime depositDate, string memo, SelectionJournalEntry[] journalEntries)
        {
            var depositSlip = Commit(journalId, accountId, reference, depositDate, memo, journalEntries);
            var reportContext = new ReportContext();
            // The division is the first one whose office or trust journal equals journalId. With
            // no match, FirstOrDefault yields the type's default value.
            var divisionId = AccountingService.FindAccountingDivisions()
                .Where(ad => ad.AccountingDivision.OfficeJournalID == journalId ||
                       ad.AccountingDivision.TrustJournalID == journalId)
                .Select(ad => ad.Division.DivisionID)
                .FirstOrDefault();
            reportContext.State["DivisionID"] = divisionId;
            var report = ReportRegistryService.CreateReport<DepositSlipReport>("report://LANBEREX.SmartClient.Accounting/DepositSlip", reportContext);
            report.SetData(depositSlip);
            PrintingService.ShowPrintPreview("Deposit Slip", report);
        }

    }
}
