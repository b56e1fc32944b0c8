/*
 * Trust-to-office transfer event that sets the TrustToOfficeTransfer type and uses TransferTarget
 * as its payload, like the interest transfer event.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    public class TrustOfficeTransferEvent : AccountingEvent<TransferTarget>
    {
        public TrustOfficeTransferEvent() : base(AccountingEventType.TrustToOfficeTransfer)
        {      
        }
    }
}
