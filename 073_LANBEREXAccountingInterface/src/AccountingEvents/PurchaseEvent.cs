/*
 * Purchase event. It can be created blank or rebuilt from a stored record.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using LANBEREX.Accounting.Interface.Constants;
    using Infrastructure.Domain;

    public class PurchaseEvent : AccountingEvent<PurchaseEventData>
    {
        #region constructors
        public PurchaseEvent()
            : base(AccountingEventType.Purchase)
        {
        }

        /// <summary>
        /// this() sets the Purchase type on a blank record. LoadState then replaces that record
        /// with the given one and unpacks its payload.
        /// </summary>
        public PurchaseEvent(AccountingEvent eventInfo) : this()
        {
            LoadState(eventInfo);
        }
        #endregion
    }
}
