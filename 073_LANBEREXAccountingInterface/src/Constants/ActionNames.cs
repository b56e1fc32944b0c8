/*
 * String identifiers for accounting actions, each of the form "O:Accounting." followed by a name.
 * Some carry an EnumInfo attribute whose first argument is a slash-separated path and whose second
 * is a short description; the rest are bare constants. Because these are const fields, their
 * values are copied into every referencing assembly at compile time, so a changed value reaches
 * callers only after they are rebuilt. A field can be renamed without changing the identifier it
 * carries, and several names already differ from their values.
 */
namespace LANBEREX.Accounting.Interface.Constants {
    using Infrastructure.Interface;

    /// <summary>
    /// Definition of names used for actions.
    /// </summary>
    public class ActionNames {
        /// <summary>
        /// The path places this action under Accounting; the second argument is its description
        /// text.
        /// </summary>
        [EnumInfo(@"Accounting/Manage Work Items", @"Manage fee entries and cost recoveries")]
        public const string ManageWorkItemEntries = "O:Accounting.ManageWorkItemEntries";
        /// <summary>
        /// Shares the Accounting path root with ManageWorkItemEntries above but carries its own
        /// identifier.
        /// </summary>
        [EnumInfo(@"Accounting/Work Item Prompt", @"Create a promt to enter a fee entry or a cost recovery")]
        public const string CreateWorkItemEntryPrompt = "O:Accounting.CreateWorkItemEntryPrompt";
        /// <summary>
        /// Unlike the other attributed actions, this path has no leading Accounting segment.
        /// </summary>
        [EnumInfo(@"Payment Request Prompt", @"Create a promt to enter a Payment Request data")]
        public const string CreatePaymentRequestPrompt = "O:Accounting.CreatePaymentRequestPrompt";
        [EnumInfo(@"Accounting/Prepare Deposit", @"Prepare bank deposit")]
        public const string PrepareBankDeposit = "O:Accounting.PrepareBankDeposit";
        
        /// <summary>
        /// IssueStatement and OpenInvoice have no EnumInfo attribute, so only their identifier
        /// strings are defined here.
        /// </summary>
        public const string IssueStatement = "O:Accounting.IssueStatement";
        public const string OpenInvoice = "O:Accounting.OpenInvoice";
        /// <summary>
        /// The invoicing actions share the Accounting/Invoicing path prefix in their attributes;
        /// ManageInvoices and FinaliseInvoice are the two tagged ones.
        /// </summary>
        [EnumInfo(@"Accounting/Invoicing/Manage Invoices", @"Manage invoices")]
        public const string ManageInvoices = "O:Accounting.ManageInvoices";

        /// <summary>
        /// IssueInvoice and FinaliseInvoice hold distinct identifiers, even though the
        /// FinaliseInvoice description reads Issue invoices.
        /// </summary>
        public const string IssueInvoice = "O:Accounting.IssueInvoice";

        [EnumInfo(@"Accounting/Invoicing/Finalise Invoice", @"Issue invoices")]
        public const string FinaliseInvoice = "O:Accounting.FinaliseInvoice";
        public const string PrintInvoice = "O:Accounting.PrintInvoice";
        public const string PrintCreditNote = "O:Accounting.PrintCreditNote";
        public const string DistributeInvoices = "O:Accounting.DistributeInvoices";

        /// <summary>
        /// Selection actions such as SelectInvoice, SelectSupplier and SelectDisbursement are plain
        /// constants with no attribute.
        /// </summary>
        public const string SelectInvoice = "O:Accounting.SelectInvoice";

        public const string SelectSupplier = "O:Accounting.SelectSupplier";

        public const string PrintMatterLedgerTransfer = "O:Accounting.PrintMatterLedgerTransfer";

        public const string CreateSupplier = "O:Accounting.CreateSupplier";

        public const string EditSupplier = "O:Accounting.EditSupplier";

        public const string ManageSupplier = "O:Accounting.ManageSupplier";
        public const string RecordPurchase = "O:Accounting.RecordPurchase";

        public const string EditPurchase = "O:Accounting.EditPurchase";

        public const string RecordSupplierCredit = "O:Accounting.RecordSupplierCredit";

        public const string AnticipateDisbursement = "O:Accounting.AnticipateDisbursement";

        public const string EditDisbursement = "O:Accounting.EditDisbursement";

        public const string ReverseTransaction = "O:Accounting.ReverseTransaction";

        public const string RecordTrustOfficeTransfer = "O:Accounting.RecordTrustOfficeTransfer";

        public const string MakeStatutoryTransfer = "O:Accounting.MakeStatutoryTransfer";

