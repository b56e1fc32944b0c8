/*
 * Contract for a reconciliation history view. It sets the journal and account, loads, and receives
 * reconciliations or journal entries through two UpdateData overloads.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IReconcileHistoryView
    {
        void SetContext(Journal journal, Account account);
        void LoadData();
        void UpdateData(IList<FormattedReconciliation> reconciliations);
        void UpdateData(IList<FormattedJournalEntry> journalEntries);
    }
}
