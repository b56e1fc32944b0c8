/*
 * Builds the accounting summary for the client being edited and hands it to the view. The two
 * event-broker handlers keep `_contextClient` current and forward commits to the view.
 * `LoadClientSummary` runs seven lookups in parallel and waits for all of them. It then merges the
 * per-matter summaries into one total and builds balance, unbilled, billed and credit rows. It
 * also ages draft invoice balances into debtor buckets, fetches auto-billing schedules and passes
 * everything to `View.OnUpdateData` in one call. A client-changed event must arrive before
 * loading, because every query reads `_contextClient.ClientID`.
 */
namespace LANBEREX.SmartClient.Accounting.Views;

#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Interface;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Module;
using Common.Logging;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Security;
using IxmeVex.Infrastructure.Client;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Range = LANBEREX.Infrastructure.Library.DataTypes.Range;

#endregion

using Matter = LANBEREX.Infrastructure.Domain.Matter;
using Task = System.Threading.Tasks.Task;

//ViewPresenter for AccountingView
public class ClientAccountingViewPresenter : BaseAccountingPresenter<IClientAccountingView>
{
    /// <summary>
    /// Set only by `OnClientEditClientChanged`; if it is still null when `LoadClientSummary` runs,
    /// the tasks that read `ClientID` throw and the load stops at the await.
    /// </summary>
    private FormattedClient _contextClient;

    /// <summary>
    /// Written by a background task in `LoadClientSummary` and read only after `Task.WhenAll`
    /// completes, so the read sees the finished list.
    /// </summary>
    private IList<UIMatterAccountSummary> matterSummaries;

    /// <summary>
    /// Holds only draft invoices for the client; these balances feed both the "Total Owing" row and
    /// the debtor aging buckets.
    /// </summary>
    private IList<InvoiceSummary> invoiceSummaries;

    private readonly string LoadingTaskID = Guid.NewGuid().ToString();

    /// <summary>
    /// When true, a single "Combined Balance" row (trust plus office) replaces the separate trust
    /// and office rows, and the cleared and protected rows use literal labels instead of
    /// `UIResources` text.
    /// </summary>
    public bool _ShowCombinedBalance = false;

    [EventSubscription("BusinessCore.ClientEditClientChanged")]
    public void OnClientEditClientChanged(
        object sender,
        EventArgs<FormattedClient> e)
    {
        // Stored before the view is told, so a later `LoadClientSummary` queries the same client
        // the view is showing.
        _contextClient = e.Data;
        View.SetContextClient(_contextClient);
    }

    [EventSubscription("BusinessCore.ClientEditClientCommitted")]
    public void OnClientEditClientCommitted(
        object sender,
        EventArgs<FormattedClient> e)
    {
        View.Commit();
    }