        public const string PayPurchases = "O:Accounting.PayPurchases";

        public const string SelectDisbursement = "O:Accounting.SelectDisbursement";

        public const string RecordTrustPayment = "O:Accounting.RecordTrustPayment";

        public const string RecordTrustReceipt = "O:Accounting.RecordTrustReceipt";

        public const string RecordOfficeReceipt = "O:Accounting.RecordOfficeReceipt";

        public const string RecordOfficePayment = "O:Accounting.RecordOfficePayment";

        public const string RecordTransaction = "O:Accounting.RecordTransaction";

        public const string ImportAccountBudgets = "O:Accounting.ImportAccountBudgets";

        /// <summary>
        /// The field name says Trust, but the identifier value is RunBankReconciliation, so code
        /// comparing strings must use that value.
        /// </summary>
        public const string RunTrustReconciliation = "O:Accounting.RunBankReconciliation";

        /// <summary>
        /// The value drops the Run prefix of the field name and becomes
        /// O:Accounting.ImportTrustBankTransactions.
        /// </summary>
        public const string RunImportTrustBankTransactions = "O:Accounting.ImportTrustBankTransactions";

        public const string RunOfficeReconciliation = "O:Accounting.RunOfficeReconciliation";

        /// <summary>
        /// As with the trust import, the identifier omits the Run prefix.
        /// </summary>
        public const string RunImportOfficeBankTransactions = "O:Accounting.ImportOfficeBankTransactions";

        public const string PrintOfficeCheques = "O:Accounting.PrintOfficeCheques";

        public const string PrintTrustCheques = "O:Accounting.PrintTrustCheques";

        public const string ManageDisbursements = "O:Accounting.ManageDisbursements";

        public const string RecordInterMatterTransfer = "O:Accounting.RecordInterMatterTransfer";

        public const string OpenOfficeJournalViewer = "O:Accounting.OpenOfficeJournalViewer";

        public const string OpenTransactionHistoryViewer = "O:Accounting.OpenTransactionHistoryViewer";

        public const string OpenTrustJournalViewer = "O:Accounting.OpenTrustJournalViewer";

        public const string ViewTransaction = "O:Accounting.ViewTransaction";

        /// <summary>
        /// The controlled money actions use the ControlledMoney wording in both field name and
        /// value.
        /// </summary>
        public const string CreateControlledMoneyAccount = "O:Accounting.CreateControlledMoneyAccount";

        public const string RecordControlledMoneyTransaction = "O:Accounting.RecordControlledMoneyTransaction";

        public const string PrintTransactionDocument = "O:Accounting.PrintTransactionDocument";

        public const string PrintMatterSummary = "O:Accounting.PrintMatterSummary";

        public const string PrintMatterPreBillReport = "O:Accounting.PrintMatterPreBillReport";

        public const string PrintCombinedLedgerSummary = "O:Accounting.PrintCombinedLedgerSummary";

        public const string PrintControlledMoneyTransactionRecord = "O:Accounting.PrintControlledMoneyTransactionRecord";

        public const string ManageJournals = "O:Accounting.ManageJournals";

        public const string ManageSafeCustodies = "O:Accounting.ManageSafeCustodies";

        public const string CreateChequeRequisition = "O:Accounting.CreateChequeRequisition";

        public const string ListChequeRequisition = "O:Accounting.ListChequeRequisition";

        public const string CreateLodgement = "O:Accounting.CreateLodgement";

        public const string ListLodgement = "O:Accounting.ListLodgement";

        /// <summary>
        /// The identifier says IssueChequeRequisitions rather than IssueCheques.
        /// </summary>
        public const string IssueCheques = "O:Accounting.IssueChequeRequisitions";

        /// <summary>
        /// Likewise, the value expands to IssueChequeRequisitionsForPurchases.
        /// </summary>
        public const string IssueChequesForPurchases = "O:Accounting.IssueChequeRequisitionsForPurchases";

        public const string RecordOpeningBalances = "O:Accounting.RecordOpeningBalances";

        public const string BulkPayment = "O:Accounting.BulkPayment";

        public const string OpenMatchedBankTransactionList = "O:Accounting.OpenMatchedBankTransactionList";

        public const string SetupApproval = "O:Accounting.SetupApproval";

        public const string ReviewApproval = "O:Accounting.ReviewApproval";

        public const string ShowApprovalHistory = "O:Accounting.ShowApprovalHistory";

        
        /// <summary>
        /// The approval actions from SetupApproval through RejectApprovable carry no EnumInfo
        /// attribute.
        /// </summary>
        public const string RejectApprovable = "O:Accounting.RejectApprovable";
    }
}
