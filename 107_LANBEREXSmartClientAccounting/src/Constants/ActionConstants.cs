/*
 * The action names are compile-time constants, so views and registrations share one spelling.
 * Because they are const, the values are copied into every assembly that uses them when it is
 * compiled, so changing one means rebuilding those callers.
 */
namespace LANBEREX.SmartClient.Accounting.Constants
{
    /// <summary>
    /// The names of the accounting actions the ledger views run, as ModuleActions registers them.
    /// </summary>
    public class ActionConstants
    {
        public const string RecordOfficeReceipt = "O:Accounting.RecordOfficeReceipt";
        public const string RecordOfficePayment = "O:Accounting.RecordOfficePayment";
        public const string RecordTrustReceipt = "O:Accounting.RecordTrustReceipt";
        public const string RecordTrustPayment = "O:Accounting.RecordTrustPayment";
        public const string RecordSupplierCredit = "O:Accounting.RecordSupplierCredit";
        public const string ReverseTransaction = "O:Accounting.ReverseTransaction";
        public const string ViewTransaction = "O:Accounting.ViewTransaction";
        public const string PrintInvoice = "O:Accounting.PrintInvoice";
        public const string PrintTransactionDocument = "O:Accounting.PrintTransactionDocument";
    }
}
