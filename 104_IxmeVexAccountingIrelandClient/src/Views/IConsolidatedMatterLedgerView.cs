/*
 * Contract for a view showing a matter's consolidated ledger, which receives the matter, its
 * ledger entries and a summarised matter separately.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    public interface IConsolidatedMatterLedgerView
    {
        void UpdateView(FormattedAccountingMatter matter);

        void OnUpdateData(IList<UIMatterLedgerEntry> ledgerEntries);

        void OnUpdateData(SummarisedFormattedMatter summary);
    }
}
