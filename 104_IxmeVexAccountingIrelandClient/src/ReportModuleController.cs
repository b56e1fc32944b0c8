/*
 * Registers this client's accounting reports with the report registry so they can be opened by
 * identifier and listed in the report browser. A single override fetches the registry service once
 * from the WorkItem. It then builds one ReportInfo per report: an identifier string, a display
 * name, browser visibility, an optional customisable flag, categories and a controller type. Each
 * ReportInfo goes to RegisterReport, with the report class as the generic argument. The shared
 * reportInfo variable gets a fresh instance before each entry's properties are set, so no settings
 * carry over. One entry depends on a configuration flag, and one is built with an object
 * initializer and no controller.
 */
using System;
using System.Collections.Generic;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.Controllers;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using SelbeRa.Accounting.Resources;
using CMS.Config;
using SelbeRa.SmartClient.Accounting.Report;
using SelbeRa.SmartClient.Accounting.Report.Constants;
using SelbeRa.SmartClient.Accounting.Report.Controllers;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using IxmeVex.Accounting.Ireland.Client.Reports;
using IxmeVex.Accounting.Ireland.Client.Reports.Controllers;

namespace IxmeVex.Accounting.Ireland.Client
{
    /// <summary>
    /// Extends the base accounting report module controller. It changes only which reports are
    /// registered, through the RegisterReports override below.
    /// </summary>
    public class ReportModuleController : SelbeRa.SmartClient.Accounting.Report.ModuleController
    {
        /// <summary>
        /// Runs the registrations in source order with no error handling. If a RegisterReport call
        /// throws, the method stops and no entry after it is registered. New entries can be
        /// appended anywhere, but any entry that depends on another being present must come after
        /// it.
        /// </summary>
        protected override void RegisterReports()
        {
            // This is the only service lookup. The registryService, registryService2 through
            // registryService40 locals all refer to this same instance, so every RegisterReport
            // call below goes to one registry.
            IReportRegistryService reportRegistryService = WorkItem.Services.Get<IReportRegistryService>();
            var registryService = reportRegistryService;
            // Identifiers follow no single pattern: some include a /Report/ segment and some do
            // not. Any code that opens a report by identifier must use the exact string passed
            // here. The identifiers in this method are all distinct from one another.
            ReportInfo reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Report/TrialBalanceReport");
            // Takes its display name from the UIResources resource class rather than a literal, as
            // the Consolidated Tax entry further down also does.
            reportInfo.DisplayName = UIResources.TrustTrialBalance;
            reportInfo.ShowInReportBrowser = true;
            // This entry sets only browser visibility, categories and controller. IsCustomisable
            // is not assigned, so it keeps whatever value ReportInfo gives it by default, as do
            // the other entries that omit it.
            reportInfo.Categories = new[]
            {
                "Office"
            };
            // The controller is stored as a Type, not an instance. The registry receives the type
            // and the report class separately, and the generic argument on the next line fixes
            // which report class this metadata belongs to.
            reportInfo.Controller = typeof(TrialBalanceReportController);
            registryService.RegisterReport<TrialBalanceReport>(reportInfo);


            // Like every numbered registryService local, this is only another name for
            // reportRegistryService. Reusing the shared reportInfo variable is possible because
            // the next line replaces it with a new ReportInfo.
            var registryService2 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Report/GeneralLedgerReport");
            reportInfo.DisplayName = "General Ledger Report";
            // Customisable entries in this method are General Ledger, Aged Billing, Budgets
            // Overview, Missing Timesheet, Cashbook Analysis, the Fee Earner WIP, Fees and
            // Performance reviews, WIP Billing Collection, Matter Category Performance,
            // Introducer, Business Introduced, Interest Calculation and Export.
            reportInfo.IsCustomisable = true;
            reportInfo.ShowInReportBrowser = true;
            // Gives two categories. The second comes from the display name of the
            // ReportCategoryNames member named "Trust", not from a literal. Chart of Accounts uses
            // the same pair, and every other category in this method is a string literal.
            reportInfo.Categories = new[]
            {
                "Office", EnumUtils.GetDisplayName<ReportCategoryNames>("Trust")
            };
            reportInfo.Controller = typeof(GeneralLedgerReportController);
            registryService2.RegisterReport<GeneralLedgerReport>(reportInfo);



            var registryService3 = reportRegistryService;
            // Sales is the most common category here. It is shared by Matter Billing, the aged
            // billing, debtors, WIP and disbursement reports, the invoice lists, WIP Report and
            // the Professional Indemnity fees analysis.
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Report/MatterBillingReport");
            reportInfo.DisplayName = "Matter Billing Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Sales"
            };
            reportInfo.Controller = typeof(MatterBillingReportController);
            registryService3.RegisterReport<MatterBillingReport>(reportInfo);

