/*
 * Unlink-disbursement event whose payload names the ledger entry to unlink by its LedgerEntryID.
 */
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    public class UnlinkDisbursementEvent : AccountingEvent<UnlinkDisbursementEventData>
    {        
        public UnlinkDisbursementEvent() : base(AccountingEventType.UnlinkDisbursement)
        {
        }
    }

    public class UnlinkDisbursementEventData
    {
        public long LedgerEntryID { get; set; }
    }
}
