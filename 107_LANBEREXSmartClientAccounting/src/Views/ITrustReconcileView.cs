/*
 * Contract for a reconciliation view. It takes an optional journal type context, loads entries for
 * a journal and account, and receives journal and cash account lookups.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ITrustReconcileView
    {
        void SetContextJournalType(JournalType? journalType);
        void LoadJournalEntries(Journal journal, Account account);
        /// <summary>
        /// Takes a concrete List rather than IList, unlike the other lookups here.
        /// </summary>
        void UpdateLookUps(List<FormattedJournal> list);
        void UpdateLookUp(IList<Account> cashAccounts);
    }
}
