/*
 * Finds invoices that have a trust balance in a division's office journal and turns them into
 * target rows, each carrying its matter's trust figures. AutoApply then fills in proposed amounts
 * for the rows the user has selected. The main shared state is allMatterSummaries, a per-matter
 * cache. LoadMatterAccountSummary and GetMatterSummary fill it, and FindInvoices, AutoApply and
 * AddCsvAllocationsAsync read it. OnViewReady must run first, because it creates _selection and
 * reads the configuration flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views
{
	public class TrustToOfficeViewPresenter : BaseAccountingPresenter<TrustToOfficeView>
	{
		/// <summary>
		/// Rows the user has selected, bound to the view in OnViewReady. AutoApply walks them in
		/// list order.
		/// </summary>
		private ItemTrackingList<UITrustToOfficeTarget> _selection;

		private Func<long, decimal, decimal> _taxExpr;

		private Func<long, decimal, decimal> _taxComponentExpr;

		private bool _allowReceiptForUnpaidDisbursement;

		private bool _transferDisbursementsAtNet;

		/// <summary>
		/// Matter account summaries keyed by matter ID. Later loads overwrite existing entries, and
		/// nothing in this class removes them.
		/// </summary>
		private readonly Dictionary<long, UIMatterAccountSummary> allMatterSummaries = new Dictionary<long, UIMatterAccountSummary>();

		public override void OnViewReady()
		{
			base.OnViewReady();

			var taxCodes = this.AccountingClientServices.FindTaxCodeDefinitions();
			this._taxExpr = LANBEREX.Accounting.Library.Expressions.AccountingExpressions.Tax(taxCodes);
			this._taxComponentExpr = LANBEREX.Accounting.Library.Expressions.AccountingExpressions.TaxComponent(taxCodes);

			this._selection = new ItemTrackingList<UITrustToOfficeTarget>();
			// Rows added through the bound list start as empty targets.
			this._selection.AddingNew += (s, e) => e.NewObject = new UITrustToOfficeTarget();
			this.View.OnUpdateData(this._selection);

			var accountingConfig = this.AccountingService.GetAccountingConfig();

			this._allowReceiptForUnpaidDisbursement = accountingConfig.AllowReceiptOfUnpaidDisbursementFromTrust;
			// The flag starts false, so AutoApply prices disbursements at balance plus pro-rated
			// tax unless the flag is changed.
			this._transferDisbursementsAtNet = false;
			this.View.TransferDisbursementsAtNet = this._transferDisbursementsAtNet;
		}

		public async Task FindInvoices
		(
			FormattedAccountingDivision division
			, InvoiceSearchCriteria criteria
			, PageInfo pageInfo
			, FormattedAccount account
		)
		{
			var serviceCriteria = criteria.GetServiceCriteria();
			serviceCriteria.DivisionID = division.DivisionID;
			serviceCriteria.JournalID = division.OfficeJournalID;
			serviceCriteria.HasTrustBalance = true;
			serviceCriteria.ShowOnlyChildInvoices = true;
			// The synchronous service call runs on a worker thread so the view stays responsive.
			var invoices = await Task.Run(() => this.AccountingService.FindInvoicesByCriteria(serviceCriteria, pageInfo));

			var invoicesFormattedInvoices = PagedListBuilder.Build(invoices, (ia) => this.EntityTranslatorService.Translate<FormattedInvoice>(ia));

			// Summaries are loaded before the rows are built. A matter still missing afterwards
			// gets a null summary, a null total and zero balances.
			await this.LoadMatterAccountSummary(invoicesFormattedInvoices.Select(iv => iv.MatterID).ToArray());

			var blList = new ItemTrackingList<UITrustToOfficeTarget>
			(
				PagedListBuilder.Build(invoicesFormattedInvoices, iv =>
				{
					var matterSummary = this.allMatterSummaries.GetValueOrDefault(iv.MatterID);

					var result = new UITrustToOfficeTarget(iv)
					{
						MatterSummary = matterSummary

						, MatterTotalTrustBalance = matterSummary?.TrustBalance

						, MatterTrustBalance = this.GetAccountTrustBalance(account, matterSummary)

						, ClearedTrustBalance = this.GetClearedAccountTrustBalance(account, matterSummary)
					};

					return result;
				})
			);

			this.View.OnUpdateSearchResult(blList);
		}

		public decimal GetClearedAccountTrustBalance(FormattedAccount account, UIMatterAccountSummary uIMatterAccountSummary)
		{
			// Returns 0 when there is no summary, no cleared per-account amounts, or no entry for
			// this account.
			if (uIMatterAccountSummary?.ClearedTrustAccountAmounts == null || !uIMatterAccountSummary.ClearedTrustAccountAmounts.ContainsKey(account.AccountID))
			{
				return 0;
			}

			return uIMatterAccountSummary.ClearedTrustAccountAmounts[account.AccountID].Value;
		}

		public decimal GetAccountTrustBalance(FormattedAccount account, UIMatterAccountSummary uIMatterAccountSummary)
		{
			var accountBalance = (uIMatterAccountSummary?.TrustAccountAmounts != null
				&& uIMatterAccountSummary.TrustAccountAmounts.ContainsKey(account.AccountID))
				? uIMatterAccountSummary.TrustAccountAmounts[account.AccountID].Value
				: 0;

			// This is null when the summary is null or ProtectedTrustAmount is null. The ?? 0 on
			// the next line turns that null into 0.
			var protectedTrustBalance = (uIMatterAccountSummary?.TrustBalance ?? 0) + uIMatterAccountSummary?.ProtectedTrustAmount;

			// Min(…, 0) keeps only a negative matter figure, and Max then lifts a lower account
			// balance up to it. For example, an account balance of -80 with TrustBalance -50 and
			// ProtectedTrustAmount 20 gives Max(-80, -30) = -30. A positive account balance always
			// passes through unchanged.
			return Math.Max(accountBalance, Math.Min(protectedTrustBalance ?? 0, 0));
		}

		public override SummarisedFormattedMatter GetMatterSummary(FormattedMatter matter)
		{
			var result = base.GetMatterSummary(matter);

			// Caching here lets AutoApply use matters fetched through the base lookup as well as
			// through searches.
			this.allMatterSummaries[matter.MatterID] = result.MatterAccountSummary;

			return result;
		}

		public void AutoApply(long accountID)
		{
			var account = this.AccountingService.GetAccount(accountID);

			// Builds, for each cached matter, the amount that may still be moved. Rows then draw
			// this amount down as they are processed.
			var maxMatterProtectedAmounts = this.allMatterSummaries.ToDictionary
			(
				ms => ms.Key,

				ms =>
				{
					var trustBalance = ms.Value?.TrustBalance ?? 0;

					// Takes the greater of the matter trust balance and the account's credits
					// minus debits. Either value is negated below to give a positive amount.
					var matterAvgCost = Math.Max(trustBalance, account.TotalCredits - account.TotalDebits);

					var matterAccountTrustBalance = ms.Value?.TrustAccountAmounts != null && ms.Value.TrustAccountAmounts.ContainsKey(accountID)
						? ms.Value.TrustAccountAmounts[accountID].Value
						: (decimal?)null;

					var matterAccountClearedTrustBalance = ms.Value?.ClearedTrustBalance;

					var matterClearedTrustAccountAmount = ms.Value?.ClearedTrustAccountAmounts != null && ms.Value.ClearedTrustAccountAmounts.ContainsKey(accountID)
						? ms.Value.ClearedTrustAccountAmounts[accountID].Value
						: (decimal?)null;

					if (!this.AccountingConfig.EnablePerAccountOverdrawCheckInMatterLedger)
					{
						// For example, a trust balance of -500 and an account net of -600 give
						// -500, so the apply amount is 500. If ProtectedTrustAmount is 100, the
						// result is Max(400, 0) = 400.
						var applyAmount = -(matterAccountClearedTrustBalance == null
							? matterAvgCost
							: Math.Max(matterAccountClearedTrustBalance.Value, matterAvgCost));

						return Math.Max(applyAmount - (ms.Value.ProtectedTrustAmount ?? 0), 0);
					}
					else
					{
						// With per-account checks enabled, the amount is also capped by the
						// negated cleared per-account amount. If that is missing, the per-account
						// trust amount is used, and if both are missing the cap is 0.
						var matterTrustAccountAmount = -(matterClearedTrustAccountAmount != null
							? matterClearedTrustAccountAmount.GetValueOrDefault()
							: matterAccountTrustBalance.GetValueOrDefault());

						var matterTrustAccountSeekingCost = -(matterAccountClearedTrustBalance == null
							? matterAvgCost
							: Math.Max(matterAccountClearedTrustBalance.Value, matterAvgCost));

						return Math.Min
						(
							matterTrustAccountAmount
							, Math.Max
							(
								matterTrustAccountSeekingCost - (ms.Value.ProtectedTrustAmount ?? 0)
								, 0
							)
						);
					}

				}
			);

			// The rows share each matter's allowance in selection order, so earlier rows take from
			// it first.
			foreach (var target in this._selection)
			{
				if (target.Invoice != null)
				{
					var invoice = target.Invoice;
					// Every selected invoice's matter must already be in the cache, or this
					// indexer throws.
					var amountAvailable = maxMatterProtectedAmounts[invoice.MatterID];
					// The configuration flag picks which unpaid disbursement figure is held back
					// from the invoice balance.
					var unpaidUnbilled = (!this._allowReceiptForUnpaidDisbursement ? invoice.UnpaidDisbursements : invoice.UnpaidAnticipatedDisbursements) ?? 0;
					var proposedAmount = decimal.Round((invoice?.Balance ?? 0) - unpaidUnbilled, 2, MidpointRounding.AwayFromZero);
					// With no retained amount, the proposed amount itself is the limit.
					var retainedAmount = invoice?.RetainedAmount ?? proposedAmount;

					// For example, a balance of 300 with 50 unpaid gives a proposed amount of 250.
					// With 400 available the row gets 250 and leaves 150, so a second invoice on
					// the same matter gets at most 150.
					target.AmountToPay = Math.Min(proposedAmount, Math.Max(0, Math.Min(retainedAmount, amountAvailable)));
					// Zero or negative amounts become null. The subtraction below then treats them
					// as 0.
					target.AmountToPay = target.AmountToPay <= 0 ? null : target.AmountToPay;
					var adjustedValue = amountAvailable - target.AmountToPay.GetValueOrDefault();

					maxMatterProtectedAmounts[invoice.MatterID] = adjustedValue;
				}
				else if (target.Disbursement != null)
				{
					var disbursement = target.Disbursement;
					// Tax is pro-rated to the remaining balance only when the disbursement was
					// posted excluding tax. For example, Tax 10 on Amount 100 with Balance 50
					// gives 5, and the calculated balance is 55. A zero Amount skips the division.
					var disbursementTax = (!disbursement.IsPostingIncTax && disbursement.Amount != 0) ? (disbursement.Tax / disbursement.Amount * disbursement.Balance) : 0;
					var calculatedDisbursementBalance = (disbursement.Balance + disbursementTax) ?? 0;
					// Disbursement rows need a matter ID; Value throws otherwise.
					var amountAvailable = maxMatterProtectedAmounts[disbursement.MatterID.Value];

					if (this._transferDisbursementsAtNet)
					{
						target.AmountToPay = Math.Round(Math.Min(amountAvailable, disbursement.Balance.GetValueOrDefault()), 2, MidpointRounding.AwayFromZero);
					}
					else
					{
						target.AmountToPay = Math.Round(Math.Min(amountAvailable, calculatedDisbursementBalance), 2, MidpointRounding.AwayFromZero);
					}

					var adjustedValue = amountAvailable - target.AmountToPay.GetValueOrDefault();

					maxMatterProtectedAmounts[disbursement.MatterID.Value] = adjustedValue;
				}
			}
		}

		/// <summary>
		/// Builds rows from imported allocations. Only invoice targets are kept, and any other
		/// target type is dropped.
		/// </summary>
		internal async Task<ItemTrackingList<UITrustToOfficeTarget>> AddCsvAllocationsAsync(IList<FormattedAllocationTarget> fats)
		{
			var targets = new ItemTrackingList<UITrustToOfficeTarget>();

			var matterIds = new List<long>();

			foreach (var target in fats)
			{
				if (target.AllocationTargetType != LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypes.Invoice)
				{
					continue;
				}

				var matterId = ((FormattedInvoice)target.Target).MatterID;

				if (!this.allMatterSummaries.ContainsKey(matterId))
				{
					matterIds.Add(matterId);
				}
			}

			// Only matters not yet cached are fetched, so the lookup on the cache below finds each
			// invoice's matter whenever the service returns it.
			if (matterIds.Count > 0)
			{
				await LoadMatterAccountSummary(matterIds);
			}

			foreach (var target in fats)
			{
				// Invoice target always use amount to pay
				if (target.AllocationTargetType == LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypes.Invoice)
				{
					var invoice = (FormattedInvoice)target.Target;

					// A missing edit amount becomes 0.
					invoice.AmountToPay = target.EditAmount.GetValueOrDefault();
					invoice.MatterAccountSummary = this.allMatterSummaries[invoice.MatterID];
					var target1 = new UITrustToOfficeTarget(invoice) { MatterSummary = invoice.MatterAccountSummary, MatterTotalTrustBalance = invoice.MatterAccountSummary?.TrustBalance, };

					targets.Add(target1);
				}
			}

			return targets;
		}

		private async Task LoadMatterAccountSummary(IList<long> matterIds)
		{
			// Duplicate IDs are removed so each matter is requested once.
			matterIds = matterIds.Distinct().ToArray();

			// Requests the three trust amount types in one page sized int.MaxValue, which returns
			// all results. ToDictionary throws if two summaries share a MatterID.
			foreach (var target in (await Task.Run(() => this.AccountingService.FindMatterAccountSummaries(new LANBEREX.BusinessCore.Interface.DataTypes.MatterSearchCriteria { MatterIDs = matterIds.ToArray() }, new[] { SummaryAmountType.TrustBalance, SummaryAmountType.ClearedTrustBalance, SummaryAmountType.ProtectedTrustAmount }, new LANBEREX.Infrastructure.Interface.PageInfo(0, int.MaxValue), false))).Select(ma => new UIMatterAccountSummary(ma, ma.Matter == null ? null : new FormattedMatter(this.EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Matter>(ma.Matter)))).ToDictionary(ma => ma.MatterID))
			{
				this.allMatterSummaries[target.Key] = target.Value;
			}
		}

		public bool AllowReceiptForUnpaidDisbursement => this._allowReceiptForUnpaidDisbursement;

		public void OpenMatter(long matterId)
		{
			// Runs the matter edit action on this work item and passes the matter ID.
			this.ActionCatalog.Execute("O:BusinessCore.EditMatter", this.WorkItem, this.View, matterId);
		}

		public void ViewInvoice(FormattedInvoice selected)
		{
			// Runs the invoice print action with a target that holds only the invoice ID.
			ActionCatalog.Execute("O:Accounting.PrintInvoice", this.WorkItem, this, new PrintInvoiceTarget { InvoiceID = selected.InvoiceID });
		}
	}
}
