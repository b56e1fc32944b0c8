/*
 * Contract for an opening-balances view whose single member receives division and journal lookups.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ISetOpeningBalancesView
    {
        void OnUpdateLookup(IList<FormattedAccountingDivision> divisions, IList<FormattedJournal> journals);
    }
}
