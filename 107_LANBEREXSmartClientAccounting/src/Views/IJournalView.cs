/*
 * Journal screen contract that is set to a JournalType and receives the formatted journals for its
 * lookup.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IJournalView
    {
        void SetJournalType(JournalType journalType);
        void UpdateLookupData(IList<FormattedJournal> journals);
    }
}
