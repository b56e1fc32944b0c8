/*
 * Contract whose one member asks a transaction history view to show a transaction by id.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ITransactionHistoryView
    {
        void ViewTransaction(long transactionId);
    }
}
