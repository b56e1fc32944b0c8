/*
 * Starts the accounting report module inside a Composite UI Application Block shell. Run first
 * applies an Aspose.Cells licence read from embedded resource bytes, then calls AddServices, which
 * registers a data-analysis service, adds a module actions item and, as its last step, catalogues
 * a fixed list of accounting reports with the report registry. The module's WorkItem and the
 * application's root WorkItem are the shared state: their service collections supply the report
 * registry and hold the data-analysis service. When the host runs as a scheduler service, only
 * licensing, services and report registration happen, and the menu, toolbar and view steps are
 * skipped.
 */
using System;
using System.IO;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Report.Constants;
using Common.Logging;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Spring.Context.Support;
using Aspose.Cells;
using LANBEREX.Infrastructure.Library.Properties;

namespace SelbeRa.SmartClient.Accounting.Report
{
	/// <summary>
	/// Extends the shared library's module controller and overrides Run. WorkItem and
	/// IsSchedulerService are inherited from that base, so their values depend on how the base
	/// class sets up the module before Run is called. The only state this class declares is a
	/// static logger, shared by every instance. Everything else it touches lives in the WorkItem
	/// hierarchy, so running the setup twice against the same WorkItem adds a second ModuleActions
	/// item and repeats the report registrations.
	/// </summary>
	public class ModuleController : LANBEREX.SmartClient.Infrastructure.Library.ModuleController
	{

		public ModuleController()
		{

		}

		private static readonly ILog Log = LogManager.GetLogger(typeof(ModuleController));

		/// <summary>
		/// Licensing runs first, so that any Aspose.Cells workbook created during the later setup
		/// steps, or by the reports once opened, runs under the licence and not in the library's
		/// evaluation mode. SetLicense reads the licence from a MemoryStream over the embedded
		/// resource bytes, so no licence file is needed on disk. If the resource is missing or
		/// holds an invalid licence, SetLicense throws, and the exception leaves Run before any
		/// service or report is registered.
		/// </summary>
		public override void Run()
		{
			//Set Aspose licence
			new License().SetLicense(new MemoryStream(Resources.Aspose_Cells));

			// Services and reports are registered before the scheduler check, so a scheduler host
			// still gets the data-analysis service, the actions item and the full report
			// catalogue. Only the UI steps below depend on the host mode.
			this.AddServices();
			// IsSchedulerService comes from the base class. When it is true, the three UI steps
			// are skipped, so no menu, toolbar or view setup happens in a host without a shell
			// window. When it is false, they run after AddServices, so any view code can already
			// find the services and reports registered above.
			if (!IsSchedulerService)
			{
				// These three steps run in a fixed order: menu, then toolbar, then views. They are
				// reached only in the non-scheduler branch.
				this.ExtendMenu();
				this.ExtendToolStrip();
				this.AddViews();
			}
		}

		/// <summary>
		/// Registers services and module items, then the report catalogue. The order matters: the
		/// Spring context is loaded first, then the data-analysis service is registered on the root
		/// WorkItem, then ModuleActions is created. RegisterReports comes last, so report
		/// registration sees the services already in place. Any exception thrown in an earlier step
		/// stops the later ones, and the module then has no reports registered at all.
		/// </summary>
		private void AddServices()
		{
			// The returned context is discarded. The call is made for its side effect: Spring.NET
			// builds its root application context from configuration on first access. This way,
			// configuration errors surface here, before SpringServiceUtils registers a
			// Spring-backed service. If no context is configured, Spring throws at this point.
			ContextRegistry.GetContext();
			// The service goes on the root WorkItem, not the module's own WorkItem, so every
			// WorkItem in the application can resolve it through the parent chain. The Contains
			// check keeps an existing registration. If another module, or an earlier run of this
			// one, already registered IDataAnalysisService at the root, this module reuses that
			// instance and does not try to add a duplicate.
			if (!WorkItem.RootWorkItem.Services.Contains(typeof(IDataAnalysisService)))
			{
				// The relative URI is passed to SpringServiceUtils unchanged. It is the address
				// this helper uses to build the IDataAnalysisService implementation, and the
				// result is registered in the root WorkItem's service collection. The string must
				// match the endpoint that the helper and its configuration expect. It is relative
				// (UriKind.Relative), so any base address is supplied outside this method.
				SpringServiceUtils.RegisterService<IDataAnalysisService>(new Uri("3.2.9/data-analysis", UriKind.Relative), WorkItem.RootWorkItem);
			}
			// AddNew builds ModuleActions through the WorkItem's object builder rather than with
			// new. Dependency injection and attribute-based wiring therefore apply to it, and the
			// WorkItem holds the instance in Items. It stays alive as long as this module's
			// WorkItem does. Calling AddServices again would add a second, separate instance.
			WorkItem.Items.AddNew<ModuleActions>();
			// Report registration runs last in AddServices, after the data-analysis service
			// exists, because the cube reports registered there use DataAnalysisView and their
			// controllers may resolve that service when they open.
			this.RegisterReports();
		}

