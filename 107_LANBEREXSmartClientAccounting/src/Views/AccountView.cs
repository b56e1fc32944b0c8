/*
 * Declares the handler signature for events whose payload is an IAccountingEvent wrapped in
 * EventArgs.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
	using LANBEREX.Accounting.Interface.AccountingEvents;
	using LANBEREX.Infrastructure.Interface.EventArgs;

	public delegate void TransactionAcceptedEventHandler(object sender, EventArgs<IAccountingEvent> e);
}
