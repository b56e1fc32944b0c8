/*
 * Names the accounting smart parts as string constants, on top of those inherited from the
 * infrastructure SmartPartNames. Each value equals its field name except for
 * ClientAccountWorkItem.
 */
namespace LANBEREX.SmartClient.Accounting.Constants
{
    public class SmartPartNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.SmartPartNames
    {
        public const string OfficeJournalViewer = "OfficeJournalViewer";
        public const string TransactionHistoryViewer = "TransactionHistoryViewer";
        public const string TrustJournalViewer = "TrustJournalViewer";
        public const string BankTransactionViewer = "BankTransactionViewer";
        public const string SupplierDetailsTabView = "SupplierDetailsTabView";

        //client account
        public const string ClientAccountingView = "ClientAccountingView";
        /// <summary>
        /// The value is spelled ClientAccountingWorkItem, so any lookup must use that string.
        /// </summary>
        public const string ClientAccountWorkItem = "ClientAccountingWorkItem";
    }
}
