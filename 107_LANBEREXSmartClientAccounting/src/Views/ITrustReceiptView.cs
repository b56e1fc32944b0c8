/*
 * Trust receipt view contract on the record-receipt view. It adds a lookup call with a default
 * reason string and CreateReceipt overloads for a matter or an unallocated entry.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ITrustReceiptView : IRecordReceiptView
    {        
        void UpdateLookUps(IList<FormattedAccountingDivision> divisions, IList<FormattedJournal> journals, string defaultReason);
        FormattedJournalEntry CreateReceipt(FormattedMatter matter);
        FormattedJournalEntry CreateReceipt(UnallocatedEntry unallocatedEntry);
    }
}
