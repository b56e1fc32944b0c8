/*
 * Loads and shows an accounting summary for the current matter, and saves its editable property
 * values when the matter is committed. Broker events keep the current matter and accounting matter
 * up to date. LoadMatterSummary starts DoLoadData through ExecuteAsync. DoLoadData fetches lookup
 * lists once and then the matter's figures in parallel into fields. CompleteLoadData turns those
 * fields into amount rows, ageing buckets and lists for View.UpdateData. The shared loading flag
 * blocks a second load while one runs and cancels matter commits during that time. The print
 * methods hand the current matter to catalog actions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Label = LANBEREX.Infrastructure.Domain.Label;
using InvoiceSearchCriteria = LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria;

namespace IxmeVex.Accounting.Client.Views
{
	public class MatterCoverViewPresenter : BaseAccountingPresenter<IMatterCoverView>
	{
		/// <summary>
		/// One fixed task id per presenter instance, so every load started by this presenter goes
		/// through ExecuteAsync under the same key.
		/// </summary>
		string LoadingTaskID = Guid.NewGuid().ToString();
		FormattedMatter matter;
		FormattedAccountingMatter accountingMatter;
		IList<InvoiceSummary> invoiceSummaries;
		UIMatterAccountSummary matterSummary;
		/// <summary>
		/// Holds one entry per known matter property, built in DoLoadData as a BindingList so the
		/// view can edit it. The commit handlers read it back.
		/// </summary>
		private IList<FormattedMatterPropertyValue> matterPropertyValues;
		private IList<UIDebtorPlan> _debtorPlans;
		private IList<UIRateSet> _rateSets;
		private IList<FormattedDiscount> _discounts;
		private IList<ReportVariationInfo> _invoiceTemplates;
		private IList<ControlledMoneyLedgerAggregate> controlledMonies;

		[ServiceDependency]
		public IBusinessCoreClientService BusinessCoreClientService { get; set; }

		public bool _ShowCombinedBalance;

		public override void OnViewReady()
		{
			base.OnViewReady();
		}

		protected override void OnViewSet()
		{
			base.OnViewSet();
		}

		#region Event Handlers

		/// <summary>
		/// The matter stored here is what LoadMatterSummary checks before loading and what the
		/// print actions receive.
		/// </summary>
		[EventSubscription("BusinessCore.MatterEditMatterChanged")]
		public void OnMatterEditMatterChanged(object sender, EventArgs<FormattedMatter> e)
		{
			matter = e.Data;

			View.SetContextMode(e.Data);
		}

		[EventSubscription("Accounting.MatterEditAccountingMatterChanged")]
		public void OnAccountingMatterChanged(object sender,
			EventArgs<FormattedAccountingMatter> e)
		{
			accountingMatter = e.Data;

			View.UpdateData(accountingMatter);
		}

		/// <summary>
		/// Only the active page saves property values. The view is committed before
		/// matterPropertyValues is read.
		/// </summary>
		[EventSubscription("BusinessCore.MatterEditMatterCommitted")]
		public void OnMatterEditMatterCommitted(object sender, EventArgs<FormattedMatter> e)
		{
			if (!View.IsPageActive)
				return;

			View.Commit();

			try
			{
				// Each property is sent as an ID/value pair. Afterwards the matter's own property
				// list is replaced with the inner entities, so the in-memory matter matches what
				// was sent. Any exception goes to a message box and is not rethrown.
				BusinessCoreService.UpdateMatterPropertyValues(e.Data.MatterID,
					matterPropertyValues.Select(
						mpv => new PropertyValueUpdateAggregate
						{
							PropertyID = mpv.PropertyID, PropertyValue = mpv.PropertyValue
						})
					.ToArray());

				e.Data.MatterPropertyValues.Assign(
					matterPropertyValues.Select(mpv => mpv.Inner).ToList());
			}
			catch (Exception ex)
			{
				this.MessageBoxService.Show(ex.Message, "Save Matter", MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Runs on the UI thread.
		/// </summary>
		[EventSubscription("BusinessCore.MatterEditMatterCommitting",
			ThreadOption.UserInterface)]
		public void OnMatterCommitting(object sender, MatterCommittingEventArgs e)
		{
			// While a load is rebuilding matterPropertyValues, the commit is cancelled outright.
			if (loading)
			{
				e.Cancel = true;

				return;
			}

			// Adds only values whose PropertyID is not already on the matter, and leaves existing
			// entries untouched. Example: the matter holds A and the list holds A and B, so only B
			// is added.
			if (matterPropertyValues != null)
				matter.MatterPropertyValues.AddRange(matterPropertyValues
					.Where(nmpv =>
						!matter.MatterPropertyValues.Any(empv =>
							empv.PropertyID == nmpv.PropertyID))
					.Select(pv => pv.Inner).ToList());
		}

		#endregion

		#region Public Methods

		private bool loading;

		bool initialized;

		/// <summary>
		/// A call is ignored while a load is running or before any matter has arrived.
		/// </summary>
		public void LoadMatterSummary()
		{
			if (loading)
				return;

			if (matter == null) return;

			ExecuteAsync(LoadingTaskID, DoLoadData, CompleteLoadData);
		}

		#endregion

		/// <summary>
		/// The summary report turns on all four sections: disbursements, fees, office ledger and
		/// trust ledger.
		/// </summary>
		public void PrintSummary()
		{
			var target = new PrintMatterSummaryTarget
			{
				ReportTitle = "Matter Details Report",
				Matter = matter,
				ShowDisbursements = true,
				ShowFees = true,
				ShowOfficeLedger = true,
				ShowTrustLedger = true,
			};
			ActionCatalog.Execute("O:Accounting.PrintMatterSummary", WorkItem, this, target);
		}

		/// <summary>
		/// Same target as PrintSummary, plus ShowBillableOnly.
		/// </summary>
		public void PrintPreBillReport()
		{
			var target = new PrintMatterSummaryTarget
			{
				ReportTitle = "Matter Pre-bill Report",
				Matter = matter,
				ShowDisbursements = true,
				ShowFees = true,
				ShowOfficeLedger = true,
				ShowTrustLedger = true,
				ShowBillableOnly = true
			};

			ActionCatalog.Execute("O:Accounting.PrintMatterPreBillReport", WorkItem, this, target);
		}

		public void PrintCombinedLedgerReport()
		{
			var target = new PrintCombinedLedgerTarget
			{
				Matter = matter
			};

			ActionCatalog.Execute("O:Accounting.PrintCombinedLedgerSummary", WorkItem, this, target);
		}

		/// <summary>
		/// Sets loading for the whole run, and the finally block clears it even when a fetch
		/// throws. Lookup data is fetched only on the first run. Because initialized is set only
		/// after LoadLookUpData returns, a failed lookup is retried on the next load.
		/// </summary>
		void DoLoadData(ExecutionState args)
		{
			loading = true;

			try
			{
				if (!initialized)
				{
					LoadLookUpData();

					initialized = true;
				}

				// Parallel.Invoke waits for all five actions to finish. Each action writes a
				// different field, so none of them relies on another's result. If any action
				// throws, Parallel.Invoke raises an AggregateException.
				Parallel.Invoke(
					() =>
					{
						matterSummary =
							new UIMatterAccountSummary(
								AccountingService.GetMatterAccountSummary(accountingMatter.MatterID,
									false), matter);
					},
					() =>
					{
						// Only issued invoices are fetched. These feed both Total Owing and the
						// debtor ageing.
						invoiceSummaries = AccountingService.FindInvoicesByCriteria(
							new InvoiceSearchCriteria { MatterID = matter.MatterID, InvoiceStatus = new[] { InvoiceStatusType.Issued } },
							new PageInfo());
					},
					() =>
					{
						// Needs matterProperties from LoadLookUpData. When a property has several
						// values, LastOrDefault keeps the last one. A property with no value gets
						// an empty MatterPropertyValue, so every known property still appears.
						matterPropertyValues = new BindingList<FormattedMatterPropertyValue>(
							matterProperties.Values
								.Select(
									mp =>
										new FormattedMatterPropertyValue(
											matter.MatterPropertyValues.LastOrDefault(
												mpv => mpv.PropertyID == mp.PropertyID) ??
											new MatterPropertyValue())
										{
											Property = new UIProperty(mp)
										}
									)
								.ToList());
					},
					() =>
					{
						controlledMonies =
							AccountingService.FindControlledMoneyLedgers(accountingMatter.MatterID);
					},
					() =>
					{
						// Each configured template uses its ContextID as the variation.
						_invoiceTemplates = new List<ReportVariationInfo>(AccountingConfig
							.InvoiceTemplates
							.Select(tp =>
								new ReportVariationInfo(
									"report://LANBEREX.SmartClient.Accounting/InvoiceReport")
								{
									Name = tp.Name,
									Variation = tp.ContextID.ToString(),
									Description = tp.Description,
								}));

						// The built-in entry is placed first, with the Guid.Empty variation.
						_invoiceTemplates.Insert(0,
							new ReportVariationInfo(
								"report://LANBEREX.SmartClient.Accounting/InvoiceReport")
							{
								Name = "Built-in Template", Variation = Guid.Empty.ToString()
							});
					});
			}
			finally
			{
				loading = false;
			}
		}

		/// <summary>
		/// Both lookups are keyed by property name. ToDictionary throws if two properties share a
		/// name.
		/// </summary>
		Dictionary<string, MatterProperty> matterProperties;
		private Dictionary<string, IList<PropertyValue>> propertyValuesLookup;


		/// <summary>
		/// Loads matter properties and their allowed values, debtor plans, active rate sets and
		/// discounts for the view's pickers.
		/// </summary>
		private void LoadLookUpData()
		{
			var allProperties = BusinessCoreService.FindProperties(
				(long)PropertyType.MatterProperty)
				;

			matterProperties = allProperties
				.ToDictionary(pa => pa.Property.Property.PropertyName,
					pa => EntityTranslatorService.Translate<MatterProperty>(pa.Property));

			propertyValuesLookup = allProperties
				.ToDictionary(pa => pa.Property.Property.PropertyName,
					pa => (IList<PropertyValue>)pa.PropertyValues
						.Select(v => EntityTranslatorService.Translate<PropertyValue>(v)).ToList());

			_debtorPlans =
				AccountingService.FindDebtorPlans()
					.Select(dp => new UIDebtorPlan(EntityTranslatorService.Translate<DebtorPlan>(dp)))
					.ToList();

			_rateSets =
				AccountingService.FindRateSets(new RateSetCriteria { ActiveOnly = true })
					.Select(rs => new UIRateSet(rs))
					.ToList();
			_discounts = AccountingService.FindDiscounts(new DiscountSearchCriteria())
				.Select(e => new FormattedDiscount(e)).ToList();

			// A rate set that is no longer active is fetched by ID and appended, so the matter's
			// current setting still appears in the list.
			if (accountingMatter != null &&
			    accountingMatter.RateSetID.HasValue &&
			    !_rateSets.Any(x => x.RateSetID == accountingMatter.RateSetID))
			{
				var rateSets =
					AccountingService.FindRateSets(new RateSetCriteria
						{
							RateSetID = accountingMatter.RateSetID
						});
				var temprateSet = rateSets.Select(rs => new UIRateSet(rs)).FirstOrDefault();

				if (temprateSet != null)
					_rateSets.Add(temprateSet);
			}


			// If BillingRateSetID equals RateSetID, the Any check sees the entry added just above
			// and does not add it a second time.
			if (accountingMatter != null &&
			    accountingMatter.BillingRateSetID.HasValue &&
			    !_rateSets.Any(y => y.RateSetID == accountingMatter.BillingRateSetID))
			{
				var billingRateSets =
					AccountingService.FindRateSets(new RateSetCriteria
						{
							RateSetID = accountingMatter.BillingRateSetID
						});
				var tempbillingRateSet = billingRateSets.Select(rs => new UIRateSet(rs)).FirstOrDefault();

				if (tempbillingRateSet != null)
					_rateSets.Add(tempbillingRateSet);
			}
		}

		/// <summary>
		/// Returns null until the first load has run LoadLookUpData.
		/// </summary>
		public IDictionary<string, IList<PropertyValue>> PropertyValues
		{
			get { return propertyValuesLookup; }
		}

		public void SaveAccountingMatter(FormattedAccountingMatter accountingMatter)
		{
			AccountingService.SaveAccountingMatter(accountingMatter.Inner);
		}

		public void SaveMatterDataUpdate(MatterDataUpdateAggregate updateAggregate)
		{
			BusinessCoreService.SaveMatterDataUpdate(updateAggregate);
		}


		/// <summary>
		/// Runs after DoLoadData and rethrows its error. Rows are added in the order the view shows
		/// them.
		/// </summary>
		void CompleteLoadData(ExecutionState args)
		{
			if (args.Error != null)
				throw args.Error;

			var amountSummaries = new List<AmountSummaryItem>();

			// Labels are fetched again on every load and include disabled ones.
			var labels = AccountingService.FindLabels(
				new LabelCriteria { Type = (short)LabelType.Matter, ShowEnabledOnly = false })
				.ToList();
				
			IList<UILabel> allLabels = new DecoratedItemTrackingList<Label, UILabel>(labels,
				entity => new UILabel(entity));

			amountSummaries.Add(new AmountSummaryItem(UIResources.TrustBalance,
				matterSummary.TrustBalance,
				FormatResources.CurrencyCreditPositive));
			amountSummaries.Add(new AmountSummaryItem(UIResources.ClearedTrustBalance,
				matterSummary.ClearedTrustBalance,
				FormatResources.CurrencyCreditPositive));
			amountSummaries.Add(new AmountSummaryItem(UIResources.TrustProtectedAmount,
				matterSummary.ProtectedTrustAmount));

			amountSummaries.Add(new AmountSummaryItem(UIResources.OfficeBalance,
				matterSummary.OfficeBalance, FormatResources.CurrencyDebitPositive));

			amountSummaries.Add(new AmountSummaryItem(UIResources.ControlledMoniesBalance,
				matterSummary.ControlledMoniesBalance,
				FormatResources.CurrencyCreditPositive));

			// Adds one row per controlled money ledger. The balance is negated before display in
			// the credit-positive format.
			foreach (var controlledMonies in controlledMonies)
			{
				amountSummaries.Add(new AmountSummaryItem(
					$"{UIResources.ControlledMoniesAccount} ({controlledMonies.Account.AccountName}):",
					-controlledMonies.CurrentBalance, FormatResources.CurrencyCreditPositive));
			}
			 
			amountSummaries.Add(new AmountSummaryItem("Unbilled Fees",
				matterSummary.UnbilledFees, matterSummary.UnbilledFeesTax));
			amountSummaries.Add(new AmountSummaryItem("Unbilled Cost Recovery",
				matterSummary.UnbilledCostRecoveries, matterSummary.UnbilledCostRecoveriesTax));
			amountSummaries.Add(new AmountSummaryItem("Unbilled Disbursement",
				matterSummary.UnbilledDisbursements, matterSummary.UnbilledDisbursementsTax));
			amountSummaries.Add(new AmountSummaryItem("Unbilled Anticipated Disbursement",
				matterSummary.UnbilledAnticipatedDisbursements,
				matterSummary.UnbilledAnticipatedDisbursementsTax));
			// Adds the four unbilled amounts and, separately, their four taxes. Example: fees 100
			// with tax 10 and disbursements 50 with tax 5 give 150 and 15.
			amountSummaries.Add(new AmountSummaryItem("Total Unbilled",
				matterSummary.UnbilledFees + matterSummary.UnbilledCostRecoveries +
				matterSummary.UnbilledDisbursements + matterSummary.UnbilledAnticipatedDisbursements,
				matterSummary.UnbilledFeesTax + matterSummary.UnbilledCostRecoveriesTax +
				matterSummary.UnbilledDisbursementsTax +
				matterSummary.UnbilledAnticipatedDisbursementsTax));

			// Uses UnbilledDisbursementsBalance rather than UnbilledDisbursements, plus fee tax
			// and expense tax, every issued invoice balance (null counts as 0) and office credits.
			// The sum is nullable: if any term is null the lifted total is null, and
			// GetValueOrDefault makes the row 0.
			amountSummaries.Add(new AmountSummaryItem("Total Owing",
				(matterSummary.UnbilledFees + matterSummary.UnbilledCostRecoveries +
				matterSummary.UnbilledDisbursementsBalance +
				matterSummary.UnbilledAnticipatedDisbursements +
				matterSummary.UnbilledFeesTax + matterSummary.UnbilledExpensesTax +
				invoiceSummaries.Sum(ivs => ivs.Invoice.Balance.GetValueOrDefault()) +
				matterSummary.OfficeCredits).GetValueOrDefault()));

			amountSummaries.Add(new AmountSummaryItem("Billed Fees",
				matterSummary.BilledFees, matterSummary.BilledFeesTax));
			amountSummaries.Add(new AmountSummaryItem("Billed Cost Recovery",
				matterSummary.BilledCostRecoveries, matterSummary.BilledCostRecoveriesTax));
			amountSummaries.Add(new AmountSummaryItem("Billed Disbursement",
				matterSummary.BilledDisbursements, matterSummary.BilledDisbursementsTax));
			amountSummaries.Add(new AmountSummaryItem("Billed Anticipated Disbursement",
				matterSummary.BilledAnticipatedDisbursements,
				matterSummary.BilledAnticipatedDisbursementsTax));
			amountSummaries.Add(new AmountSummaryItem("Total Billed",
				matterSummary.BilledFees + matterSummary.BilledCostRecoveries +
				matterSummary.BilledDisbursements + matterSummary.BilledAnticipatedDisbursements,
				matterSummary.BilledFeesTax + matterSummary.BilledCostRecoveriesTax +
				matterSummary.BilledDisbursementsTax +
				matterSummary.BilledAnticipatedDisbursementsTax));

			amountSummaries.Add(new AmountSummaryItem("Discounts Given",
				matterSummary.DiscountsGiven, matterSummary.DiscountsGivenTax));

			// The difference between the unbilled disbursements and their remaining balance.
			// Example: 200 − 150 gives 50.
			amountSummaries.Add(new AmountSummaryItem("Disbursements Unbilled Receipts", matterSummary.UnbilledDisbursements - matterSummary.UnbilledDisbursementsBalance, 0m, null));

			amountSummaries.Add(new AmountSummaryItem("Credit Notes", matterSummary.CreditNotes, FormatResources.CurrencyCreditPositive));
			amountSummaries.Add(new AmountSummaryItem("Credit Funds", matterSummary.CreditFunds, FormatResources.CurrencyCreditPositive));
			amountSummaries.Add(new AmountSummaryItem("Total Credits", matterSummary.OfficeCredits, FormatResources.CurrencyCreditPositive));

			var ageingItems = new List<NameValuePair>();

			// The ranges are ages in days, tested by ApplyFilter. Max 30 is invoices up to 30 days
			// old. Min 30/Max 60 and Min 60/Max 90 are the middle bands. Min 90 is anything older.
			// An invoice exactly 30 days old falls in Current, because the lower bound is
			// inclusive.
			var ranges = new Range[]
			{
				new Range {Max = 30},
				new Range {Min = 30, Max = 60},
				new Range {Min = 60, Max = 90},
				new Range {Min = 90},
			};

			// A range with no Min is labelled "Current"; the others are labelled "> N Days". A
			// null balance is skipped by Sum.
			foreach (var range in ranges)
				ageingItems.Add(new NameValuePair
				{
					Name = string.Format("{0}",
						range.Min != null ? string.Format("> {0} Days", range.Min) : "Current"),
						Value = invoiceSummaries.Where(ivs => ApplyFilter(range, ivs))
							.Sum(ivs => ivs.Invoice.Balance)
				});

			// The four ranges cover every invoice date exactly once, so this total matches the sum
			// of the buckets.
			ageingItems.Add(new NameValuePair
			{
				Name = "Total Debtors",
				Value = invoiceSummaries.Sum(ivs => ivs.Invoice.Balance.GetValueOrDefault())
			});

			// Cost centres are fetched on every completion and are not cached with the other
			// lookups.
			var costCentres = new DecoratedItemTrackingList<CostCentre, UICostCentre>(
				AccountingService.FindCostCentres(new CostCentreCriteria()).ToList(), entity => new UICostCentre(entity));
			View.UpdateData(amountSummaries, ageingItems, matterPropertyValues,
				_debtorPlans, _rateSets, costCentres, _invoiceTemplates, _discounts, allLabels);
		}

		/// <summary>
		/// Returns false when the invoice is newer than Min days or older than Max days. A missing
		/// bound is never checked. Example: with Min 30 and Max 60, an invoice 45 days old is kept
		/// and one 10 days old is rejected.
		/// </summary>
		Boolean ApplyFilter(Range range, InvoiceSummary ivs)
		{
			if ((range.Min != null && ivs.Invoice.InvoiceDate >= DateTime.Today.AddDays(-range.Min.Value)) ||
				 (range.Max != null && ivs.Invoice.InvoiceDate < DateTime.Today.AddDays(-range.Max.Value)))
				return false;

			return true;
		}
	}
}
