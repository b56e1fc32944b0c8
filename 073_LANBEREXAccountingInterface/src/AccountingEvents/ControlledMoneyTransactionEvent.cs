/*
 * Controlled-money transaction event. It can be created blank or rebuilt from a stored record.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using LANBEREX.Accounting.Interface.Constants;
    using LANBEREX.Accounting.Interface.DataTypes;
    using LANBEREX.Infrastructure.Domain;

    public class ControlledMoneyTransactionEvent : AccountingEvent<ControlledMoneyTransactionEventData>
    {
        #region constructors
        public ControlledMoneyTransactionEvent()
            : base(AccountingEventType.ControlledMoneyTransaction)
        {
        }

        /// <summary>
        /// this() sets the event type on a blank record. LoadState then replaces that record with
        /// the stored one and unpacks its payload.
        /// </summary>
        public ControlledMoneyTransactionEvent(AccountingEvent state) : this()
        {
            LoadState(state);
        }
        #endregion
    }
}
