/*
 * Fills the view's journal lookup once the view is ready, filtered by an optional journal type.
 */
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class PrepareBankDepositPresenter : BaseAccountingPresenter<IPrepareBankDepositView>
    {
        /// <summary>
        /// Stays null, and is passed to FindJournals as null, unless SetContextMode is called
        /// first.
        /// </summary>
        JournalType? journalType = null;
        
        public override void OnViewReady()
        {
            base.OnViewReady();
            LoadJournals();
        }

        public override void OnCloseView()
        {
            base.CloseView();
        }

        private void LoadJournals()
        {
            var journals = AccountingService.FindJournals(journalType)
                .Select(ja => new FormattedJournal(EntityTranslatorService.Translate<Journal>(ja))).ToList();

            View.UpdateLookUp(journals);
        }

        /// <summary>
        /// Has an effect only if called before OnViewReady, because LoadJournals reads journalType
        /// only at that point.
        /// </summary>
        public void SetContextMode(JournalType journalType)
        {
            this.journalType = journalType;
        }
    }
}
