namespace IxmeVex.Accounting.Ireland.Client.Constants
{
    /// <summary>
    /// Registry URIs for the Irish reports. These values must match the names the reports are
    /// registered under, or creating the report fails to find them.
    /// </summary>
    public class ReportNames
    {
        /// <summary>
        /// Report URI for outsourced accounts.
        /// </summary>
        public const string OutsourceAgedDebtorsReport = "report://Accounting/Ireland/OutsourceAgedDebtorsReport";

        /// <summary>
        /// Report URI for the supplier creditor invoiced report.
        /// </summary>
        public const string SupplierCreditorInvoicedReport = "report://Accounting/Ireland/SupplierCreditorInvoicedReport";

        /// <summary>
        /// Report URI for the supplier creditor payment report.
        /// </summary>
        public const string SupplierCreditorPaidReport = "report://Accounting/Ireland/SupplierCreditorPaidReport";

        /// <summary>
        /// Report URI for the VAT control report.
        /// </summary>
        public const string VATControlReport = "report://Accounting/Ireland/VATControlReport";

        /// <summary>
        /// Report URI for the client matter debtors report.
        /// </summary>
        public const string ClientDebitBalancesReport = "report://Accounting/Ireland/ClientDebitBalancesReport";

        /// <summary>
        /// Credit Balances on the Office Report.
        /// </summary>
        public const string OutsourceCreditBalancesOnTheOfficeReport = "report://Accounting/Ireland/OutsourceCreditBalancesOnTheOffice";
        /// <summary>
        /// Report URI for the outsourced matter listing.
        /// </summary>
        public const string OutsourceMatterListingReport = "report://Accounting/Ireland/OutsourceMatterListingReport";

        #region Client Specific Reports

        /// <summary>
        /// Report URI for the high volume matter listing.
        /// </summary>
        public const string HighVolumeMatterListingReport = "report://Accounting/Ireland/HighVolumeMatterListingReport";

        /// <summary>
        /// Report URI for the matter summary.
        /// </summary>
        public const string MatterSummaryReport = "report://Accounting/Ireland/MatterSummaryReport";

        /// <summary>
        /// Report URI for the advanced matter summary.
        /// </summary>
        public const string AdvancedMatterSummaryReport = "report://Accounting/Ireland/AdvancedMatterSummaryReport";

        #endregion Client Specific Reports

        #region Control Reports

        /// <summary>
        /// Report URI for the system verification report.
        /// </summary>
        public const string SystemVerificationReport = "report://Accounting/Ireland/SystemVerificationReport";

        /// <summary>
        /// Report URI for the office control report.
        /// </summary>
        public const string OfficeControlReport = "report://Accounting/Ireland/OfficeControlReport";

        /// <summary>
        /// Report URI for the client control report.
        /// </summary>
        public const string ClientControlReport = "report://Accounting/Ireland/ClientControlReport";

        /// <summary>
        /// Report URI for the controlled monies control report.
        /// </summary>
        public const string ControlledMoniesControlReport = "report://Accounting/Ireland/ControlledMoniesControlReport";

        #endregion Control Reports

        /// <summary>
        /// Report URI for the consolidated ledger report.
        /// </summary>
        public const string ConsolidatedLedgerReport = "report://Accounting/Ireland/ConsolidatedLedgerReport";
        /// <summary>
        /// The consolidated ledger variant that combines credit and debit amounts.
        /// </summary>
        public const string ConsolidatedLedgerReportCreditDebitCombined = "report://Accounting/Ireland/ConsolidatedLedgerReportCreditDebitCombined";

        /// <summary>
        /// Report URI for the PI fees analysis.
        /// </summary>
        public const string PIFeesAnalysisReport = "report://Accounting/Ireland/PIFeesAnalysisReport";

        /// <summary>
        /// Report URI for the third party return.
        /// </summary>
        public const string ThirdPartyReturnReport = "report://Accounting/Ireland/ThirdPartyReturnReport";
    }
}
