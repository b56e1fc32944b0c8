using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace SelbeRa.SmartClient.Accounting.Report.Constants
{
    /// <summary>
    /// String constant names for all the reports in this environment.
    /// </summary>
    public class ReportNames : LANBEREX.SmartClient.Accounting.Constants.ReportNames
    {
        public const string MatterSummaryReport = "report://Accounting/Report/MatterSummaryReport";

        public const string TrialBalanceReport = "report://Accounting/Report/TrialBalanceReport";

        public const string MatterBillingReport = "report://Accounting/Report/MatterBillingReport";

        public const string EmployeeWIPReport = "report://Accounting/EmployeeWIPReport";

        public const string TimesheetSummaryReport = "report://Accounting/TimesheetSummaryReport";

        public const string ChartOfAccounts = "report://Accounting/ChartOfAccounts";

        public const string AgedBillingReport = "report://Accounting/AgedBillingReport";

        public const string AgedDebtorsReport = "Aged Debtors";

        public const string AgedWIPReport = "report://Accounting/AgedWIPReport";

        public const string AgedCostRecoveriesReport = "report://Accounting/AgedCostRecoveriesReport";

        public const string AgedDisbursementsReport = "report://Accounting/AgedDisbursementsReport";

        public const string BudgetsOverviewReport = "report://Accounting/BudgetsOverviewReport";

        /// <summary>
        /// The field names here say Purchases while the paths say Disbursement. Callers receive the
        /// path strings, so renaming these fields does not change what they match.
        /// </summary>
        public const string PurchasesSummarisedReport = "report://Accounting/Report/DisbursementsSummarisedReport";

        public const string PurchasesPaymentReport = "report://Accounting/Report/DisbursementPaymentsReport";

        public const string PurchasesDetailsReport = "report://Accounting/Report/DisbursementDetailsReport";

        public const string DisbursementActionReport = "report://Accounting/Report/DisbursementActionReport";

        public const string DisbursementListReport = "report://Accounting/Report/DisbursementListReport";

        public const string InvoiceListReport = "report://Accounting/Report/InvoiceListReport";

        public const string InvoiceIssuedReport = "report://Accounting/Report/InvoiceIssuedReport";

        public const string InvoiceCollectionReport = "report://Accounting/Report/InvoiceCollectionReport";

        /// <summary>
        /// The true argument turns any use of this constant into a compile error rather than a
        /// warning, so it stays declared but cannot be used. Its path also differs from the
        /// EmployeeWIPReport value above.
        /// </summary>
        [System.Obsolete("Renamed to the more correctly titled Employee WIP Report", true)]
        public const string EmployeeContributionReport = "report://Accounting/Report/EmployeeContributionReport";

        public const string GSTSupplyListReport = "report://Accounting/Report/GSTSupplyListReport";

        public const string GSTAcquisitionListReport = "report://Accounting/Report/GSTAcquisitionListReport";

        public const string ConsolidatedTaxReport = "report://Accounting/Report/ConsolidatedTaxReport";

        public const string ProfitLossStatementReport = "report://Accounting/Report/ProfitLossStatementReport";
        
        public const string CostCentreAnalysisReport = "report://Accounting/Report/CostCentreAnalysisReport";

        /// <summary>
        /// The cube constants carry paths that do not echo their field names. For example,
        /// FeeAnalysisCube maps to FeeAnalysisReport and MatterSummaryCube to MatterAnalysisReport,
        /// so check the value before assuming which report a name refers to.
        /// </summary>
        public const string FeeAnalysisCube = "report://Accounting/Report/FeeAnalysisReport";

        public const string GeneralLedgerCube = "report://Accounting/Report/GeneralLedgerCube";

        public const string MatterSummaryCube = "report://Accounting/Report/MatterAnalysisReport";

        public const string AgingAnalysisCube = "report://Accounting/Report/AgingAnalysisReport";

        public const string WIPReport = "report://Accounting/Report/WIPReportReport";

        public const string WIPAuditReport = "report://Accounting/Report/WIPAuditReport";

        public const string StagedBillingReport = "report://Accounting/Report/StagedBillingReport";
        
        public const string MissingTimesheetReport = "report://Accounting/Report/MissingTimesheetReport";
        
        public const string SFPoReport = "report://Accounting/ReportSFPoReport";

        public const string BalanceSheetReport = "report://Accounting/BalanceSheetReport";

        public const string ExpensesSummaryReport = "report://Accounting/ExpensesSummaryReport";
        
        public const string AgedCreditorsReport = "report://Accounting/AgedCreditorsReport";
        
        public const string CashflowReport = "report://Accounting/CashflowReport";

        public const string CashflowProjectionReport = "report://Accounting/CashflowProjectionReport";

        public const string FeeEarnerReviewReport = "report://Accounting/FeeEarnerReviewReport";

        public const string FeeEarnerWIPReviewReport = "report://Accounting/FeeEarnerWIPReviewReport";

        public const string FeeEarnerFeeReviewReport = "report://Accounting/FeeEarnerFeeReviewReport";

        public const string FeeEarnerProfileReport = "report://Accounting/FeeEarnerProfileReport";

        public const string MatterProfitabilityReport = "report://Accounting/MatterProfitabilityReport";

        public const string TopClientsReport = "report://Accounting/TopClientsReport";

        public const string AnalysisReport = "report://Accounting/AnalysisReport";

        public const string ClientProfileReport = "report://Accounting/ClientProfileReport";

        public const string FeeEarnerWIPBillingCollectionReport = "report://Accounting/FeeEarnerWIPBillingCollectionReport";

        public const string ExportReport = "report://Accounting/ExportReport";

        public const string FeeEarnerPerformanceReport = "report://Accounting/FeeEarnerPerformanceReport";

        public const string FeeEarnerCollectionReport = "report://Accounting/FeeEarnerCollectionReport";

        public const string IntroducerReport = "report://Accounting/IntroducerReport";

        public const string MatterCategoryPerformanceReport = "report://Accounting/MatterCategoryPerformanceReport";

        /// <summary>
        /// Here too the field name and the path differ: ReferrerReport resolves to
        /// BusinessIntroducedReport.
        /// </summary>
        public const string ReferrerReport = "report://Accounting/BusinessIntroducedReport";

        public const string RecoveryRatesReport = "report://Accounting/RecoveryRatesReport";
        
        /// <summary>
        /// Members are independent constants with no ordering meaning, so a new report name can be
        /// added anywhere in the class.
        /// </summary>
        public const string ObjectPermissionReport = "report://Accounting/ObjectPermissionReport";

    }
}