            var registryService4 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/EmployeeWIPReport");
            reportInfo.DisplayName = "Employee Contribution";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Performance"
            };
            reportInfo.Controller = typeof(EmployeeContributionReportController);
            // The generic argument names the report class registered under the identifier built
            // above. A rename of either class must keep this pairing.
            registryService4.RegisterReport<FeeEarnerWIPReport>(reportInfo);


            var registryService5 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/AgedBillingReport");
            reportInfo.DisplayName = "Aged Billing Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.IsCustomisable = true;
            reportInfo.Categories = new[]
            {
                "Sales"
            };
            reportInfo.Controller = typeof(AgedBillingReportController);
            registryService5.RegisterReport<AgedBillingReport>(reportInfo);

            var registryService6 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("Aged Debtors");
            reportInfo.DisplayName = "Aged Debtors Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Sales"
            };
            reportInfo.Controller = typeof(AgedDebtorsReportController);
            // Registers AgedDebtorsReport under the plain identifier above, with
            // AgedDebtorsReportController, in the Sales category.
            registryService6.RegisterReport<AgedDebtorsReport>(reportInfo);

            var registryService7 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/AgedWIPReport");
            reportInfo.DisplayName = "Aged WIP Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Sales"
            };
            reportInfo.Controller = typeof(AgedWIPReportController);
            registryService7.RegisterReport<AgedWIPReport>(reportInfo);

            var registryService8 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/AgedDisbursementsReport");
            reportInfo.DisplayName = "Aged Disbursements Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Sales"
            };
            reportInfo.Controller = typeof(AgedDisbursementsReportController);
            registryService8.RegisterReport<AgedDisbursementsReport>(reportInfo);

            var registryService9 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Report/DisbursementPaymentsReport");
            // The display name says Purchases, the identifier says Disbursement, and the
            // registered class is PayablesPaymentReport. All three name the same entry.
            reportInfo.DisplayName = "Purchases Payment Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Purchase"
            };
            // PurchasesReportController serves three entries: the Payables Payment, Payables
            // Summary and Payables Details reports. A change to that controller affects all three.
            reportInfo.Controller = typeof(PurchasesReportController);
            registryService9.RegisterReport<PayablesPaymentReport>(reportInfo);

            var registryService10 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Report/DisbursementsSummarisedReport");
            reportInfo.DisplayName = "Purchases Summary Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Purchase"
            };
            reportInfo.Controller = typeof(PurchasesReportController);
            // The second of the three entries sharing PurchasesReportController. Its identifier
            // uses DisbursementsSummarisedReport while the class is PayablesSummaryReport.
            registryService10.RegisterReport<PayablesSummaryReport>(reportInfo);


            var registryService11 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/BudgetsOverviewReport");
            reportInfo.DisplayName = "Budgets Overview Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.IsCustomisable = true;
            reportInfo.Categories = new[]
            {
                "Performance"
            };
            reportInfo.Controller = typeof(BudgetsOverviewReportController);
            // Budgets Overview is registered as customisable and filed under Performance.
            registryService11.RegisterReport<BudgetsOverviewReport>(reportInfo);

            var registryService12 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Report/DisbursementDetailsReport");
            reportInfo.DisplayName = "Purchases Details Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Purchase"
            };
            reportInfo.Controller = typeof(PurchasesReportController);
            // The third entry using PurchasesReportController. It is registered between the
            // Budgets Overview and Disbursement Action entries rather than next to the other two.
            registryService12.RegisterReport<PayablesDetailsReport>(reportInfo);

            var registryService13 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Report/DisbursementActionReport");
            reportInfo.DisplayName = "Disbursement Action Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Purchase"
            };
            reportInfo.Controller = typeof(DisbursementActionReportController);
            registryService13.RegisterReport<DisbursementActionReport>(reportInfo);

            var registryService14 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Report/DisbursementListReport");
            reportInfo.DisplayName = "Disbursement List Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Purchase"
            };
            reportInfo.Controller = typeof(DisbursementListReportController);
            registryService14.RegisterReport<DisbursementListReport>(reportInfo);


            var registryService15 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Report/InvoiceListReport");
            reportInfo.DisplayName = "Invoice List Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Sales"
            };
            reportInfo.Controller = typeof(InvoiceListReportController);
            registryService15.RegisterReport<InvoiceListReport>(reportInfo);

            // The setting is read once per call, with false as the fallback. When the key is
            // absent or false, the block is skipped and AdvancedInvoiceListReport is never
            // registered, so its identifier is not in the registry for that run. Changing the
            // setting takes effect the next time this method runs.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.reports.accounts.advancedinvoicelist.enabled", false))
            {
                var registryService16 = reportRegistryService;
                reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Report/AdvancedInvoiceListReport");
                // Only this display name states an output format. Apart from that, the entry is
                // set up like the plain Invoice List entry above it: Sales category, shown in the
                // browser, own controller.
                reportInfo.DisplayName = "Detailed Invoice List Report (Excel)";
                reportInfo.ShowInReportBrowser = true;
                reportInfo.Categories = new[]
                {
                    "Sales"
                };
                reportInfo.Controller = typeof(AdvancedInvoiceListReportController);
                registryService16.RegisterReport<AdvancedInvoiceListReport>(reportInfo);
            }

            var registryService17 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Report/ConsolidatedTaxReport");
            // Uses a resource string for the display name, like the Trial Balance entry at the
            // top.
            reportInfo.DisplayName = UIResources.ConsolidatedTaxReport;
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Office"
            };
            // The partial qualification Reports.Controllers resolves from this file's namespace to
            // IxmeVex.Accounting.Ireland.Client.Reports.Controllers. That binds this controller to
            // the client's own namespace, whatever same-named types the other using directives may
            // bring in.
            reportInfo.Controller = typeof(Reports.Controllers.ConsolidatedTaxReportController);
            registryService17.RegisterReport<ConsolidatedTaxReport>(reportInfo);


            var registryService18 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Report/ProfitLossStatementReport");
            // Profit & Loss Statement, Balance Sheet, Chart of Accounts, Trial Balance,
            // Consolidated Tax, Expenses Summary and Cashbook Analysis are the entries filed under
            // Office.
            reportInfo.DisplayName = "Profit & Loss Statement";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Office"
            };
            reportInfo.Controller = typeof(ProfitLossStatementReportController);
            registryService18.RegisterReport<ProfitLossStatementReport>(reportInfo);

            var registryService19 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/BalanceSheetReport");
            reportInfo.DisplayName = "Balance Sheet";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Office"
            };
            reportInfo.Controller = typeof(BalanceSheetReportController);
            registryService19.RegisterReport<BalanceSheetReport>(reportInfo);

            var registryService20 = reportRegistryService;
            // The identifier differs from the class name AccountChartReport and the controller
            // name AccountChartReportController. Only the string given here is used as the key.
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/ChartOfAccounts");
            reportInfo.DisplayName = "Chart of Accounts";
            reportInfo.ShowInReportBrowser = true;
            // Same two categories as General Ledger. A report can therefore appear under more than
            // one category; the array order here is Office first, then Trust.
            reportInfo.Categories = new[]
                { "Office", EnumUtils.GetDisplayName<ReportCategoryNames>("Trust") };
            reportInfo.Controller = typeof(AccountChartReportController);
            registryService20.RegisterReport<AccountChartReport>(reportInfo);
            
            var registryService21 = reportRegistryService;
            // The identifier repeats the word Report (WIPReportReport). It is a key and must be
            // matched verbatim.
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Report/WIPReportReport");
            reportInfo.DisplayName = "WIP Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Sales"
            };
            reportInfo.Controller = typeof(WIPReportController);
            registryService21.RegisterReport<WIPReport>(reportInfo);

            var registryService22 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Report/MissingTimesheetReport");
            reportInfo.DisplayName = "Missing Timesheet Report";
            reportInfo.ShowInReportBrowser = true;
            // Missing Timesheet is one of the customisable Performance entries.
            reportInfo.IsCustomisable = true;
            reportInfo.Categories = new[]
            {
                "Performance"
            };
            reportInfo.Controller = typeof(MissingTimesheetReportController);
            registryService22.RegisterReport<MissingTimesheetReport>(reportInfo);

            var registryService23 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/ExpensesSummaryReport");
            reportInfo.DisplayName = "Expenses Summary Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Office"
            };
            reportInfo.Controller = typeof(ExpensesSummaryReportController);
            // Expenses Summary is filed under Office, not Performance.
            registryService23.RegisterReport<ExpensesSummaryReport>(reportInfo);

            var registryService24 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/AgedCreditorsReport");
            reportInfo.DisplayName = "Aged Creditors Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Purchase"
            };
            reportInfo.Controller = typeof(AgedCreditorsReportController);
            // Aged Creditors and Historical Aged Creditors both go under Purchase, each with its
            // own controller.
            registryService24.RegisterReport<AgedCreditorsReport>(reportInfo);

            var registryService25 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/HistoricalAgedCreditorsReport");
            reportInfo.DisplayName = "Historical Aged Creditors Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Purchase"
            };
            reportInfo.Controller = typeof(HistoricalAgedCreditorsReportController);
            // The class name here is HistorialAgedCreditorsReport, spelled as it stands, while the
            // identifier and controller use Historical. References to the class must use this
            // spelling.
            registryService25.RegisterReport<HistorialAgedCreditorsReport>(reportInfo);

            // Unlike the other entries, this one is built with an object initializer and
            // registered without a local alias. It sets no Controller and no Categories, and it is
            // kept out of the report browser while being marked customisable. Whatever opens it
            // must do so by its identifier.
            reportRegistryService.RegisterReport<InterestCalculationReport>(
                new ReportInfo("report://Accounting/InterestCalculationReport")
                {
                    DisplayName = "Interest Calculation",
                    ShowInReportBrowser = false,
                    IsCustomisable = true
                });

            var registryService26 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Report/CashbookAnalysisReport");
            reportInfo.DisplayName = "Cashbook Analysis Report";
            reportInfo.ShowInReportBrowser = true;
            // Cashbook Analysis is the only customisable entry in the Office category.
            reportInfo.IsCustomisable = true;
            reportInfo.Categories = new[]
            {
                "Office"
            };
            reportInfo.Controller = typeof(CashbookAnalysisReportController);
            registryService26.RegisterReport<CashbookAnalysisReport>(reportInfo);

            var registryService27 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/TimesheetSummaryReport");
            reportInfo.DisplayName = "Timesheet Summary Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Performance"
            };
            reportInfo.Controller = typeof(TimesheetSummaryReportController);
            // Timesheet Summary is registered without IsCustomisable, unlike the neighbouring Fee
            // Earner WIP and Fees review entries.
            registryService27.RegisterReport<TimesheetSummaryReport>(reportInfo);

            var registryService28 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/FeeEarnerReviewReport");
            reportInfo.DisplayName = "Fee Earner Review Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Performance"
            };
            reportInfo.Controller = typeof(FeeEarnerReviewReportController);
            registryService28.RegisterReport<FeeEarnerReviewReport>(reportInfo);

            var registryService29 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/FeeEarnerWIPReviewReport");
            // The three Fee Earner review entries (review, WIP review, fees review) each have
            // their own identifier, class and controller. Only the WIP and fees reviews are
            // customisable.
            reportInfo.DisplayName = "Fee Earner WIP Review Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.IsCustomisable = true;
            reportInfo.Categories = new[]
            {
                "Performance"
            };
            reportInfo.Controller = typeof(FeeEarnerWIPReviewReportController);
            registryService29.RegisterReport<FeeEarnerWIPReviewReport>(reportInfo);

            var registryService30 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/FeeEarnerFeeReviewReport");
            reportInfo.DisplayName = "Fee Earner Fees Review Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.IsCustomisable = true;
            reportInfo.Categories = new[]
            {
                "Performance"
            };
            reportInfo.Controller = typeof(FeeEarnerFeeReviewReportController);
            registryService30.RegisterReport<FeeEarnerFeeReviewReport>(reportInfo);

            var registryService31 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/FeeEarnerProfileReport");
            // Fee Earner Profile is not customisable, while the Performance and review entries
            // around it mostly are.
            reportInfo.DisplayName = "Fee Earner Profile Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Performance"
            };
            reportInfo.Controller = typeof(FeeEarnerProfileReportController);
            registryService31.RegisterReport<FeeEarnerProfileReport>(reportInfo);

            var registryService32 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/MatterProfitabilityReport");
            reportInfo.DisplayName = "Matter Profitability Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Performance"
            };
            reportInfo.Controller = typeof(MatterProfitabilityReportController);
            registryService32.RegisterReport<MatterProfitabilityReport>(reportInfo);

            var registryService33 = reportRegistryService;
            // The identifier carries a FeeEarner prefix, but the display name, class and
            // controller do not, so search by the WIPBillingCollection part.
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/FeeEarnerWIPBillingCollectionReport");
            reportInfo.DisplayName = "WIP Billing Collection Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.IsCustomisable = true;
            reportInfo.Categories = new[]
            {
                "Performance"
            };
            reportInfo.Controller = typeof(WIPBillingCollectionReportController);
            // The next block follows with no blank line. It is still a separate entry: reportInfo
            // is replaced before any property is set.
            registryService33.RegisterReport<WIPBillingCollectionReport>(reportInfo);
            var registryService34 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/FeeEarnerPerformanceReport");
            reportInfo.DisplayName = "Fee Earner Performance Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.IsCustomisable = true;
            reportInfo.Categories = new[]
            {
                "Performance"
            };
            reportInfo.Controller = typeof(FeeEarnerPerformanceReportController);
            // Fee Earner Performance is registered as customisable in the Performance category.
            registryService34.RegisterReport<FeeEarnerPerformanceReport>(reportInfo);

            var registryService35 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/MatterCategoryPerformanceReport");
            reportInfo.DisplayName = "Matter Category Performance Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.IsCustomisable = true;
            reportInfo.Categories = new[]
            {
                "Performance"
            };
            reportInfo.Controller = typeof(MatterCategoryPerformanceReportController);
            // Matter Category Performance follows the same pattern: customisable, Performance, own
            // controller.
            registryService35.RegisterReport<MatterCategoryPerformanceReport>(reportInfo);

            var registryService36 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/IntroducerReport");
            reportInfo.DisplayName = "Introducer Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.IsCustomisable = true;
            reportInfo.Categories = new[]
            {
                "Performance"
            };
            reportInfo.Controller = typeof(IntroducerReportController);
            // Introducer Report shares its settings pattern with Business Introduced below:
            // customisable, Performance, own controller.
            registryService36.RegisterReport<IntroducerReport>(reportInfo);

            var registryService37 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/BusinessIntroducedReport");
            // The display name says Business Introduced, but the class is ReferrerReport and the
            // controller is ReferrerReportController.
            reportInfo.DisplayName = "Business Introduced Report";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.IsCustomisable = true;
            reportInfo.Categories = new[]
            {
                "Performance"
            };
            reportInfo.Controller = typeof(ReferrerReportController);
            registryService37.RegisterReport<ReferrerReport>(reportInfo);


            // Ireland specific
            var registryService38 = reportRegistryService;
            // Identifiers for the entries marked Ireland specific include an extra /Ireland/ path
            // segment after Accounting.
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Ireland/PIFeesAnalysisReport");
            reportInfo.DisplayName = "Professional Indemnity Insurance Fees Analysis";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.Categories = new[]
            {
                "Sales"
            };
            reportInfo.Controller = typeof(PIFeesAnalysisReportController);
            // Registers the Professional Indemnity Insurance fees analysis under Sales, with its
            // own controller.
            registryService38.RegisterReport<PIFeesAnalysisReport>(reportInfo);

            var registryService39 = reportRegistryService;
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/Ireland/ThirdPartyReturnReport");
            reportInfo.DisplayName = "Third Party Return Report";
            // This entry sets IsCustomisable to false explicitly. Together with the hidden browser
            // flag, it is registered and tied to a controller but not listed in the browser.
            reportInfo.IsCustomisable = false;
            reportInfo.ShowInReportBrowser = false;
            reportInfo.Categories = new[]
            {
                "Purchase"
            };
            reportInfo.Controller = typeof(ThirdPartyReturnReportController);
            registryService39.RegisterReport<ThirdPartyReturnReport>(reportInfo);

            var registryService40 = reportRegistryService;
            // Export is the only entry in the Export category. It is shown in the browser and
            // customisable.
            reportInfo = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo("report://Accounting/ExportReport");
            reportInfo.DisplayName = "Export";
            reportInfo.ShowInReportBrowser = true;
            reportInfo.IsCustomisable = true;
            reportInfo.Categories = new[]
            {
                "Export"
            };
            reportInfo.Controller = typeof(ExportReportController);
            // The last registration. Entries appended after it also run only if every call above
            // succeeded, since an exception at any point ends the method.
            registryService40.RegisterReport<ExportReport>(reportInfo);
        }
    }
}
