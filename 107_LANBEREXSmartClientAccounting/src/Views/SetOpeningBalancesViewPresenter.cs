using System.Linq;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using SelbeRa.Accounting.Resources;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.UIElements;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class SetOpeningBalancesViewPresenter : BaseAccountingPresenter<ISetOpeningBalancesView>
    {
        protected override void OnViewSet()
        {
            base.OnViewSet();
        }

        public override void OnViewReady()
        {
            // The base runs first, so its ready handling is done before the lookups are fetched.
            base.OnViewReady();
            // Only entries of JournalType.General are loaded. Each one is translated into the
            // domain Journal before wrapping, and ToList runs the query once, so the view gets a
            // fixed list.
            var lstJournlas = AccountingService.FindJournals(LANBEREX.Accounting.Interface.Constants.JournalType.General).Select(ja => new FormattedJournal(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Journal>(ja))).ToList();
            var lstAccountingDivisions = AccountingService.FindAccountingDivisions().Select(dv => new FormattedAccountingDivision(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.AccountingDivision>(dv))).ToList();
            // Divisions come first and journals second, which is the parameter order
            // OnUpdateLookup takes.
            View.OnUpdateLookup(lstAccountingDivisions,lstJournlas);
        }
    }
}
