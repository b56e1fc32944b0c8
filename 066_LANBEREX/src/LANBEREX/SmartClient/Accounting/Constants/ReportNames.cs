namespace LANBEREX.SmartClient.Accounting.Constants
{
    /// <summary>
    /// This class defines the names of all reports used
    /// by the Accounting module.
    /// </summary>
    public class ReportNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.ReportNames
    {
        /// <summary>
        /// The name of the journal report
        /// </summary>
        public const string JournalReport = "report://LANBEREX.SmartClient.Accounting/JournalReport";

        /// <summary>
        /// Unlike JournalReport above, this report sits under Accounting/Report rather than
        /// LANBEREX.SmartClient.Accounting.
        /// </summary>
        public const string GeneralLedgerReport = "report://Accounting/Report/GeneralLedgerReport";

        /// <summary>
        /// The name of the invoice report.
        /// </summary>
        public const string InvoiceReport = "report://LANBEREX.SmartClient.Accounting/InvoiceReport";

        /// <summary>
        /// The name of the file note report.
        /// </summary>
        public const string FileNoteReport = "report://LANBEREX.SmartClient.Accounting/FileNoteReport";

        /// <summary>
        /// The name of the client statement report.
        /// </summary>
        public const string ClientStatementReport = "report://LANBEREX.SmartClient.Accounting/ClientStatement";

        public const string BankReconciliationReport = "report://LANBEREX.SmartClient.Accounting/BankReconciliationReport";

        public const string DepositSlip = "report://LANBEREX.SmartClient.Accounting/DepositSlip";

        /// <summary>
        /// The constant name and its path segment differ: the value ends in OfficeReceiptReport.
        /// </summary>
        public const string ReceiptNoteReport = "report://LANBEREX.SmartClient.Accounting/OfficeReceiptReport";

        public const string TrustReceiptReport = "report://LANBEREX.SmartClient.Accounting/TrustReceiptReport";

        public const string DormantTrustLedgersReport = "report://Accounting/Report/DormantTrustLedgersReport";

        public const string CashPaymentsReport = "report://Accounting/Report/CashPaymentsReport";

        public const string CashReceiptsReport = "report://Accounting/Report/CashReceiptsReport";

        public const string CashbookReport = "report://Accounting/Report/CashbookReport";

        public const string CashbookAnalysisReport = "report://Accounting/Report/CashbookAnalysisReport";

        public const string LedgerTransferReport = "report://Accounting/Report/LedgerTransferReport";
        
        public const string MatterLedgerTransferReport = "report://Accounting/Report/MatterLedgerTransferReport";

        /// <summary>
        /// From here most paths drop the Report segment and sit directly under Accounting.
        /// </summary>
        public const string MatterBillingPlanReport = "report://Accounting/MatterBillingPlanReport";
        public const string LedgerReport = "report://Accounting/LedgerReport";

        public const string TrustLedgerStatement = "report://Accounting/TrustLedgerStatement";

        public const string PaymentNoteReport = "report://Accounting/PaymentNoteReport";
        /// <summary>
        /// PaymentSignatureReportController passes this value to ConstructReport when it builds the
        /// payment signature report.
        /// </summary>
        public const string PaymentSignatureReport = "report://Accounting/PaymentSignatureReport";

        public const string PurchasePaymentNote = "report://Accounting/PurchasePaymentNote";

        public const string MatterAccountingReport = "report://Accounting/MatterAccountingReport";

        public const string MatterPreBillReport = "report://Accounting/MatterPreBillReport";

        public const string CombinedMatterLedgerReport = "report://Accounting/CombinedMatterLedgerReport";

        public const string TrustLedgerReport = "Trust Ledger Summary";
        public const string ControlledMoneyListingReport = "Controlled Money Listing";
        public const string InvestmentMoneyListingReport = "Investment Money Listing";
        public const string InvestmentControlReport = "report://Accounting/InvestmentControlReport";
        public const string ControlledMoneyLedgerReport = "Controlled Money Ledger";
        public const string ControlledMoneyReceiptReport = "report://Accounting/ControlledMoneyReceiptReport";
        public const string ControlledMoneyPaymentReport = "report://Accounting/ControlledMoneyPaymentReport";
        public const string TrustTransferListReport = "report://Accounting/TrustTransferListReport";
        public const string CreditNoteReport = "report://Accounting/CreditNoteReport";

        public const string CreditNoteIssuedReport = "report://Accounting/CreditNoteIssuedReport";

        public const string SupplierListReport = "report://Accounting/SupplierListReport";

        public const string TrustAuditReport = "report://Accounting/TrustAuditReport";
        public const string ChequeReport = "report://Accounting/ChequeReport";

        /// <summary>
        /// The requisition form, the lodgement form and the requisition list are identified as
        /// reports too, under the same Accounting path form.
        /// </summary>
        public const string ChequeRequisitionForm = "report://Accounting/ChequeRequisitionForm";
        public const string LodgementForm = "report://Accounting/LodgementForm";

        public const string ChequeRequisitionList = "report://Accounting/ChequeRequisitionList";

        public const string EmployeeTimeEntryReport = "report://Accounting/EmployeeTimeEntryReport";

        public const string UnpresentedChequesReport = "report://Accounting/UnpresentedChequesReport";
        public const string TrustOverdrawReport = "report://Accounting/TrustOverdrawReport";

    }
}
