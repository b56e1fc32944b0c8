/*
 * Declares accounting event topic identifiers as string constants, and each value starts with
 * 'Accounting.'. The class derives from the accounting interface EventTopicNames, so the inherited
 * topics can also be reached through this type. Publishers and subscribers match on the string
 * value, which is compiled into callers because the fields are const. A few values differ from
 * their field names, so check the value before wiring a subscriber.
 */
namespace LANBEREX.SmartClient.Accounting.Constants
{
    public class EventTopicNames : LANBEREX.SmartClient.Accounting.Interface.Constants.EventTopicNames
    {
        //supplier
        public const string SupplierEditViewOpened = "Accounting.SupplierEditViewOpened";
        public const string SupplierEditSupplierChanged = "Accounting.SupplierEditSupplierChanged";
        public const string SupplierEditSupplierCommitted = "Accounting.SupplierEditSupplierCommitted";

        //office
        public const string TrustToOfficeTransferViewOpened = "Accounting.TrustToOfficeViewOpened";
        /// <summary>
        /// This topic pairs with the opened topic above. Both values read TrustToOffice without the
        /// word Transfer that appears in the field names.
        /// </summary>
        public const string TrustToOfficeTransferViewDisposed = "Accounting.TrustToOfficeViewDisposed";

        //matter
        public const string MatterEditAccountingMatterChanged = "Accounting.MatterEditAccountingMatterChanged";

        //client money maintenance
        public const string BankReconciliationCommitted = "Accounting.BankReconciliationCommitted";

        // WorkItemEntries      
        public const string WorkItemEntriesCommitted = "Accounting.WorkItemEntriesCommitted";

        //invoice user control
        public const string IssueInvoiceInvoiceCommitted = "Accounting.IssueInvoiceInvoiceCommitted";

        //transaction edit workitem
        public const string TransactionListContextMenuRequested = "Accounting.TransactionListContextMenuRequested";

        // service account edit
        public const string AccountEditViewOpened = "Accounting.AccountEditViewOpened";

        // interest rates setting view
        public const string InterestRatesSettingsViewOpened = "Accounting.InterestRatesSettingsViewOpened";
    }
}
