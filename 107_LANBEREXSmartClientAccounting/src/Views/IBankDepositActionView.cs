/*
 * Deposit selection contract keyed by journal id and account id; it shows selectable receipts and
 * returns the chosen ones as journal entries.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IBankDepositActionView
    {
        void LoadData(long journalId, long accountId);
        void UpdateView(IList<SelectionJournalEntry> receipts);
        IList<FormattedJournalEntry> GetSelectedJournalEntries();
    }
}