		private void ExtendMenu()
		{
		}

		private void ExtendToolStrip()
		{
		}

		private void AddViews()
		{
		}

		private void RegisterTranslators()
		{
			WorkItem rootWorkItem = this.WorkItem;
			IEntityTranslatorService entityTranslatorService = rootWorkItem.Services.Get<IEntityTranslatorService>();


		}

		/// <summary>
		/// Protected and virtual, so a derived module controller can override it to replace or
		/// extend the catalogue. An override that skips the base call registers none of the reports
		/// listed here. The method reads the registry from this module's WorkItem. Services.Get
		/// looks up the parent chain and returns null if no IReportRegistryService is found, in
		/// which case the first RegisterReport call below throws a NullReferenceException.
		/// </summary>
		protected virtual void RegisterReports()
		{
			// The local is named rootWorkItem, but it holds the module's own WorkItem, not
			// WorkItem.RootWorkItem. The registry is still found if it is registered on any
			// ancestor, because the lookup walks up the parents.
			WorkItem rootWorkItem = this.WorkItem;
			// Every registration below goes through this one registry instance, fetched once, so
			// all reports from this module land in the same catalogue that the report browser
			// reads.
			IReportRegistryService reportRegistryService = rootWorkItem.Services.Get<IReportRegistryService>();

			// Each call pairs a report type, given as the type argument, with a ReportInfo keyed
			// by a string id. The ReportInfo also gives the display name, browser visibility,
			// categories and the controller type to create. Ids must be unique within the
			// registry. The type argument need not be unique: four cube entries share
			// DataAnalysisView and differ only in id and controller, and three purchase reports
			// share PurchasesReportController. Entries that omit IsCustomisable keep the
			// ReportInfo default. The Consolidated Tax entry takes its display name from
			// UIResources, so it is the only one whose name is localised.
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.TrialBalanceReport>(new ReportInfo("report://Accounting/Report/TrialBalanceReport")
			{
				DisplayName = "Trial Balance Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Office" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.TrialBalanceReportController)
			});

			// Matter Billing Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.MatterBillingReport>(new ReportInfo("report://Accounting/Report/MatterBillingReport")
			{
				DisplayName = "Matter Billing Report",
				ShowInReportBrowser = true,
				Categories = new[] { "Sales" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.MatterBillingReportController),
				IsCustomisable = true
			});

