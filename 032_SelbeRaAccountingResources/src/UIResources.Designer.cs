namespace SelbeRa.Accounting.Resources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class UIResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UIResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelbeRa.Accounting.Resources.UIResources", typeof(UIResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ActingPerson {
            get {
                return ResourceManager.GetString("ActingPerson", resourceCulture);
            }
        }
        
        public static string AgeRangeError {
            get {
                return ResourceManager.GetString("AgeRangeError", resourceCulture);
            }
        }
        
        public static string AssistingPerson {
            get {
                return ResourceManager.GetString("AssistingPerson", resourceCulture);
            }
        }
        
        public static string BankAccountInsufficientFundsQuestion {
            get {
                return ResourceManager.GetString("BankAccountInsufficientFundsQuestion", resourceCulture);
            }
        }
        
        public static string BankAccountInsufficientFundsWarning {
            get {
                return ResourceManager.GetString("BankAccountInsufficientFundsWarning", resourceCulture);
            }
        }
        
        public static string BankBSBCode {
            get {
                return ResourceManager.GetString("BankBSBCode", resourceCulture);
            }
        }
        
        public static string BankReconciliation {
            get {
                return ResourceManager.GetString("BankReconciliation", resourceCulture);
            }
        }
        
        public static string BankReconciliationVarianceWarning {
            get {
                return ResourceManager.GetString("BankReconciliationVarianceWarning", resourceCulture);
            }
        }
        
        public static string BatchSetWorkItemEntryRateQuestion {
            get {
                return ResourceManager.GetString("BatchSetWorkItemEntryRateQuestion", resourceCulture);
            }
        }
        
        public static string BSBCode {
            get {
                return ResourceManager.GetString("BSBCode", resourceCulture);
            }
        }
        
        public static string CancelDraftInvoiceWarningPrompt {
            get {
                return ResourceManager.GetString("CancelDraftInvoiceWarningPrompt", resourceCulture);
            }
        }
        
        public static string CancelInvoice {
            get {
                return ResourceManager.GetString("CancelInvoice", resourceCulture);
            }
        }
        
        public static string CancelInvoiceCannotCancelCancelledWarning {
            get {
                return ResourceManager.GetString("CancelInvoiceCannotCancelCancelledWarning", resourceCulture);
            }
        }
        
        public static string CancelInvoiceCannotCancelErrorNotice {
            get {
                return ResourceManager.GetString("CancelInvoiceCannotCancelErrorNotice", resourceCulture);
            }
        }
        
        public static string CancelInvoiceErrorResponse {
            get {
                return ResourceManager.GetString("CancelInvoiceErrorResponse", resourceCulture);
            }
        }
        
        public static string CancelInvoiceHasPaymentWarning {
            get {
                return ResourceManager.GetString("CancelInvoiceHasPaymentWarning", resourceCulture);
            }
        }
        
        public static string CancelInvoiceReturnToBillableNotice {
            get {
                return ResourceManager.GetString("CancelInvoiceReturnToBillableNotice", resourceCulture);
            }
        }
        
        public static string CancelInvoiceWarningPrompt {
            get {
                return ResourceManager.GetString("CancelInvoiceWarningPrompt", resourceCulture);
            }
        }
        
        public static string ChequeRequisitionExistingADOfficePayment {
            get {
                return ResourceManager.GetString("ChequeRequisitionExistingADOfficePayment", resourceCulture);
            }
        }
        
        public static string ChequeRequisitionExistingADTrustPayment {
            get {
                return ResourceManager.GetString("ChequeRequisitionExistingADTrustPayment", resourceCulture);
            }
        }
        
        public static string ChequeRequisitionInstructions {
            get {
                return ResourceManager.GetString("ChequeRequisitionInstructions", resourceCulture);
            }
        }
        
        public static string ChequeRequisitionMatterDisbursement {
            get {
                return ResourceManager.GetString("ChequeRequisitionMatterDisbursement", resourceCulture);
            }
        }
        
        public static string ChequeRequisitionMatterDisbursementPurchase {
            get {
                return ResourceManager.GetString("ChequeRequisitionMatterDisbursementPurchase", resourceCulture);
            }
        }
        
        public static string ChequeRequisitionNotificationTitle {
            get {
                return ResourceManager.GetString("ChequeRequisitionNotificationTitle", resourceCulture);
            }
        }
        
        public static string ChequeRequisitionOfficeExpense {
            get {
                return ResourceManager.GetString("ChequeRequisitionOfficeExpense", resourceCulture);
            }
        }
        
        public static string ChequeRequisitionOfficeExpensePurchase {
            get {
                return ResourceManager.GetString("ChequeRequisitionOfficeExpensePurchase", resourceCulture);
            }
        }
        
        public static string ChequeRequisitionOfficeLedger {
            get {
                return ResourceManager.GetString("ChequeRequisitionOfficeLedger", resourceCulture);
            }
        }
        
        public static string ChequeRequisitionTrustLedger {
            get {
                return ResourceManager.GetString("ChequeRequisitionTrustLedger", resourceCulture);
            }
        }
        
        public static string ClearedTrustBalance {
            get {
                return ResourceManager.GetString("ClearedTrustBalance", resourceCulture);
            }
        }
        
        public static string ClientAccountInsufficientFundsError {
            get {
                return ResourceManager.GetString("ClientAccountInsufficientFundsError", resourceCulture);
            }
        }
        
        public static string ClientPartner {
            get {
                return ResourceManager.GetString("ClientPartner", resourceCulture);
            }
        }
        
        public static string CombinedBalance {
            get {
                return ResourceManager.GetString("CombinedBalance", resourceCulture);
            }
        }
        
        public static string ConsolidatedTaxReport {
            get {
                return ResourceManager.GetString("ConsolidatedTaxReport", resourceCulture);
            }
        }
        
        public static string ControlledMoneyLedgerInsufficientFundsQuestion {
            get {
                return ResourceManager.GetString("ControlledMoneyLedgerInsufficientFundsQuestion", resourceCulture);
            }
        }
        
        public static string ControlledMonies {
            get {
                return ResourceManager.GetString("ControlledMonies", resourceCulture);
            }
        }
        
        public static string ControlledMoniesAccount {
            get {
                return ResourceManager.GetString("ControlledMoniesAccount", resourceCulture);
            }
        }
        
        public static string ControlledMoniesBalance {
            get {
                return ResourceManager.GetString("ControlledMoniesBalance", resourceCulture);
            }
        }
        
        public static string ControlledMoniesBSBCode {
            get {
                return ResourceManager.GetString("ControlledMoniesBSBCode", resourceCulture);
            }
        }
        
        public static string ControlledMoniesEditAccount {
            get {
                return ResourceManager.GetString("ControlledMoniesEditAccount", resourceCulture);
            }
        }
        
        public static string ControlledMoniesLedger {
            get {
                return ResourceManager.GetString("ControlledMoniesLedger", resourceCulture);
            }
        }
        
        public static string ControlledMoniesNewAccount {
            get {
                return ResourceManager.GetString("ControlledMoniesNewAccount", resourceCulture);
            }
        }
        
        public static string ControlledMoniesNewTransaction {
            get {
                return ResourceManager.GetString("ControlledMoniesNewTransaction", resourceCulture);
            }
        }
        
        public static string ControlledMoniesStatement {
            get {
                return ResourceManager.GetString("ControlledMoniesStatement", resourceCulture);
            }
        }
        
        public static string CountyCode {
            get {
                return ResourceManager.GetString("CountyCode", resourceCulture);
            }
        }
        
        public static string CreditNote {
            get {
                return ResourceManager.GetString("CreditNote", resourceCulture);
            }
        }
        
        public static string CreditNoteReference {
            get {
                return ResourceManager.GetString("CreditNoteReference", resourceCulture);
            }
        }
        
        public static string CurrencyAmount {
            get {
                return ResourceManager.GetString("CurrencyAmount", resourceCulture);
            }
        }
        
        public static string CurrencyAmountSingular {
            get {
                return ResourceManager.GetString("CurrencyAmountSingular", resourceCulture);
            }
        }
        
        public static string CurrencyCents {
            get {
                return ResourceManager.GetString("CurrencyCents", resourceCulture);
            }
        }
        
        public static string CurrencyCentsSingular {
            get {
                return ResourceManager.GetString("CurrencyCentsSingular", resourceCulture);
            }
        }
        
        public static string DebtorBalance {
            get {
                return ResourceManager.GetString("DebtorBalance", resourceCulture);
            }
        }
        
        public static string DepositFromTrust {
            get {
                return ResourceManager.GetString("DepositFromTrust", resourceCulture);
            }
        }
        
        public static string DormantTrustLedgersReport {
            get {
                return ResourceManager.GetString("DormantTrustLedgersReport", resourceCulture);
            }
        }
        
        public static string FileNote {
            get {
                return ResourceManager.GetString("FileNote", resourceCulture);
            }
        }
        
        public static string HasAnyBalance {
            get {
                return ResourceManager.GetString("HasAnyBalance", resourceCulture);
            }
        }
        
        public static string HasCreditOfficeBalance {
            get {
                return ResourceManager.GetString("HasCreditOfficeBalance", resourceCulture);
            }
        }
        
        public static string HasDebitTrustBalance {
            get {
                return ResourceManager.GetString("HasDebitTrustBalance", resourceCulture);
            }
        }
        
        public static string HasNonZeroOfficeBalance {
            get {
                return ResourceManager.GetString("HasNonZeroOfficeBalance", resourceCulture);
            }
        }
        
        public static string HasNonZeroTrustBalance {
            get {
                return ResourceManager.GetString("HasNonZeroTrustBalance", resourceCulture);
            }
        }
        
        public static string HasWipOrDisbursementBalance {
            get {
                return ResourceManager.GetString("HasWipOrDisbursementBalance", resourceCulture);
            }
        }
        
        public static string ImportBankTransactions {
            get {
                return ResourceManager.GetString("ImportBankTransactions", resourceCulture);
            }
        }
        
        public static string InterestTrustTransfer {
            get {
                return ResourceManager.GetString("InterestTrustTransfer", resourceCulture);
            }
        }
        
        public static string InvalidAllocationTarget {
            get {
                return ResourceManager.GetString("InvalidAllocationTarget", resourceCulture);
            }
        }
        
        public static string InvoiceNumber {
            get {
                return ResourceManager.GetString("InvoiceNumber", resourceCulture);
            }
        }
        
        public static string IssueTrustStatement {
            get {
                return ResourceManager.GetString("IssueTrustStatement", resourceCulture);
            }
        }
        
        public static string LastTrustLedgerActivity {
            get {
                return ResourceManager.GetString("LastTrustLedgerActivity", resourceCulture);
            }
        }
        
        public static string LastTrustStatementSent {
            get {
                return ResourceManager.GetString("LastTrustStatementSent", resourceCulture);
            }
        }
        
        public static string MatterDisbursement {
            get {
                return ResourceManager.GetString("MatterDisbursement", resourceCulture);
            }
        }
        
        public static string MatterFunds {
            get {
                return ResourceManager.GetString("MatterFunds", resourceCulture);
            }
        }
        
        public static string OfficeAccount {
            get {
                return ResourceManager.GetString("OfficeAccount", resourceCulture);
            }
        }
        
        public static string OfficeAccountLedger {
            get {
                return ResourceManager.GetString("OfficeAccountLedger", resourceCulture);
            }
        }
        
        public static string OfficeBalance {
            get {
                return ResourceManager.GetString("OfficeBalance", resourceCulture);
            }
        }
        
        public static string OfficeExpense {
            get {
                return ResourceManager.GetString("OfficeExpense", resourceCulture);
            }
        }
        
        public static string OfficeJournal {
            get {
                return ResourceManager.GetString("OfficeJournal", resourceCulture);
            }
        }
        
        public static string OfficeLedgerInsufficientFundsQuestion {
            get {
                return ResourceManager.GetString("OfficeLedgerInsufficientFundsQuestion", resourceCulture);
            }
        }
        
        public static string OfficeLedgerInsufficientFundsWarning {
            get {
                return ResourceManager.GetString("OfficeLedgerInsufficientFundsWarning", resourceCulture);
            }
        }
        
        public static string OfficePayment {
            get {
                return ResourceManager.GetString("OfficePayment", resourceCulture);
            }
        }
        
        public static string OfficePaymentNote {
            get {
                return ResourceManager.GetString("OfficePaymentNote", resourceCulture);
            }
        }
        
        public static string OfficeReceipt {
            get {
                return ResourceManager.GetString("OfficeReceipt", resourceCulture);
            }
        }
        
        public static string OfficeReceiptNote {
            get {
                return ResourceManager.GetString("OfficeReceiptNote", resourceCulture);
            }
        }
        
        public static string OfficeToTrust {
            get {
                return ResourceManager.GetString("OfficeToTrust", resourceCulture);
            }
        }
        
        public static string OfficeToTrustTransferList {
            get {
                return ResourceManager.GetString("OfficeToTrustTransferList", resourceCulture);
            }
        }
        
        public static string OpeningTrustBalanceInstruction {
            get {
                return ResourceManager.GetString("OpeningTrustBalanceInstruction", resourceCulture);
            }
        }
        
        public static string PaymentMarkedAsCleared {
            get {
                return ResourceManager.GetString("PaymentMarkedAsCleared", resourceCulture);
            }
        }
        
        public static string Purchase {
            get {
                return ResourceManager.GetString("Purchase", resourceCulture);
            }
        }
        
        public static string RecordOfficePayment {
            get {
                return ResourceManager.GetString("RecordOfficePayment", resourceCulture);
            }
        }
        
        public static string RecordPurchaseInstructions {
            get {
                return ResourceManager.GetString("RecordPurchaseInstructions", resourceCulture);
            }
        }
        
        public static string RecordTrustPayment {
            get {
                return ResourceManager.GetString("RecordTrustPayment", resourceCulture);
            }
        }
        
        public static string RecordTrustReceipt {
            get {
                return ResourceManager.GetString("RecordTrustReceipt", resourceCulture);
            }
        }
        
        public static string RequestTrustDeposit {
            get {
                return ResourceManager.GetString("RequestTrustDeposit", resourceCulture);
            }
        }
        
        public static string ResponsiblePerson {
            get {
                return ResourceManager.GetString("ResponsiblePerson", resourceCulture);
            }
        }
        
        public static string SupplierAccountLedger {
            get {
                return ResourceManager.GetString("SupplierAccountLedger", resourceCulture);
            }
        }
        
        public static string SupplierCreditNoteInstructions {
            get {
                return ResourceManager.GetString("SupplierCreditNoteInstructions", resourceCulture);
            }
        }
        
        public static string TaxFileNumber {
            get {
                return ResourceManager.GetString("TaxFileNumber", resourceCulture);
            }
        }
        
        public static string TransactionView {
            get {
                return ResourceManager.GetString("TransactionView", resourceCulture);
            }
        }
        
        public static string TrustAccount {
            get {
                return ResourceManager.GetString("TrustAccount", resourceCulture);
            }
        }
        
        public static string TrustAccountBalance {
            get {
                return ResourceManager.GetString("TrustAccountBalance", resourceCulture);
            }
        }
        
        public static string TrustAccountLedger {
            get {
                return ResourceManager.GetString("TrustAccountLedger", resourceCulture);
            }
        }
        
        public static string TrustAuditReport {
            get {
                return ResourceManager.GetString("TrustAuditReport", resourceCulture);
            }
        }
        
        public static string TrustAvailableBalance {
            get {
                return ResourceManager.GetString("TrustAvailableBalance", resourceCulture);
            }
        }
        
        public static string TrustBalance {
            get {
                return ResourceManager.GetString("TrustBalance", resourceCulture);
            }
        }
        
        public static string TrustBankReconciliation {
            get {
                return ResourceManager.GetString("TrustBankReconciliation", resourceCulture);
            }
        }
        
        public static string TrustDepositRequestInfo {
            get {
                return ResourceManager.GetString("TrustDepositRequestInfo", resourceCulture);
            }
        }
        
        public static string TrustFunds {
            get {
                return ResourceManager.GetString("TrustFunds", resourceCulture);
            }
        }
        
        public static string TrustInterest {
            get {
                return ResourceManager.GetString("TrustInterest", resourceCulture);
            }
        }
        
        public static string TrustInterestAccrue {
            get {
                return ResourceManager.GetString("TrustInterestAccrue", resourceCulture);
            }
        }
        
        public static string TrustInterestAccrued {
            get {
                return ResourceManager.GetString("TrustInterestAccrued", resourceCulture);
            }
        }
        
        public static string TrustInterestPaid {
            get {
                return ResourceManager.GetString("TrustInterestPaid", resourceCulture);
            }
        }
        
        public static string TrustInterestPayable {
            get {
                return ResourceManager.GetString("TrustInterestPayable", resourceCulture);
            }
        }
        
        public static string TrustJournal {
            get {
                return ResourceManager.GetString("TrustJournal", resourceCulture);
            }
        }
        
        public static string TrustLedger {
            get {
                return ResourceManager.GetString("TrustLedger", resourceCulture);
            }
        }
        
        public static string TrustLedgerInsufficientFundsError {
            get {
                return ResourceManager.GetString("TrustLedgerInsufficientFundsError", resourceCulture);
            }
        }
        
        public static string TrustLedgerInsufficientFundsQuestion {
            get {
                return ResourceManager.GetString("TrustLedgerInsufficientFundsQuestion", resourceCulture);
            }
        }
        
        public static string TrustLedgerInsufficientFundsWarning {
            get {
                return ResourceManager.GetString("TrustLedgerInsufficientFundsWarning", resourceCulture);
            }
        }
        
        public static string TrustLedgerInsufficientNonProtectedFundsWarning {
            get {
                return ResourceManager.GetString("TrustLedgerInsufficientNonProtectedFundsWarning", resourceCulture);
            }
        }
        
        public static string TrustLedgerInsufficientNonRetainedFundsWarning {
            get {
                return ResourceManager.GetString("TrustLedgerInsufficientNonRetainedFundsWarning", resourceCulture);
            }
        }
        
        public static string TrustLedgers {
            get {
                return ResourceManager.GetString("TrustLedgers", resourceCulture);
            }
        }
        
        public static string TrustOfficeTransfer {
            get {
                return ResourceManager.GetString("TrustOfficeTransfer", resourceCulture);
            }
        }
        
        public static string TrustOfficeTransferInstructions {
            get {
                return ResourceManager.GetString("TrustOfficeTransferInstructions", resourceCulture);
            }
        }
        
        public static string TrustOfficeTransferList {
            get {
                return ResourceManager.GetString("TrustOfficeTransferList", resourceCulture);
            }
        }
        
        public static string TrustOverdrawReport {
            get {
                return ResourceManager.GetString("TrustOverdrawReport", resourceCulture);
            }
        }
        
        public static string TrustPayment {
            get {
                return ResourceManager.GetString("TrustPayment", resourceCulture);
            }
        }
        
        public static string TrustPaymentNote {
            get {
                return ResourceManager.GetString("TrustPaymentNote", resourceCulture);
            }
        }
        
        public static string TrustPaymentReason {
            get {
                return ResourceManager.GetString("TrustPaymentReason", resourceCulture);
            }
        }
        
        public static string TrustPaymentTitle {
            get {
                return ResourceManager.GetString("TrustPaymentTitle", resourceCulture);
            }
        }
        
        public static string TrustProtectedAmount {
            get {
                return ResourceManager.GetString("TrustProtectedAmount", resourceCulture);
            }
        }
        
        public static string TrustReceipt {
            get {
                return ResourceManager.GetString("TrustReceipt", resourceCulture);
            }
        }
        
        public static string TrustReceiptMemo {
            get {
                return ResourceManager.GetString("TrustReceiptMemo", resourceCulture);
            }
        }
        
        public static string TrustReceiptNote {
            get {
                return ResourceManager.GetString("TrustReceiptNote", resourceCulture);
            }
        }
        
        public static string TrustReceiptReason {
            get {
                return ResourceManager.GetString("TrustReceiptReason", resourceCulture);
            }
        }
        
        public static string TrustReceiptTitle {
            get {
                return ResourceManager.GetString("TrustReceiptTitle", resourceCulture);
            }
        }
        
        public static string TrustSetProtectedAmount {
            get {
                return ResourceManager.GetString("TrustSetProtectedAmount", resourceCulture);
            }
        }
        
        public static string TrustSetProtectedAmountInfo {
            get {
                return ResourceManager.GetString("TrustSetProtectedAmountInfo", resourceCulture);
            }
        }
        
        public static string TrustStatement {
            get {
                return ResourceManager.GetString("TrustStatement", resourceCulture);
            }
        }
        
        public static string TrustToOffice {
            get {
                return ResourceManager.GetString("TrustToOffice", resourceCulture);
            }
        }
        
        public static string TrustToOfficeTransferList {
            get {
                return ResourceManager.GetString("TrustToOfficeTransferList", resourceCulture);
            }
        }
        
        public static string TrustTrialBalance {
            get {
                return ResourceManager.GetString("TrustTrialBalance", resourceCulture);
            }
        }
        
        public static string UnpresentedCheques {
            get {
                return ResourceManager.GetString("UnpresentedCheques", resourceCulture);
            }
        }
        
        public static string ViewTrustJournal {
            get {
                return ResourceManager.GetString("ViewTrustJournal", resourceCulture);
            }
        }
        
        public static string WithdrawalToTrust {
            get {
                return ResourceManager.GetString("WithdrawalToTrust", resourceCulture);
            }
        }
        
        public static string WriteOff {
            get {
                return ResourceManager.GetString("WriteOff", resourceCulture);
            }
        }
    }
}
