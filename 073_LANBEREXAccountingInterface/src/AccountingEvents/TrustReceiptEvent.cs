/*
 * Trust receipt event built on ReceiptEvent, which can be created empty or rebuilt from a stored
 * AccountingEvent state.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    public class TrustReceiptEvent : ReceiptEvent
    {       
         public TrustReceiptEvent() : base(AccountingEventType.TrustReceipt)
        {
        }

        /// <summary>
        /// Chaining to this() sets the TrustReceipt type before LoadState fills in the stored
        /// state.
        /// </summary>
        public TrustReceiptEvent(AccountingEvent state) : this()
        {
            LoadState(state);
        }

    }
}