			// Employee WIP
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.FeeEarnerWIPReport>(new ReportInfo("report://Accounting/EmployeeWIPReport")
			{
				DisplayName = "Fee Earner WIP Report",
				ShowInReportBrowser = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.EmployeeContributionReportController)
			});

			// Aged Billing Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.AgedBillingReport>(new ReportInfo("report://Accounting/AgedBillingReport")
			{
				DisplayName = "Aged Billing Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Sales" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.AgedBillingReportController)
			});

			// Aged Debtors Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.AgedDebtorsReport>(new ReportInfo("Aged Debtors")
			{
				DisplayName = "Aged Debtors Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Sales" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.AgedDebtorsReportController)
			});

			// Aged WIP Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.AgedWIPReport>(new ReportInfo("report://Accounting/AgedWIPReport")
			{
				DisplayName = "Aged WIP Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Sales" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.AgedWIPReportController)
			});

			// Aged Cost Recoveries Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.AgedCostRecoveriesReport>(new ReportInfo("report://Accounting/AgedCostRecoveriesReport")
			{
				DisplayName = "Aged Cost Recoveries Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Sales" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.AgedCostRecoveriesReportController)
			});

			// Aged Disbursements Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.AgedDisbursementsReport>(new ReportInfo("report://Accounting/AgedDisbursementsReport")
			{
				DisplayName = "Aged Disbursements Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Sales" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.AgedDisbursementsReportController)
			});

			// Disbursement Payment Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.PayablesPaymentReport>(new ReportInfo("report://Accounting/Report/DisbursementPaymentsReport")
			{
				DisplayName = "Purchases Payment Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Purchase" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.PurchasesReportController)
			});

			// Budgets Overview Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.BudgetsOverviewReport>(new ReportInfo("report://Accounting/BudgetsOverviewReport")
			{
				DisplayName = "Budgets Overview Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.BudgetsOverviewReportController)
			});

			// Purchases Summary Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.PayablesSummaryReport>(new ReportInfo("report://Accounting/Report/DisbursementsSummarisedReport")
			{
				DisplayName = "Purchases Summary Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Purchase" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.PurchasesReportController)
			});

			// Purchases Details Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.PayablesDetailsReport>(new ReportInfo("report://Accounting/Report/DisbursementDetailsReport")
			{
				DisplayName = "Purchases Details Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Purchase" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.PurchasesReportController)
			});

			// Disbursement Action Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.DisbursementActionReport>(new ReportInfo("report://Accounting/Report/DisbursementActionReport")
			{
				DisplayName = "Disbursement Action Report",
				ShowInReportBrowser = true,
				Categories = new[] { "Purchase" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.DisbursementActionReportController)
			});

			// Disbursement List Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.DisbursementListReport>(new ReportInfo("report://Accounting/Report/DisbursementListReport")
			{
				DisplayName = "Disbursement List Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Purchase" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.DisbursementListReportController)
			});

			// Invoice List Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.InvoiceListReport>(new ReportInfo("report://Accounting/Report/InvoiceListReport")
			{
				DisplayName = "Invoice List Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Sales" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.InvoiceListReportController)
			});

			// Invoice Issued Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.InvoiceIssuedReport>(new ReportInfo("report://Accounting/Report/InvoiceIssuedReport")
			{
				DisplayName = "Invoice Issued Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Sales" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.InvoiceIssuedReportController)
			});

			// Invoice Collection Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.InvoiceCollectionReport>(new ReportInfo("report://Accounting/Report/InvoiceCollectionReport")
			{
				DisplayName = "Invoice Collection Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Sales" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.InvoiceCollectionReportController)
			});

			// Consolidated Tax Report Viewer
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.ConsolidatedTaxReport>(new ReportInfo("report://Accounting/Report/ConsolidatedTaxReport")
			{
				DisplayName = UIResources.ConsolidatedTaxReport,
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Office" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.ConsolidatedTaxReportController)
			});

			// Profit Loss Statement
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.ProfitLossStatementReport>(new ReportInfo("report://Accounting/Report/ProfitLossStatementReport")
			{
				DisplayName = "Profit and Loss Statement",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Office" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.ProfitLossStatementReportController)
			});

			// Cost Center Analysis
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.CostCentreAnalysisReportView>(new ReportInfo("report://Accounting/Report/CostCentreAnalysisReport")
			{
				DisplayName = "Cost Centre Analysis Report",
				ShowInReportBrowser = true,
				IsCustomisable = false,
				Categories = new[] { "Office" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.CostCentreAnalysisReportController)
			});

			// Fee Analysis Cube
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.DataAnalysisView>(new ReportInfo("report://Accounting/Report/FeeAnalysisReport")
			{
				DisplayName = "Fee Analysis Cube",
				ShowInReportBrowser = true,
				IsCustomisable = false,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.FeeAnalysisCubeController)
			});

			// Matter Analysis Cube
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.DataAnalysisView>(new ReportInfo("report://Accounting/Report/MatterAnalysisReport")
			{
				DisplayName = "Matter Analysis Cube",
				ShowInReportBrowser = true,
				IsCustomisable = false,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.MatterSummaryCubeController)
			});

			// Aging Analysis Cube
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.DataAnalysisView>(new ReportInfo("report://Accounting/Report/AgingAnalysisReport")
			{
				DisplayName = "Aging Analysis Cube",
				ShowInReportBrowser = true,
				IsCustomisable = false,
				Categories = new[] { "Sales" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.AgingAnalysisCubeController)
			});

			// General Ledger Cube
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.DataAnalysisView>(new ReportInfo("report://Accounting/Report/GeneralLedgerCube")
			{
				DisplayName = "General Ledger Cube",
				ShowInReportBrowser = true,
				IsCustomisable = false,
				Categories = new[] { "Office" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.GeneralLedgerCubeController)
			});

			// Balance Sheet
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.BalanceSheetReport>(new ReportInfo("report://Accounting/BalanceSheetReport")
			{
				DisplayName = "Balance Sheet",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Office" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.BalanceSheetReportController)
			});

			// Chart of Accounts
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.AccountChartReport>(new ReportInfo("report://Accounting/ChartOfAccounts")
			{
				DisplayName = "Chart of Accounts",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Office", EnumUtils.GetDisplayName<ReportCategoryNames>("Trust") },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.AccountChartReportController)
			});

			// Matter Summary Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.MatterSummaryReport>(new ReportInfo("report://Accounting/Report/MatterSummaryReport")
			{
				DisplayName = "Matter Summary Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Clients & Matters" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.MatterSummaryReportController)
			});

			// WIP Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.WIPReport>(new ReportInfo("report://Accounting/Report/WIPReportReport")
			{
				DisplayName = "Work Items Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Sales" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.WIPReportController)
			});

			// WIP Audit Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.WIPAuditReport>(new ReportInfo("report://Accounting/Report/WIPAuditReport")
			{
				DisplayName = "Time Movement Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Sales" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.WIPAuditReportController)
			});

			// Staged Billing Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.StagedBillingReport>(new ReportInfo("report://Accounting/Report/StagedBillingReport")
			{
				DisplayName = "Staged Billing Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Sales" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.StagedBillingReportController)
			});

			// Missing Timesheet Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.MissingTimesheetReport>(new ReportInfo("report://Accounting/Report/MissingTimesheetReport")
			{
				DisplayName = "Missing Timesheet Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.MissingTimesheetReportController)
			});

			// Expenses Summary Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.ExpensesSummaryReport>(new ReportInfo("report://Accounting/ExpensesSummaryReport")
			{
				DisplayName = "Expenses Summary Report",
				ShowInReportBrowser = true,
				Categories = new[] { "Office" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.ExpensesSummaryReportController)
			});

			// Aged Creditors
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.AgedCreditorsReport>(new ReportInfo("report://Accounting/AgedCreditorsReport")
			{
				DisplayName = "Aged Creditors Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Purchase" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.AgedCreditorsReportController)
			});

			// Cashbook Analysis Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.CashbookAnalysisReport>(new ReportInfo("report://Accounting/Report/CashbookAnalysisReport")
			{
				DisplayName = "Cashbook Analysis Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Office" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.CashbookAnalysisReportController)
			});

			// Timesheet Summary Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.TimesheetSummaryReport>(new ReportInfo("report://Accounting/TimesheetSummaryReport")
			{
				DisplayName = "Timesheet Summary Report",
				ShowInReportBrowser = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.TimesheetSummaryReportController)
			});

			// Fee Earner Review Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.FeeEarnerReviewReport>(new ReportInfo("report://Accounting/FeeEarnerReviewReport")
			{
				DisplayName = "Fee Earner Review Report",
				IsCustomisable = true,
				ShowInReportBrowser = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.FeeEarnerReviewReportController)
			});

			// Fee Earner WIP Review Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.FeeEarnerWIPReviewReport>(new ReportInfo("report://Accounting/FeeEarnerWIPReviewReport")
			{
				DisplayName = "Fee Earner WIP Review Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.FeeEarnerWIPReviewReportController)
			});

			// Fee Earner Fee Review Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.FeeEarnerFeeReviewReport>(new ReportInfo("report://Accounting/FeeEarnerFeeReviewReport")
			{
				DisplayName = "Fee Earner Fees Review Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.FeeEarnerFeeReviewReportController)
			});

			// Fee Earner Profile Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.FeeEarnerProfileReport>(new ReportInfo("report://Accounting/FeeEarnerProfileReport")
			{
				DisplayName = "Fee Earner Profile Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.FeeEarnerProfileReportController)
			});

			// Matter Profitability Report
			reportRegistryService.RegisterReport<LANBEREX.SmartClient.Accounting.Reports.MatterProfitabilityReport>(new ReportInfo("report://Accounting/MatterProfitabilityReport")
			{
				DisplayName = "Matter Profitability Report",
				ShowInReportBrowser = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.MatterProfitabilityReportController),
				IsCustomisable = true
			});

			// Top Clients Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.TopClientsReport>(new ReportInfo("report://Accounting/TopClientsReport")
			{
				DisplayName = "Top Clients Report",
				ShowInReportBrowser = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.TopClientsReportController),
				IsCustomisable = true
			});

			// Fee Earner WIP Billing Collection Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.WIPBillingCollectionReport>(new ReportInfo("report://Accounting/FeeEarnerWIPBillingCollectionReport")
			{
				DisplayName = "WIP Billing Collection Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.WIPBillingCollectionReportController)
			});

			// Fee Earner Collection Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.FeeEarnerCollectionReport>(new ReportInfo("report://Accounting/FeeEarnerCollectionReport")
			{
				DisplayName = "Fee Earner Collection Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.FeeEarnerCollectionReportController)
			});

			// Fee Earner Performance Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.FeeEarnerPerformanceReport>(new ReportInfo("report://Accounting/FeeEarnerPerformanceReport")
			{
				DisplayName = "Fee Earner Performance Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.FeeEarnerPerformanceReportController)
			});

			// Matter Category Performance Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.MatterCategoryPerformanceReport>(new ReportInfo("report://Accounting/MatterCategoryPerformanceReport")
			{
				DisplayName = "Matter Category Performance Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.MatterCategoryPerformanceReportController)
			});

			// Introducer Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.IntroducerReport>(new ReportInfo("report://Accounting/IntroducerReport")
			{
				DisplayName = "Introducer Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.IntroducerReportController)
			});

			// Referrer Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.ReferrerReport>(new ReportInfo("report://Accounting/BusinessIntroducedReport")
			{
				DisplayName = "Referrer Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.ReferrerReportController)
			});

			// Export Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.ExportReport>(new ReportInfo("report://Accounting/ExportReport")
			{
				DisplayName = "Export",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Export" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.ExportReportController)
			});

			// Recovery Rates Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.RecoveryRatesReport>(new ReportInfo("report://Accounting/RecoveryRatesReport")
			{
				DisplayName = "Recovery Rates Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.RecoveryRatesReportController)
			});

			// Object Permission Report
			reportRegistryService.RegisterReport<SelbeRa.SmartClient.Accounting.Report.Reports.ObjectPermissionReport>(new ReportInfo("report://Accounting/ObjectPermissionReport")
			{
				DisplayName = "Object Permission Report",
				ShowInReportBrowser = true,
				IsCustomisable = true,
				Categories = new[] { "Performance" },
				Controller = typeof(SelbeRa.SmartClient.Accounting.Report.Controllers.ObjectPermissionReportController)
			});
		}

		private void RegisterFormatProviders()
		{
			WorkItem rootWorkItem = this.WorkItem;
			IFormatProviderRegistry formatProviderRepository = rootWorkItem.Services.Get<IFormatProviderRegistry>();
		}

		private IWorkspace ActivateMultitaskingView()
		{
			WorkItem rootWorkItem = this.WorkItem;
			IWorkspace workspace = rootWorkItem.Workspaces.Get("MainWorkspace");

			return workspace;
		}



	}
}
