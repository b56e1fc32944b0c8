/*
 * Builds the matter accounting report from criteria gathered in a parameter view and data pulled
 * from the accounting services. ConstructReport takes the criteria from the report context, or
 * starts a blank set, and creates the report. PrepareCriteria lets the parameter view fill those
 * criteria in place. Execute runs the queries for each section the criteria turn on and stores the
 * combined result in a field. DisplayReport then hands that result to the report, so calls must
 * follow that order, with ParameterView read before PrepareCriteria.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Library.Expressions;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Views.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
	public class MatterAccountingReportController : XtraReportController
	{
		#region Fields

		/// <summary>
		/// Created on first read of ParameterView, not here, so it stays null until that getter
		/// runs.
		/// </summary>
		private MatterAccountingReportParameterView _view;
		private MatterAccountingReport _report;
		/// <summary>
		/// Set in ConstructReport and filled by the view in PrepareCriteria; Execute and
		/// DisplayReport both read it.
		/// </summary>
		private PrintMatterSummaryTarget _criteria;
		/// <summary>
		/// Written by Execute and read by DisplayReport; stays null until Execute has run.
		/// </summary>
		private MatterAccountingReportData _reportData;

		#endregion

		#region Properties

		[ServiceDependency]
		public IAccountingClientService AccountingClientService { get; set; }

		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }

		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		/// <summary>
		/// Adds the view to the work item's smart parts once, on first read, and returns that same
		/// instance on every later read.
		/// </summary>
		public override object ParameterView
		{
			get
			{
				if (_view == null)
					_view = WorkItem.SmartParts.AddNew<MatterAccountingReportParameterView>();
				return _view;
			}
		}

		#endregion

		#region Controller

		public override void ConstructReport(ReportContext context)
		{
			// Falls back to a new, default target unless the context state holds a
			// PrintMatterSummaryTarget under the report's key; a value of any other type under
			// that key is ignored.
			_criteria = context.State.ContainsKey(MatterAccountingReport.ContextStateKey) && context.State[MatterAccountingReport.ContextStateKey] is PrintMatterSummaryTarget
				? context.State[MatterAccountingReport.ContextStateKey] as PrintMatterSummaryTarget
				: new PrintMatterSummaryTarget();

			// The base Report and the typed _report point to the same instance; _report keeps the
			// concrete type that DisplayReport needs for SetData.
			Report = _report = ConstructReport<MatterAccountingReport>(ReportInfo.ReportName, context);
		}

		public override bool PrepareCriteria(ReportContext context)
		{
			// Writes the user's choices into the existing _criteria object rather than returning a
			// new one.
			_view.CollectParameters(_criteria);
			// Returns true only for an OK result; any other dialog result gives false.
			return _view.DialogResult == DialogResult.OK;
		}

		public override void Execute(ReportContext context, System.Threading.CancellationToken token)
		{
			var criteria = _criteria;
			var taxCodeDefns = AccountingClientService.FindTaxCodeDefinitions();
			var matter = criteria.Matter;
			var showFees = criteria.ShowFees;
			var showDisbursements = criteria.ShowDisbursements;
			
			// With ShowBillableOnly, only Billable and Drafted entries are kept; null means no
			// status filter, both in the LINQ checks below and in the disbursement search.
			BillingStatusType[] visibleStatuses;
			if(criteria.ShowBillableOnly)
			{
				visibleStatuses = new[] {BillingStatusType.Billable, BillingStatusType.Drafted};
			}
			else
			{
				visibleStatuses = null;
			}

			// Fetches every work item entry for the matter within the billing period, or unbounded
			// when there is no period. Status filtering is applied later, per section.
			var entriesResults = EntityTranslatorService
				.Translate<IList<LANBEREX.Infrastructure.Domain.WorkItemEntry>>(AccountingService.FindWorkItemEntries(new WorkItemEntrySearchCriteria
				{
					MatterID = matter.MatterID,
					EntryDateBound1 = criteria.BillingPeriod == null ? null : criteria.BillingPeriod.Value.Min,
					EntryDateBound2 = criteria.BillingPeriod == null ? null : criteria.BillingPeriod.Value.Max,
				})).Select(wa => new FormattedWorkItemEntry(wa, WorkItem))
				.ToList();

			// Both lists stay null when fees are not shown, and the report data then carries null
			// for them.
			var timedEntryResults = (List<AccountingWorkItemEntry>) null;
			var feeEarnerSummaryTimeEntryResults = (List<AccountingWorkItemEntry>) null;
			if (showFees)
			{
				// Invoice details are fetched only for written-off entries, so other entries get
				// null invoice date, number, totals, tax and write-up/down. When several invoice
				// items share one entry ID, only the first returned is kept, so duplicates never
				// throw in the dictionary.
				var invoiceItemSummaries = AccountingService.FindInvoiceItemsByWorkItemEntryID(entriesResults.Where(w => (BillingStatusType)w.BillingStatus == BillingStatusType.WriteOff).Select(wie => wie.EntryID).Distinct().ToArray()).ToLookup(ii => ii.WorkItemEntryID, ii => ii).ToDictionary(ii => ii.Key, ii => ii.First());
				// Keeps timed and itemised fees that pass the status filter. A Drafted entry gets
				// "Draft" as its invoice number whether or not an invoice item was found; the
				// other invoice fields come from the lookup or stay null.
				timedEntryResults = entriesResults.Where(we => ((WorkItemType)we.WorkItemTypeID == WorkItemType.TimedFee || (WorkItemType)we.WorkItemTypeID == WorkItemType.ItemisedFee) && (visibleStatuses == null || visibleStatuses.Contains((BillingStatusType)we.BillingStatus))).Select(wie => new AccountingWorkItemEntry(wie, WorkItem) {InvoiceDate = invoiceItemSummaries.ContainsKey(wie.EntryID) ? invoiceItemSummaries[wie.EntryID].InvoiceDate : null, InvoiceNumber = (BillingStatusType)wie.BillingStatus == BillingStatusType.Drafted ? "Draft" : (invoiceItemSummaries.ContainsKey(wie.EntryID) ? invoiceItemSummaries[wie.EntryID].InvoiceNumber : null), InvoiceItemTotal = invoiceItemSummaries.ContainsKey(wie.EntryID) ? invoiceItemSummaries[wie.EntryID].AdjustedTotal : null, InvoiceItemTax = invoiceItemSummaries.ContainsKey(wie.EntryID) ? invoiceItemSummaries[wie.EntryID].Tax : null, WrittenUp = invoiceItemSummaries.ContainsKey(wie.EntryID) ? invoiceItemSummaries[wie.EntryID].WrittenUp : null, WrittenDown = invoiceItemSummaries.ContainsKey(wie.EntryID) ? invoiceItemSummaries[wie.EntryID].WrittenDown : null }).ToList();
				// Same projection as the timed entries, but without the status filter, so the fee
				// earner summary covers every fee entry in the period even when ShowBillableOnly
				// is set.
				feeEarnerSummaryTimeEntryResults = entriesResults.Where(we => ((WorkItemType)we.WorkItemTypeID == WorkItemType.TimedFee || (WorkItemType)we.WorkItemTypeID == WorkItemType.ItemisedFee)).Select(wie => new AccountingWorkItemEntry(wie, WorkItem) {InvoiceDate = invoiceItemSummaries.ContainsKey(wie.EntryID) ? invoiceItemSummaries[wie.EntryID].InvoiceDate : null, InvoiceNumber = (BillingStatusType)wie.BillingStatus == BillingStatusType.Drafted ? "Draft" : (invoiceItemSummaries.ContainsKey(wie.EntryID) ? invoiceItemSummaries[wie.EntryID].InvoiceNumber : null), InvoiceItemTotal = invoiceItemSummaries.ContainsKey(wie.EntryID) ? invoiceItemSummaries[wie.EntryID].AdjustedTotal : null, InvoiceItemTax = invoiceItemSummaries.ContainsKey(wie.EntryID) ? invoiceItemSummaries[wie.EntryID].Tax : null, WrittenUp = invoiceItemSummaries.ContainsKey(wie.EntryID) ? invoiceItemSummaries[wie.EntryID].WrittenUp : null, WrittenDown = invoiceItemSummaries.ContainsKey(wie.EntryID) ? invoiceItemSummaries[wie.EntryID].WrittenDown : null }).ToList();
			}

			var costRecoveryResults = (List<FormattedWorkItemEntry>)null;
			var disbResults = (List<FormattedDisbursement>)null;
			var anticipatedResults = (List<FormattedDisbursement>)null;
			if (showDisbursements)
			{
				// Cost recoveries come from the same fetched entries and use the same status
				// filter.
				costRecoveryResults = entriesResults.Where(we => (WorkItemType)we.WorkItemTypeID == WorkItemType.CostRecovery && (visibleStatuses == null || visibleStatuses.Contains((BillingStatusType)we.BillingStatus))).ToList();
				// Here the status filter is sent with the search instead of applied afterwards.
				// Each disbursement gets tax expressions built from the tax code definitions
				// fetched at the start of Execute.
				var disbResultsUnfiltered = AccountingService.FindDisbursementsByCriteria(new DisbursementSearchCriteria
				{
					MatterID = matter.MatterID,
					BillingStatus = visibleStatuses,
					EntryMinDate = criteria.BillingPeriod == null ? null : criteria.BillingPeriod.Value.Min,
					EntryMaxDate = criteria.BillingPeriod == null ? null : criteria.BillingPeriod.Value.Max
				}, new PageInfo()).Select(ag => new FormattedDisbursement(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Disbursement>(ag)) {TaxExpression = AccountingExpressions.Tax(taxCodeDefns), TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns)})
					.ToList();
				// The two conditions are exact opposites, so each disbursement lands in exactly
				// one of the actual or anticipated lists.
				disbResults = disbResultsUnfiltered.Where(dis => (DisbursementType)dis.DisbursementType != DisbursementType.AnticipatedDisbursement).ToList();
				anticipatedResults = disbResultsUnfiltered.Where(dis => (DisbursementType)dis.DisbursementType == DisbursementType.AnticipatedDisbursement).ToList();
			}

			// The office ledger is fetched with its entry breakdown, and the components are passed
			// into each formatted entry. Unlike fees and disbursements, neither ledger query uses
			// the billing period.
			var officeLedgerResults = criteria.ShowOfficeLedger
				? AccountingService.FindLedgerEntries(new LedgerEntryCriteria
					{
						MatterID = matter.MatterID,
						LedgerType = LedgerType.Office,
						ShowLedgerEntryBreakdown = true
					}).LedgerEntries.Select(le => new FormattedLedgerEntry(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.LedgerEntry>(le), le.LedgerEntryComponents)).ToList()
				: null;

			// The trust ledger is fetched without a breakdown, so its entries carry no components.
			var trustLedgerResults = criteria.ShowTrustLedger
				? AccountingService.FindLedgerEntries(new LedgerEntryCriteria {MatterID = matter.MatterID, LedgerType = LedgerType.Trust}).LedgerEntries.Select(le => new FormattedLedgerEntry(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.LedgerEntry>(le))).ToList()
				: null;

			List<ControlledMoneyLedgerReportData> ledgerReports = null;
			if (criteria.ShowControlledMonies)
			{
				ledgerReports = new List<ControlledMoneyLedgerReportData>();
				foreach (var f in AccountingService.FindControlledMoneyLedgers(matter.MatterID)
						.Select(ag => new FormattedControlledMoneyLedger(ag.ControlledMoneyLedger)
						{
							Account = ag.Account,
							CurrentBalance = ag.CurrentBalance
						}).ToList())
				{
					// Null bounds fetch each ledger's transactions without date limits, which is
					// why PeriodStart and PeriodEnd below are null.
					var results = AccountingService.FindControlledMoneyTransactions(f.ControlledMoneyLedgerID, null, null);
					// Each transaction is flattened into its ledger entries, and all of them are
					// sorted by entry date across transactions.
					var transactionResults = results.Transactions.SelectMany(ag => EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Transaction>(ag).LedgerEntries.Select(le => new FormattedLedgerEntry(le))).OrderBy(le => le.EntryDate).ToList();
					ledgerReports.Add(new ControlledMoneyLedgerReportData
					{
						Ledger = f,
						LedgerEntries = transactionResults,
						PeriodStart = null,
						PeriodEnd = null,
						OpeningBalance = results.OpeningBalance
					});
				}
			}

			// The account summary is fetched whatever the criteria, unlike the optional sections
			// above.
			var accountSummaryResults = AccountingClientService.GetMatterSummary(matter.MatterID);

			// Sections the criteria turned off stay null here. The period bounds repeat the
			// billing period, or are null when none was set.
			_reportData = new MatterAccountingReportData
			{
				Matter = matter,
				AccountSummary = accountSummaryResults,
				TimedEntries = timedEntryResults,
				FeeEarnerSummaryTimeEntries = feeEarnerSummaryTimeEntryResults,
				
				CostRecoveries = costRecoveryResults,
				Disbursements = disbResults,
				AnticipatedDisbursements = anticipatedResults,
				OfficeLedgerEntries = officeLedgerResults,
				TrustLedgerEntries = trustLedgerResults,
				ControlledMoneyLedgers = ledgerReports,
				
				PeriodStart = criteria.BillingPeriod == null ? null : criteria.BillingPeriod.Value.Min,
				PeriodEnd = criteria.BillingPeriod == null ? null : criteria.BillingPeriod.Value.Max,
			};
		}

		public override void DisplayReport(ReportContext context)
		{
			// Relies on Execute having set _reportData first; before that it passes null.
			_report.SetData(_criteria.ReportTitle, _reportData);
		}

		#endregion
	}
}
