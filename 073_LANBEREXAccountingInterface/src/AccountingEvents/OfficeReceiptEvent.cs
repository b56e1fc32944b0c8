/*
 * Office receipt event built on ReceiptEvent. It can be created blank or rebuilt from a stored
 * record.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using LANBEREX.Accounting.Interface.Constants;
    using Infrastructure.Domain;

    public class OfficeReceiptEvent : ReceiptEvent
    {
        #region constructors
        public OfficeReceiptEvent()
            : base(AccountingEventType.OfficeReceipt)
        {
        }

        /// <summary>
        /// this() sets the OfficeReceipt type on a blank record. LoadState then swaps in the given
        /// record and rereads its payload.
        /// </summary>
        public OfficeReceiptEvent(AccountingEvent state)
            : this()
        {
            LoadState(state);
        }
        #endregion
    }
}
