/*
 * Declares the handler signature for events carrying UITransactionCommittedEventArgs.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
	using SelbeRa.SmartClient.Accounting.Interface.Events;

	public delegate void UITransactionCommittedEventHandler(object sender, UITransactionCommittedEventArgs e);
}
