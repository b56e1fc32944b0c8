/*
 * Contract for a payment preparation view that loads by journal type and receives journal lookups.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IPreparePaymentView
    {
        void LoadData(JournalType journalType);
        void OnUpdateLookUp(IList<FormattedJournal> journals);
    }
}