    /// <summary>
    /// Being `async void`, callers cannot await completion, and an exception from any query
    /// surfaces when the await resumes, before the view is updated.
    /// </summary>
    public async void LoadClientSummary()
    {
        // Each parallel task assigns a different local, so no two tasks write the same variable;
        // `autoBillingSchedules` is filled later, outside the parallel batch.
        IList<UICostCentre> costCentres = null;
        IList<UILabel> labels = null;
        IList<UIDebtorPlan> debtorPlans = null;
        IList<UIRateSet> rateSets = null;
        IList<ReportVariationInfo> invoiceTemplates = null;
        IList<AutoBillingSchedule> autoBillingSchedules = null;

        // All seven lookups run on pool threads; the code after this line runs only once every one
        // has finished, and a failure in any of them skips the view update.
        await Task.WhenAll(
            // Matter account summary - FindMatterAccountSummaries
            Task.Run(() =>
            {
                // `PageInfo(0, int.MaxValue)` requests every matter of the client in a single page
                // so the totals cover all of them.
                var matterSummaryCollection = AccountingService.FindMatterAccountSummaries(
                    new MatterSearchCriteria
                    {
                        ClientID = _contextClient.ClientID,
                    }, null, new PageInfo(0, int.MaxValue));

                // Each raw summary is paired with a translated `Matter` wrapped in
                // `FormattedMatter` for display.
                matterSummaries = matterSummaryCollection
                    .Select(ms => new UIMatterAccountSummary(ms,
                        new FormattedMatter(EntityTranslatorService.Translate<Matter>(ms.Matter))))
                    .ToList();
            }),

            // Unfinalised invoices - FindInvoicesByCriteria
            Task.Run(() =>
            {
                // Filtered to `InvoiceStatusType.Draft`, so finalised invoices are excluded from
                // owing and debtor figures.
                invoiceSummaries = AccountingService.FindInvoicesByCriteria(new LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria
                {
                    ClientID = _contextClient.ClientID,
                    InvoiceStatus = new[] { InvoiceStatusType.Draft },
                }, new PageInfo());
            }),

            // Cost centres - FindCostCentres
            Task.Run(() =>
            {
                costCentres = new DecoratedItemTrackingList<CostCentre, UICostCentre>(
                    AccountingService.FindCostCentres(new CostCentreCriteria()).ToList(),
                    entity => new UICostCentre(entity));
            }),

            // Labels - FindLabels
            Task.Run(() =>
            {
                // Client-type labels are fetched with `ShowEnabledOnly = false`, so disabled
                // labels are listed too.
                var labelCollection = AccountingService.FindLabels(new LabelCriteria
                {
                    Type = (short)LabelType.Client,
                    ShowEnabledOnly = false
                }).ToList();
                labels = new DecoratedItemTrackingList<LANBEREX.Infrastructure.Domain.Label, UILabel>(
                    labelCollection, entity => new UILabel(entity));
            }),

            // Plans - FindDebtorPlans
            Task.Run(() =>
            {
                debtorPlans = AccountingService.FindDebtorPlans().Select(
                    dp => new UIDebtorPlan(EntityTranslatorService.Translate<DebtorPlan>(dp))).ToList();
            }),

            // Rate Sets - FindRateSets
            Task.Run(() =>
            {
                // Only active rate sets are listed at first.
                var rateSetCollection =
                    AccountingService.FindRateSets(new RateSetCriteria { ActiveOnly = true });

                rateSets = rateSetCollection.Select(rs => new UIRateSet(rs)).ToList();

                // Returns early when there is no client or the client has no rate set, leaving
                // just the active list.
                if (_contextClient is not { RateSetID: not null })
                {
                    return;
                }

                // If the client's assigned rate set is not among the active ones, it is fetched by
                // ID and appended, so the client's current value still appears in the list.
                if (!rateSets.Any(rs => rs.RateSetID == _contextClient.RateSetID))
                {
                    var clientRateSet = AccountingService.FindRateSets(
                        new RateSetCriteria { RateSetID = _contextClient.RateSetID }).Select(
                        rs => new UIRateSet(rs)).FirstOrDefault();

                    if (clientRateSet != null)
                    {
                        rateSets.Add(clientRateSet);
                    }
                }
            }),

            // Invoice Templates (reports)
            Task.Run(() =>
            {
                // Every configured template becomes a variation of the same invoice report URI,
                // identified by its `ContextID` string.
                invoiceTemplates = new List<ReportVariationInfo>(AccountingConfig.InvoiceTemplates.Select(
                    tp => new ReportVariationInfo("report://LANBEREX.SmartClient.Accounting/InvoiceReport")
                    {
                        Name = tp.Name,
                        Variation = tp.ContextID.ToString(),
                        Description = tp.Description
                    }));

                // The built-in template is placed first and uses `Guid.Empty` as its variation.
                invoiceTemplates.Insert(0, new ReportVariationInfo("report://LANBEREX.SmartClient.Accounting/InvoiceReport")
                {
                    Name = "Built-in Template",
                    Variation = Guid.Empty.ToString(),
                });
            })
        );

        // Folds all matter summaries into one, starting from an empty seed. Each step copies the
        // running totals, then adds each of b's amounts to the running value for that key, or to
        // zero if the key is new. Example: running {Trust 100}, next matter {Trust 50, Office 20}
        // gives {Trust 150, Office 20}. With no matters, the empty seed is returned.
        var matterSummary = matterSummaries.Aggregate(new UIMatterAccountSummary(), (a, b) =>
        {
            var result = new UIMatterAccountSummary();

            foreach (var kp in a.Inner.SummaryAmounts)
            {
                result.Inner.SummaryAmounts[kp.Key] = kp.Value;
            }

            foreach (var kp in b.Inner.SummaryAmounts)
            {
                result.Inner.SummaryAmounts[kp.Key] =
                    (a.Inner.SummaryAmounts.ContainsKey(kp.Key) ? a.Inner.SummaryAmounts[kp.Key] : new Amount(0M)) +
                    b.Inner.SummaryAmounts[kp.Key];
            }

            return result;
        });

        // Add to displaying items
        IList<AmountSummaryItem> amountSummaryItems = new List<AmountSummaryItem>();

        // Combined mode shows trust plus office as one row; the separate trust and office rows are
        // added only when the flag is false.
        if (_ShowCombinedBalance)
        {
            amountSummaryItems.Add(new AmountSummaryItem("Combined Balance", matterSummary.TrustBalance +
                matterSummary.OfficeBalance, FormatResources.CurrencyCreditPositive));
        }

        // Trust balance
        if (!_ShowCombinedBalance)
        {
            amountSummaryItems.Add(new AmountSummaryItem(UIResources.TrustBalance, matterSummary.TrustBalance,
                FormatResources.CurrencyCreditPositive));
        }

        if (_ShowCombinedBalance)
        {
            amountSummaryItems.Add(new AmountSummaryItem("Cleared Client Funds", matterSummary.ClearedTrustBalance,
                FormatResources.CurrencyCreditPositive));
        }
        else
        {
            amountSummaryItems.Add(new AmountSummaryItem(UIResources.ClearedTrustBalance,
                matterSummary.ClearedTrustBalance, FormatResources.CurrencyCreditPositive));
        }

        if (_ShowCombinedBalance)
        {
            amountSummaryItems.Add(new AmountSummaryItem("Protected Client Funds", matterSummary.ProtectedTrustAmount));
        }
        else
        {
            amountSummaryItems.Add(new AmountSummaryItem(UIResources.TrustProtectedAmount,
                matterSummary.ProtectedTrustAmount));
        }

        // Office balance
        if (!_ShowCombinedBalance)
        {
            amountSummaryItems.Add(new AmountSummaryItem(UIResources.OfficeBalance, matterSummary.OfficeBalance,
                FormatResources.CurrencyDebitPositive));
        }

        // Controlled Monies balance
        amountSummaryItems.Add(new AmountSummaryItem(UIResources.ControlledMoniesBalance,
            matterSummary.ControlledMoniesBalance, FormatResources.CurrencyCreditPositive));

        // These rows pass the tax figure as the third argument, where the balance rows pass a
        // currency format instead.
        amountSummaryItems.Add(new AmountSummaryItem("Unbilled Fees", matterSummary.UnbilledFees,
            matterSummary.UnbilledFeesTax));
        amountSummaryItems.Add(new AmountSummaryItem("Unbilled Cost Recovery", matterSummary.UnbilledCostRecoveries,
            matterSummary.UnbilledCostRecoveriesTax));
        amountSummaryItems.Add(new AmountSummaryItem("Unbilled Disbursement", matterSummary.UnbilledDisbursements,
            matterSummary.UnbilledDisbursementsTax));
        amountSummaryItems.Add(new AmountSummaryItem("Unbilled Anticipated Disbursement",
            matterSummary.UnbilledAnticipatedDisbursements, matterSummary.UnbilledAnticipatedDisbursementsTax));
        // Adds the four unbilled components and their taxes directly, without the zero
        // substitution used for "Total Owing".
        amountSummaryItems.Add(new AmountSummaryItem("Total Unbilled",
            matterSummary.UnbilledFees + matterSummary.UnbilledCostRecoveries + matterSummary.UnbilledDisbursements +
            matterSummary.UnbilledAnticipatedDisbursements,
            matterSummary.UnbilledFeesTax + matterSummary.UnbilledCostRecoveriesTax +
            matterSummary.UnbilledDisbursementsTax + matterSummary.UnbilledAnticipatedDisbursementsTax));

        // Sums the unbilled amounts with missing values as zero, plus unbilled fees tax and
        // unbilled expenses tax, plus all draft invoice balances (null as zero). Finally it adds
        // `OfficeCredits`, falling back to `CreditNotes` and then to zero.
        amountSummaryItems.Add(new AmountSummaryItem("Total Owing",
            (matterSummary.UnbilledFees ?? 0) + (matterSummary.UnbilledCostRecoveries ?? 0) +
            (matterSummary.UnbilledDisbursements ?? 0) +
            (matterSummary.UnbilledAnticipatedDisbursements ?? 0) + (matterSummary.UnbilledFeesTax ?? 0) +
            (matterSummary.UnbilledExpensesTax ?? 0) + invoiceSummaries.Sum(ivs => ivs.Invoice.Balance.GetValueOrDefault()) +
            (matterSummary.OfficeCredits ??
            matterSummary.CreditNotes ?? 0)));

        amountSummaryItems.Add(new AmountSummaryItem("Billed Fees", matterSummary.BilledFees,
            matterSummary.BilledFeesTax));
        amountSummaryItems.Add(new AmountSummaryItem("Billed Cost Recovery", matterSummary.BilledCostRecoveries,
            matterSummary.BilledCostRecoveriesTax));
        amountSummaryItems.Add(new AmountSummaryItem("Billed Disbursement", matterSummary.BilledDisbursements,
            matterSummary.BilledDisbursementsTax));
        amountSummaryItems.Add(new AmountSummaryItem("Billed Anticipated Disbursement",
            matterSummary.BilledAnticipatedDisbursements, matterSummary.BilledAnticipatedDisbursementsTax));
        amountSummaryItems.Add(new AmountSummaryItem("Total Billed",
            matterSummary.BilledFees + matterSummary.BilledCostRecoveries + matterSummary.BilledDisbursements +
            matterSummary.BilledAnticipatedDisbursements,
            matterSummary.BilledFeesTax + matterSummary.BilledCostRecoveriesTax + matterSummary.BilledDisbursementsTax +
            matterSummary.BilledAnticipatedDisbursementsTax));

        amountSummaryItems.Add(new AmountSummaryItem("Discounts Given", matterSummary.DiscountsGiven,
            matterSummary.DiscountsGivenTax));

        amountSummaryItems.Add(new AmountSummaryItem("Credit Notes", matterSummary.CreditNotes,
            FormatResources.CurrencyCreditPositive));
        // Credit Funds
        amountSummaryItems.Add(new AmountSummaryItem("Credit Funds", matterSummary.CreditFunds,
            FormatResources.CurrencyCreditPositive));
        // Credits
        amountSummaryItems.Add(new AmountSummaryItem("Total Credits", matterSummary.OfficeCredits,
            FormatResources.CurrencyCreditPositive));

        // Rows for the debtor aging table: one per age range, then the total.
        var debtorData = new List<NameValuePair>();

        // Debtor ranges
        Range[] ranges =
        [
            new Range { Min = null, Max = 30 }, // Current
            new Range { Min = 30, Max = 60 }, // > 30 Days
            new Range { Min = 60, Max = 90 }, // > 60 Days
            new Range { Min = 90 } // > 90 Days
        ];

        // An invoice counts in a range when it is older than `Min` days and no older than `Max`
        // days, measured from `DateTime.Today`. Example: a 45-day-old invoice fails the `Max = 30`
        // test, passes `Min = 30, Max = 60` and falls in "> 30 Days". An invoice exactly 30 days
        // old stays in "Current". A range without `Min` is labelled "Current".
        foreach (var range in ranges)
        {
            debtorData.Add(new NameValuePair
            {
                Name = $"{(range.Min != null ? $"> {range.Min} Days" : "Current")}",
                Value = invoiceSummaries.Where(ivs => (range.Min == null ||
                                                       ivs.Invoice.InvoiceDate <
                                                       DateTime.Today.AddDays(-(int)range.Min)) && (range.Max == null ||
                    ivs.Invoice.InvoiceDate >=
                    DateTime.Today.AddDays(-(int)range.Max))).Sum(ivs => ivs.Invoice.Balance)
            });
        }

        // Covers every draft invoice with null balances as zero; because the ranges are contiguous
        // and open at both ends, this matches the sum of the four buckets.
        debtorData.Add(new NameValuePair
        {
            Name = "Total Debtors",
            Value = invoiceSummaries.Sum(ivs => ivs.Invoice.Balance.GetValueOrDefault())
        });

        // Fetched after the parallel batch, on the continuation of the await, rather than as one
        // of the concurrent tasks.
        autoBillingSchedules = AccountingService.GetAutoBillingSchedules();

        // Every computed list reaches the view in this single call; nothing is sent if an earlier
        // step threw.
        View.OnUpdateData(amountSummaryItems, debtorData, costCentres, debtorPlans, rateSets, invoiceTemplates, labels,
            autoBillingSchedules);
    }
}
