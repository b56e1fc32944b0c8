/*
 * Binds the BankDeposit event type to a BankDepositEventData payload held by the base event.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using LANBEREX.Accounting.Interface.Constants;

    public class BankDepositEvent : AccountingEvent<BankDepositEventData>
    {
        public BankDepositEvent()
            : base(AccountingEventType.BankDeposit)
        {
        }
    }
}
