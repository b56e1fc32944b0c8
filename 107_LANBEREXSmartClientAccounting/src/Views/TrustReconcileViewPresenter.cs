using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Bank reconciliation: lists the journals of the chosen type and a journal's bank accounts, and
    /// hands the chosen account to the reconciliation pages.
    /// </summary>
    public class TrustReconcileViewPresenter : BaseAccountingPresenter<ITrustReconcileView>
    {
        private JournalType? journalType;

        public void SetContextJournalType(JournalType? journalType)
        {
            this.journalType = journalType;
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            View.UpdateLookUps(AccountingService.FindJournals(journalType)
                .Select(ja => new FormattedJournal(EntityTranslatorService.Translate<Journal>(ja)))
                .ToList());
        }

        public void SelectJournal(FormattedJournal journal)
        {
            View.UpdateLookUp(journal == null ? new Account[0] : journal.GetAccounts(AccountType.Cash).ToArray());
        }

        public void SelectAccount(FormattedJournal journal, Account account)
        {
            if (journal != null && account != null)
                View.LoadJournalEntries(journal.Inner, account);
        }
    }
}
