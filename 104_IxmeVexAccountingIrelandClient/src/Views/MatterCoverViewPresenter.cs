/*
 * Backs the matter cover page, where a matter's balances, unbilled and billed totals, debtor
 * aging, custom property values and lookup lists are shown and edited. Matter-change events store
 * the current matter and accounting matter. LoadMatterSummary then runs DoLoadData in the
 * background and CompleteLoadData afterwards, which builds the rows and hands them to the view.
 * Lookup data is fetched once per presenter instance before the first parallel load, because the
 * property-value step reads the dictionaries it fills. Two handlers on the matter-committing event
 * cancel a commit while a load is running, merge edited property values into the matter and push
 * them to the business-core service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Constants;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.BusinessCore.Interface.DataTypes;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    #region Presenter Definition
    /// <summary>
    /// Drives an IMatterCoverView. It keeps the fetched data in fields between the background load
    /// and its completion step, and uses them again when the matter is saved.
    /// </summary>
    public class MatterCoverViewPresenter : BaseAccountingPresenter<IMatterCoverView>
    {

        #region Fields
        /// <summary>
        /// Current matter, set by OnMatterEditMatterChanged. LoadMatterSummary does nothing until
        /// this is non-null.
        /// </summary>
        private FormattedMatter matter = null;
        /// <summary>
        /// Current accounting matter, set by OnAccountingMatterChanged. DoLoadData reads its
        /// MatterID, and LoadLookUpData reads its rate set IDs.
        /// </summary>
        private FormattedAccountingMatter accountingMatter = null;
        /// <summary>
        /// Draft invoices for the matter, filled in DoLoadData. They feed "Total Owing" and every
        /// debtor-aging bucket.
        /// </summary>
        private IList<InvoiceSummary> invoiceSummaries = null;
        private UIMatterAccountSummary matterSummary = null;

        /// <summary>
        /// One editable value per known matter property, built in DoLoadData. The view binds to it,
        /// and both commit handlers read it.
        /// </summary>
        private IList<FormattedMatterPropertyValue> matterPropertyValues = null;
        private IList<UIDebtorPlan> _debtorPlans;
        private IList<UIRateSet> _rateSets;
        private IList<FormattedDiscount> _discounts;
        private IList<ReportVariationInfo> _invoiceTemplates;
        private IList<ControlledMoneyLedgerAggregate> controlledMonies;
        /// <summary>
        /// When true, the trust and office balances are merged into one "Combined Balance" row, and
        /// the client-fund rows get alternate labels.
        /// </summary>
        public bool _ShowCombinedBalance;
        /// <summary>
        /// True only while DoLoadData runs. It blocks a second load and cancels matter commits, so
        /// half-built lists are never saved.
        /// </summary>
        private bool loading;
        /// <summary>
        /// Set after LoadLookUpData succeeds once, so later reloads skip the lookup calls.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Unique for each presenter instance, so ExecuteAsync calls from different instances use
        /// distinct task IDs.
        /// </summary>
        private string LoadingTaskID = Guid.NewGuid().ToString();

        #endregion

        #region Constructors & Finalizer

        #endregion

        #region Service handlers
        // ReSharper disable CSharpWarnings::CS1591
        [EventSubscription("BusinessCore.MatterEditMatterChanged")]
        public void OnMatterEditMatterChanged(object sender, EventArgs<FormattedMatter> e)
        {
            // Only stores the matter and does not start a load. The view is expected to call
            // LoadMatterSummary afterwards.
            matter = e.Data;
            View.SetContextMode(e.Data);
        }

        [EventSubscription("Accounting.MatterEditAccountingMatterChanged")]
        public void OnAccountingMatterChanged(object sender, EventArgs<FormattedAccountingMatter> e)
        {
            accountingMatter = e.Data;
            View.UpdateData(accountingMatter);
        }

        /// <summary>
        /// Runs on the UI thread and only when this page is active. View.Commit must come first so
        /// that pending edits reach matterPropertyValues before they are sent. A service failure is
        /// shown to the user but does not cancel the matter commit.
        /// </summary>
        [EventSubscription("BusinessCore.MatterEditMatterCommitting", ThreadOption = ThreadOption.UserInterface)]
        public void OnMatterEditMatterCommitted(object sender, MatterCommittingEventArgs e)
        {
            if (!View.IsPageActive)
                return;

            View.Commit();
            try
            {
                // Sends only the property ID and value for each item.
                BusinessCoreService.UpdateMatterPropertyValues(e.Matter.MatterID, matterPropertyValues.Select(
                    mpv => new PropertyValueUpdateAggregate
                    {
                        PropertyID = mpv.PropertyID,
                        PropertyValue = mpv.PropertyValue,
                    }).ToArray());

                // After a successful service call, the matter's own collection is replaced with
                // the saved values, so it matches what was stored.
                e.Matter.MatterPropertyValues.Assign(
                    matterPropertyValues.Select(mpv => mpv.Inner).ToList());
            }
            catch (Exception ex)
            {
                MessageBoxService.Show(ex.Message, "Save Matter", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Subscribes to the same committing event as OnMatterEditMatterCommitted. Setting Cancel
        /// here stops a save that would otherwise read lists still being rebuilt by DoLoadData.
        /// </summary>
        [EventSubscription("BusinessCore.MatterEditMatterCommitting", ThreadOption = ThreadOption.UserInterface)]
        public void OnMatterCommitting(object sender, MatterCommittingEventArgs e)
        {
            if (loading)
            {
                e.Cancel = true;
                return;
            }
            // Adds only values whose PropertyID is not already on the matter. For example, if the
            // matter holds property 7 and the page holds 7 and 9, only 9 is added, and the
            // existing 7 entry is left as it was.
            if (matterPropertyValues != null)
                matter.MatterPropertyValues.AddRange(matterPropertyValues
                    .Where(nmpv => !matter.MatterPropertyValues.Any(empv => empv.PropertyID == nmpv.PropertyID))
                    .Select(pv => pv.Inner));
        }
        #endregion

        #region View Events

        /// <summary>
        /// Entry point for the view. It returns without work while a load is running or before any
        /// matter has arrived.
        /// </summary>
        public void LoadMatterSummary()
        {
            if (loading)
                return;
            if (matter == null)
                return;

            // DoLoadData runs under LoadingTaskID, and CompleteLoadData then receives its
            // ExecutionState, including any error.
            ExecuteAsync(LoadingTaskID, DoLoadData, CompleteLoadData, null);
        }

        public void PrintSummary()
        {
            // Full matter summary: fees, disbursements, office and trust ledgers, all included.
            PrintMatterSummaryTarget target = new PrintMatterSummaryTarget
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

        public void PrintPreBillReport()
        {
            // Same sections as PrintSummary, but ShowBillableOnly limits the report to billable
            // items.
            PrintMatterSummaryTarget target = new PrintMatterSummaryTarget
            {
                ReportTitle = "Matter Pre-bill Report",
                Matter = matter,
                ShowDisbursements = true,
                ShowFees = true,
                ShowOfficeLedger = true,
                ShowTrustLedger = true,
                ShowBillableOnly = true,
            };
            ActionCatalog.Execute("O:Accounting.PrintMatterPreBillReport", WorkItem, this, target);
        }

        public void PrintCombinedLedgerReport()
        {
            // The combined-ledger report only needs the matter, and the action is dispatched by
            // its catalog ID.
            PrintCombinedLedgerTarget target = new PrintCombinedLedgerTarget()
            {
                Matter = matter

            };
            ActionCatalog.Execute("O:Accounting.PrintCombinedLedgerSummary", WorkItem, this, target);

        }

        #endregion

        #region Methods
        /// <summary>
        /// Background half of the load. The five lambdas in Parallel.Invoke each write a different
        /// field, so they do not compete. The finally block clears loading even when a service call
        /// throws.
        /// </summary>
        private void DoLoadData(ExecutionState args)
        {
            loading = true;
            try
            {

                // Lookup data comes first because the property-value lambda below enumerates
                // matterProperties. If the lookup throws, initialized stays false and the next
                // load tries again.
                if (!initialized)
                {
                    LoadLookUpData();
                    initialized = true;
                }

                // Parallel.Invoke returns only after all five actions finish. If any of them
                // throws, the exceptions are rethrown together as an AggregateException.
                Parallel.Invoke(
                    () => matterSummary = new UIMatterAccountSummary(AccountingService.GetMatterAccountSummary(accountingMatter.MatterID, false), matter),
                    () => invoiceSummaries = AccountingService.FindInvoicesByCriteria(new LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria { MatterID = matter.MatterID, InvoiceStatus = new[] { InvoiceStatusType.Draft } }, new PageInfo()),
                    () => matterPropertyValues = new BindingList<FormattedMatterPropertyValue>(
                        matterProperties.Values.Select(mp => new FormattedMatterPropertyValue(matter.MatterPropertyValues.LastOrDefault(mpv => mpv.PropertyID == mp.PropertyID) ?? new MatterPropertyValue())
                            {
                                Property = new UIProperty(mp),
                            }).ToList()),
                    () => controlledMonies = AccountingService.FindControlledMoneyLedgers(accountingMatter.MatterID),
                    () =>
                    {
                        // Builds the template list from the configured invoice templates, using
                        // each template's ContextID as the variation.
                        _invoiceTemplates = new List<ReportVariationInfo>(
                            AccountingConfig.InvoiceTemplates.Select(tp => new ReportVariationInfo("report://LANBEREX.SmartClient.Accounting/InvoiceReport")
                            {
                                Name = tp.Name,
                                Variation = tp.ContextID.ToString(),
                                Description = tp.Description
                            }));
                        // Puts the built-in template at index 0, so it is always the first choice,
                        // ahead of the configured templates.
                        _invoiceTemplates.Insert(0, new ReportVariationInfo("report://LANBEREX.SmartClient.Accounting/InvoiceReport") { Name = "Built-in Template", Variation = Guid.Empty.ToString() });
                    }
                    );
            }
            finally
            {
                loading = false;
            }
        }

        /// <summary>
        /// Saves the given accounting matter's inner entity directly. The parameter hides the field
        /// of the same name.
        /// </summary>
        public void SaveAccountingMatter(FormattedAccountingMatter accountingMatter)
        {
            AccountingService.SaveAccountingMatter(accountingMatter.Inner);
        }


        public void SaveMatterDataUpdate(MatterDataUpdateAggregate updateAggregate)
        {
            BusinessCoreService.SaveMatterDataUpdate(updateAggregate);
        }

        /// <summary>
        /// Maps each property name to its allowed values. It is null until the first load has run
        /// LoadLookUpData.
        /// </summary>
        public IDictionary<string, IList<PropertyValue>> PropertyValues => propertyValuesLookup;

        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreClientService { get; set; }

        /// <summary>
        /// Completion half of the load. A background error is rethrown here. Otherwise it builds
        /// the summary rows in display order: balances, controlled monies, unbilled, billed, then
        /// other amounts. Labels and cost centres are fetched on every load instead of once.
        /// </summary>
        private void CompleteLoadData(ExecutionState args)
        {
            if (args.Error != null)
                throw args.Error;

            var summaryItems = new List<AmountSummaryItem>();

            var labels = AccountingService.FindLabels(new LabelCriteria { Type = (short)LabelType.Matter, ShowEnabledOnly = false }).ToList();
            var labelList = new DecoratedItemTrackingList<LANBEREX.Infrastructure.Domain.Label, UILabel>(
                labels,
                entity => new UILabel(entity));

            // Combined balance first
            if (_ShowCombinedBalance)
                summaryItems.Add(new AmountSummaryItem("Combined Balance", (matterSummary.TrustBalance + matterSummary.OfficeBalance), SelbeRa.Accounting.Resources.FormatResources.CurrencyCreditPositive));

            // Balances
            if (!_ShowCombinedBalance)
                summaryItems.Add(new AmountSummaryItem(SelbeRa.Accounting.Resources.UIResources.TrustBalance, matterSummary.TrustBalance, SelbeRa.Accounting.Resources.FormatResources.CurrencyCreditPositive));
            // Only the row label depends on the combined flag. For example, trust 100 and office
            // 50 give a "Combined Balance" row of 150 in place of two separate rows.
            if (_ShowCombinedBalance)
                summaryItems.Add(new AmountSummaryItem("Cleared Client Funds", matterSummary.ClearedTrustBalance, SelbeRa.Accounting.Resources.FormatResources.CurrencyCreditPositive));
            else
                summaryItems.Add(new AmountSummaryItem(SelbeRa.Accounting.Resources.UIResources.ClearedTrustBalance, matterSummary.ClearedTrustBalance, SelbeRa.Accounting.Resources.FormatResources.CurrencyCreditPositive));
            if (_ShowCombinedBalance)
                summaryItems.Add(new AmountSummaryItem("Protected Client Funds", matterSummary.ProtectedTrustAmount, null));
            else
                summaryItems.Add(new AmountSummaryItem(SelbeRa.Accounting.Resources.UIResources.TrustProtectedAmount, matterSummary.ProtectedTrustAmount, null));
            if (!_ShowCombinedBalance)
                summaryItems.Add(new AmountSummaryItem(SelbeRa.Accounting.Resources.UIResources.OfficeBalance, matterSummary.OfficeBalance, SelbeRa.Accounting.Resources.FormatResources.CurrencyDebitPositive));
            summaryItems.Add(new AmountSummaryItem(SelbeRa.Accounting.Resources.UIResources.ControlledMoniesBalance, matterSummary.ControlledMoniesBalance, SelbeRa.Accounting.Resources.FormatResources.CurrencyCreditPositive));

            // Adds one row per controlled-money ledger. The balance is negated, so a ledger
            // CurrentBalance of -200 shows as 200 under the credit-positive format.
            foreach (var cml in controlledMonies)
            {
                summaryItems.Add(new AmountSummaryItem($"{SelbeRa.Accounting.Resources.UIResources.ControlledMoniesAccount} ({cml.Account.AccountName}):",
                    -cml.CurrentBalance, SelbeRa.Accounting.Resources.FormatResources.CurrencyCreditPositive));
            }

            // Unbilled amounts
            summaryItems.Add(new AmountSummaryItem("Unbilled Fees", matterSummary.UnbilledFees, matterSummary.UnbilledFeesTax));
            // Each unbilled row carries its amount and its tax separately. "Total Unbilled" below
            // sums the four amounts and the four taxes in separate totals.
            summaryItems.Add(new AmountSummaryItem("Unbilled Cost Recovery", matterSummary.UnbilledCostRecoveries, matterSummary.UnbilledCostRecoveriesTax));
            summaryItems.Add(new AmountSummaryItem("Unbilled Disbursement", matterSummary.UnbilledDisbursements, matterSummary.UnbilledDisbursementsTax));
            summaryItems.Add(new AmountSummaryItem("Unbilled Anticipated Disbursement", matterSummary.UnbilledAnticipatedDisbursements, matterSummary.UnbilledAnticipatedDisbursementsTax));
            summaryItems.Add(new AmountSummaryItem("Total Unbilled", (matterSummary.UnbilledFees + matterSummary.UnbilledCostRecoveries +
                matterSummary.UnbilledDisbursements + matterSummary.UnbilledAnticipatedDisbursements), (matterSummary.UnbilledFeesTax + matterSummary.UnbilledCostRecoveriesTax +
                matterSummary.UnbilledDisbursementsTax + matterSummary.UnbilledAnticipatedDisbursementsTax), null));
            // Uses the disbursement balance, not the gross unbilled disbursements, and adds draft
            // invoice balances plus office credits. If the sum comes out null, it shows 0.
            summaryItems.Add(new AmountSummaryItem("Total Owing", (matterSummary.UnbilledFees + matterSummary.UnbilledCostRecoveries +
                matterSummary.UnbilledDisbursementsBalance + matterSummary.UnbilledAnticipatedDisbursements +
                matterSummary.UnbilledFeesTax + matterSummary.UnbilledExpensesTax + invoiceSummaries.Sum(ivs => ivs.Invoice.Balance ?? 0) + matterSummary.OfficeCredits) ?? 0, null));

            // Billed amounts
            summaryItems.Add(new AmountSummaryItem("Billed Fees", matterSummary.BilledFees, matterSummary.BilledFeesTax));
            summaryItems.Add(new AmountSummaryItem("Billed Cost Recovery", matterSummary.BilledCostRecoveries, matterSummary.BilledCostRecoveriesTax));
            summaryItems.Add(new AmountSummaryItem("Billed Disbursement", matterSummary.BilledDisbursements, matterSummary.BilledDisbursementsTax));
            summaryItems.Add(new AmountSummaryItem("Billed Anticipated Disbursement", matterSummary.BilledAnticipatedDisbursements, matterSummary.BilledAnticipatedDisbursementsTax));
            // Receipts already applied against unbilled disbursements. For example, 500 unbilled
            // with a 300 balance gives 200.
            summaryItems.Add(new AmountSummaryItem("Disbursements Unbilled Receipts", matterSummary.UnbilledDisbursements - matterSummary.UnbilledDisbursementsBalance, 0M));

            // Other amounts
            summaryItems.Add(new AmountSummaryItem("Discounts Given", matterSummary.DiscountsGiven, matterSummary.DiscountsGivenTax));
            summaryItems.Add(new AmountSummaryItem("Credit Notes", matterSummary.CreditNotes, SelbeRa.Accounting.Resources.FormatResources.CurrencyCreditPositive));
            summaryItems.Add(new AmountSummaryItem("Credit Funds", matterSummary.CreditFunds, SelbeRa.Accounting.Resources.FormatResources.CurrencyCreditPositive));
            summaryItems.Add(new AmountSummaryItem("Total Credits", matterSummary.OfficeCredits, SelbeRa.Accounting.Resources.FormatResources.CurrencyCreditPositive));

            var debtorsCategories = new List<NameValuePair>();

            // Aging buckets in days before today. A null Min means no lower age limit, and a null
            // Max means no upper limit.
            var categories = new[]
            {
                new LANBEREX.Infrastructure.Library.DataTypes.Range{ Min=null, Max=30 },
                new LANBEREX.Infrastructure.Library.DataTypes.Range{ Min=30, Max=60 },
                new LANBEREX.Infrastructure.Library.DataTypes.Range{ Min=60, Max=90 },
                new LANBEREX.Infrastructure.Library.DataTypes.Range{ Min=90, Max=null }
            };
            // An invoice falls in a bucket when its date is before today minus Min and on or after
            // today minus Max. An invoice exactly 30 days old is not before today-30, so it lands
            // in "Current". One 45 days old lands in "> 30 Days". An empty bucket sums to null and
            // shows 0.
            foreach (var range in categories)
                debtorsCategories.Add(new NameValuePair
                {
                    Name = string.Format("{0}", range.Min.HasValue ? string.Format("> {0} Days", range.Min.Value) : "Current"),
                    Value = invoiceSummaries.Where(
                        ivs => (!range.Min.HasValue || ivs.Invoice.InvoiceDate < DateTime.Today.AddDays(-range.Min.Value)) &&
                          (!range.Max.HasValue || ivs.Invoice.InvoiceDate >= DateTime.Today.AddDays(-range.Max.Value)))
                        .Sum(ivs => ivs.Invoice.Balance) ?? 0
                });

            // Totals every draft invoice balance, treating a null balance as 0, so it equals the
            // sum of the four buckets.
            debtorsCategories.Add(new NameValuePair { Name = "Total Debtors", Value = invoiceSummaries.Sum(ivs => ivs.Invoice.Balance ?? 0) });

            var costCentres = new DecoratedItemTrackingList<CostCentre, UICostCentre>(
                AccountingService.FindCostCentres(new CostCentreCriteria()).ToList(),
                entity => new UICostCentre(entity));

            // Hands over all the rows and cached lookup lists in one call.
            View.UpdateData(summaryItems, debtorsCategories, matterPropertyValues, _debtorPlans, _rateSets, costCentres, _invoiceTemplates, _discounts, labelList);
        }

        /// <summary>
        /// Fills the property dictionaries and the debtor plan, rate set and discount lists. All of
        /// these are kept for later loads.
        /// </summary>
        private void LoadLookUpData()
        {
            // Both dictionaries are keyed by property name. ToDictionary throws if two properties
            // share a name, and that fails the whole load.
            var allMatterProperties = BusinessCoreService.FindProperties(1);
            matterProperties = allMatterProperties.ToDictionary(pa => pa.Property.Property.PropertyName, pa => EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.MatterProperty>(pa.Property));
            propertyValuesLookup = allMatterProperties.ToDictionary(pa => pa.Property.Property.PropertyName, pa =>
                (IList<PropertyValue>)pa.PropertyValues.Select(ag => EntityTranslatorService.Translate<PropertyValue>(ag)).ToList());

            // Used by view
            _debtorPlans = AccountingService.FindDebtorPlans().Select(dp => new UIDebtorPlan(EntityTranslatorService.Translate<DebtorPlan>(dp))).ToList();

            // Used by view
            _rateSets = AccountingService.FindRateSets(new RateSetCriteria { ActiveOnly = true }).Select(rs => new UIRateSet(rs)).ToList();
            // Rate sets were fetched as active only. The two checks below add the matter's own
            // rate set and billing rate set when they are missing from the list, so the view can
            // still show a matter's current choice.
            _discounts = AccountingService.FindDiscounts(new DiscountSearchCriteria()).Select(a => new FormattedDiscount(a)).ToList();
            if (accountingMatter != null && accountingMatter.RateSetID.HasValue && !_rateSets.Any(rs => rs.RateSetID == accountingMatter.RateSetID))
            {
                // Adds the set only when the lookup finds it.
                UIRateSet newRateSetItem = AccountingService.FindRateSets(new RateSetCriteria { RateSetID = accountingMatter.RateSetID }).Select(rs => new UIRateSet(rs)).FirstOrDefault();
                if (newRateSetItem != null)
                    _rateSets.Add(newRateSetItem);
            }
            // Runs after the first check has possibly added a set. If the billing rate set is the
            // same as the rate set, it is already in the list and is not added twice.
            if (accountingMatter != null && accountingMatter.BillingRateSetID.HasValue && !_rateSets.Any(rs => rs.RateSetID == accountingMatter.BillingRateSetID))
            {
                UIRateSet newRateSetItem = AccountingService.FindRateSets(new RateSetCriteria { RateSetID = accountingMatter.BillingRateSetID }).Select(rs => new UIRateSet(rs)).FirstOrDefault();
                if (newRateSetItem != null)
                    _rateSets.Add(newRateSetItem);
            }
        }
        #endregion
        // ReSharper restore CSharpWarnings::CS1591

        #region Backing Fields and Private Functions

        #region Backing vars and functions
        private IDictionary<string, LANBEREX.Infrastructure.Domain.MatterProperty> matterProperties;
        /// <summary>
        /// Both fields are filled by LoadLookUpData. matterProperties is read by the property-value
        /// step of DoLoadData, and propertyValuesLookup is exposed through PropertyValues.
        /// </summary>
        private IDictionary<string, IList<PropertyValue>> propertyValuesLookup;
        #endregion
        #endregion
    }
    #endregion
}
