/*
 * Fetches journals from the accounting service, wraps each in a FormattedJournal and pushes the
 * list to the view's lookup. The list is cached; view-ready loads it unfiltered only while no list
 * is cached, and LoadJournals replaces it.
 */
using System.Collections.Generic;
using System.ServiceModel;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface.Constants;
using JournalType = LANBEREX.Accounting.Interface.Constants.JournalType;
using System.Linq;
using SelbeRa.Accounting.Resources;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class PreparePaymentViewPresenter : BaseAccountingPresenter<IPreparePaymentView>
    {
        /// <summary>
        /// Null until the first load.
        /// </summary>
        IList<FormattedJournal> journals;

        public override void OnViewReady()
        {
            base.OnViewReady();
            if (journals == null)
                LoadJournals(null);
            // On a first load the view is updated twice, because LoadJournals already calls
            // OnUpdateLookUp.
            View.OnUpdateLookUp(journals);
        }

        public void LoadJournals(JournalType? journalType)
        {
            // A null journalType is passed straight to FindJournals.
            journals = AccountingService.FindJournals(journalType)
                    .Select(ja => new FormattedJournal(EntityTranslatorService.Translate<Journal>(ja)))
                    .ToList();
            View.OnUpdateLookUp(journals);
        }
    }
}
