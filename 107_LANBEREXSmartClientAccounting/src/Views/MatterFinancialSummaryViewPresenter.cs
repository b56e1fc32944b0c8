/*
 * Keeps the matter financial summary view in step with the selected matter and fills it with
 * balances, aged debtor totals and lookup lists. Three event subscriptions store the current
 * matter and accounting matter and pass them on to the view. LoadMatterSummary then reads both,
 * fetches seven data sets from the accounting service and configuration in parallel, builds the
 * display rows and hands everything to the view in one UpdateData call. The print methods reuse
 * the stored matter to build report targets and run catalog actions. LoadMatterSummary depends on
 * both change events having arrived first.
 */
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Interface.Constants;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI.EventBroker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Presenter bound to an IMatterFinancialSummaryView. Its state is the last matter, accounting
    /// matter, issued invoices and account summary it has seen.
    /// </summary>
    public class MatterFinancialSummaryViewPresenter : BaseAccountingPresenter<IMatterFinancialSummaryView>
    {
        /// <summary>
        /// Set only by OnMatterEditMatterChanged and read by LoadMatterSummary and all three print
        /// methods.
        /// </summary>
        LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter matter;
        /// <summary>
        /// Set only by OnAccountingMatterChanged. LoadMatterSummary reads its MatterID for the
        /// summary and ledger queries and its RateSetID for the rate set list.
        /// </summary>
        FormattedAccountingMatter accountingMatter;
        /// <summary>
        /// Issued invoices for the matter, refetched on each LoadMatterSummary and reused for Total
        /// Owing, the ageing rows and Total Debtors.
        /// </summary>
        IList<LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceSummary> invoiceSummaries;
        private string LoadingTaskID = Guid.NewGuid().ToString();
        /// <summary>
        /// Written by a background task inside LoadMatterSummary and read only after all tasks have
        /// finished.
        /// </summary>
        UIMatterAccountSummary matterSummary;

        [EventSubscription("BusinessCore.MatterEditMatterChanged")]
        public void OnMatterEditMatterChanged(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter> e)
        {
            // Kept so the invoice search and the print targets use this matter.
            this.matter = e.Data;
            View.SetContextMode(e.Data);
        }

        [EventSubscription("Accounting.MatterEditAccountingMatterChanged")]
        public void OnAccountingMatterChanged(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedAccountingMatter> e)
        {
            this.accountingMatter = e.Data;

            View.UpdateData(accountingMatter);
        }

        [EventSubscription("BusinessCore.MatterEditMatterCommitted")]
        public void OnMatterEditMatterCommitted(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter> e)
        {
            View.Commit();
        }

        /// <summary>
        /// Needs both matter and accountingMatter to be set, since the tasks dereference their
        /// MatterID. A null one makes its task throw, and the await rethrows before the view is
        /// updated.
        /// </summary>
        public async void LoadMatterSummary()
        {
            IList<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIDebtorPlan> debtorPlans = null;
            IList<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIRateSet> rateSets = null;
            IList<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UICostCentre> costCentres = null;
            IList<ReportVariationInfo> invoiceTemplates = null;
            IList<ControlledMoneyLedgerAggregate> controlledMonies = null;

            // Each task writes to its own variable, so they can run concurrently. None of them is
            // read until WhenAll completes, and if any task fails, none of the rows below are
            // built.
            await Task.WhenAll(
                Task.Run(() =>
                {
                    this.matterSummary = new UIMatterAccountSummary(this.AccountingService.GetMatterAccountSummary(this.accountingMatter.MatterID, false), this.matter);
                }),
                Task.Run(() =>
                {
                    controlledMonies = this.AccountingService.FindControlledMoneyLedgers(accountingMatter.MatterID);
                }),
                Task.Run(() =>
                {
                    // Only invoices with status Issued are fetched, so Total Owing and the debtor
                    // rows count issued invoice balances alone.
                    invoiceSummaries = AccountingService.FindInvoicesByCriteria(
                        new LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria()
                        {
                            MatterID = this.matter.MatterID,
                            InvoiceStatus = new LANBEREX.Accounting.Interface.Constants.InvoiceStatusType[]
                            {
                                LANBEREX.Accounting.Interface.Constants.InvoiceStatusType.Issued
                            }
                        }, new LANBEREX.Infrastructure.Interface.PageInfo());
                }),
                Task.Run(() =>
                {
                    debtorPlans = this.AccountingService.FindDebtorPlans().Select((LANBEREX.Accounting.Interface.DataTypes.DebtorPlanData dp) =>
                    {
                        return new SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIDebtorPlan(this.EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.DebtorPlan>(dp));
                    }).ToList();
                }),
                Task.Run(() =>
                {
                    // Only active rate sets are listed here.
                    var rateSetSummaries = this.AccountingService.FindRateSets(new RateSetCriteria()
                    {
                        ActiveOnly = true
                    });

                    rateSets = rateSetSummaries.Select((LANBEREX.Infrastructure.Domain.RateSet rs) =>
                    {
                        return new SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIRateSet(rs);
                    }).ToList();

                    // If the matter's rate set is not among the active ones, it is fetched by ID
                    // and appended. For example, an inactive set assigned to the matter is added
                    // to the end of the list. Nothing is added if the lookup returns no set.
                    if (this.accountingMatter != null)
                    {
                        if (accountingMatter.RateSetID.HasValue)
                        {
                            if (!rateSets.Any(rs => rs.RateSetID == accountingMatter.RateSetID))
                            {
                                var matterRateSetSummaries = this.AccountingService.FindRateSets(new RateSetCriteria()
                                {
                                    RateSetID = accountingMatter.RateSetID
                                });

                                var rateSet = matterRateSetSummaries.Select((LANBEREX.Infrastructure.Domain.RateSet rs) =>
                                {
                                    return new SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIRateSet(rs);
                                }).FirstOrDefault();

                                if (rateSet != null)
                                {
                                    rateSets.Add(rateSet);
                                }
                            }
                        }
                    }
                }),
                Task.Run(() =>
                {
                    // An empty criteria object is passed, so no filter is set on the cost centres
                    // here.
                    costCentres = this.AccountingService.FindCostCentres(new CostCentreCriteria()
                    {
                    }).Select((LANBEREX.Infrastructure.Domain.CostCentre cc) =>
                    {
                        return new SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UICostCentre(cc);
                    }).ToList();
                }),
                Task.Run(() =>
                {
                    // Each configured invoice template becomes a variation of the same invoice
                    // report, keyed by its ContextID.
                    invoiceTemplates = new List<ReportVariationInfo>(
                        this.AccountingConfig.InvoiceTemplates.Select(
                            (LANBEREX.Accounting.Interface.Configuration.InvoiceTemplateConfig tp) =>
                                new ReportVariationInfo("report://LANBEREX.SmartClient.Accounting/InvoiceReport")
                                {
                                    Name = tp.Name,
                                    Variation = tp.ContextID.ToString(),
                                    Description = tp.Description
                                }
                        )
                    );

                    // Inserted at index 0 so the built-in template comes before every configured
                    // one.
                    invoiceTemplates.Insert(0, new ReportVariationInfo("report://LANBEREX.SmartClient.Accounting/InvoiceReport")
                    {
                        Name = "Built-in Template",
                        Variation = Guid.Empty.ToString()
                    });
                }));

            var matterSums = new List<AmountSummaryItem>();

            // Trust and controlled monies rows use the credit-positive format and office rows the
            // debit-positive one. The protected amount row passes no format.
            matterSums.Add(new AmountSummaryItem(UIResources.TrustBalance, matterSummary.TrustBalance, FormatResources.CurrencyCreditPositive));
            matterSums.Add(new AmountSummaryItem(UIResources.ClearedTrustBalance, matterSummary.ClearedTrustBalance, FormatResources.CurrencyCreditPositive));
            matterSums.Add(new AmountSummaryItem(UIResources.TrustProtectedAmount, matterSummary.ProtectedTrustAmount, null));
            matterSums.Add(new AmountSummaryItem(UIResources.OfficeBalance, matterSummary.OfficeBalance, FormatResources.CurrencyDebitPositive));
            matterSums.Add(new AmountSummaryItem("Cleared Office balance", matterSummary.ClearedOfficeBalance, FormatResources.CurrencyDebitPositive));
            matterSums.Add(new AmountSummaryItem(UIResources.ControlledMoniesBalance, matterSummary.ControlledMoniesBalance, FormatResources.CurrencyCreditPositive));

            foreach (var cm in controlledMonies)
            {
                // Each controlled money ledger gets its own row, labelled with its account name.
                // Its CurrentBalance is negated, so a ledger balance of -500 is passed as 500.
                matterSums.Add(new AmountSummaryItem(string.Format("{0} ({1}):", UIResources.ControlledMoniesAccount, cm.Account.AccountName), -cm.CurrentBalance, FormatResources.CurrencyCreditPositive));
            }

            // Unbilled and billed rows pass the amount and its tax as separate values.
            matterSums.Add(new AmountSummaryItem("Unbilled Fees", matterSummary.UnbilledFees, matterSummary.UnbilledFeesTax));
            matterSums.Add(new AmountSummaryItem("Unbilled Cost Recovery", matterSummary.UnbilledCostRecoveries, matterSummary.UnbilledCostRecoveriesTax));
            matterSums.Add(new AmountSummaryItem("Unbilled Disbursement", matterSummary.UnbilledDisbursements, matterSummary.UnbilledDisbursementsTax));
            matterSums.Add(new AmountSummaryItem("Unbilled Anticipated Disbursement", matterSummary.UnbilledAnticipatedDisbursements, matterSummary.UnbilledAnticipatedDisbursementsTax));

            // Sums the four unbilled amounts and, separately, their four taxes. For example, fees
            // 1000, cost recoveries 50, disbursements 200 and anticipated 0 give 1250.
            matterSums.Add(new AmountSummaryItem("Total Unbilled",
                matterSummary.UnbilledFees + matterSummary.UnbilledCostRecoveries +
                matterSummary.UnbilledDisbursements + matterSummary.UnbilledAnticipatedDisbursements,
                matterSummary.UnbilledFeesTax + matterSummary.UnbilledCostRecoveriesTax +
                matterSummary.UnbilledDisbursementsTax + matterSummary.UnbilledAnticipatedDisbursementsTax));

            // Unlike Total Unbilled, this uses UnbilledDisbursementsBalance and only fee tax plus
            // UnbilledExpensesTax. It then adds issued invoice balances, with nulls as 0, and
            // OfficeCredits. The sum is nullable, so one null operand makes the lifted total null,
            // and the row then shows 0.
            matterSums.Add(new AmountSummaryItem("Total Owing",
                (matterSummary.UnbilledFees + matterSummary.UnbilledCostRecoveries +
                matterSummary.UnbilledDisbursementsBalance + matterSummary.UnbilledAnticipatedDisbursements +
                matterSummary.UnbilledFeesTax + matterSummary.UnbilledExpensesTax +
                invoiceSummaries.Sum(ivs => ivs.Invoice.Balance ?? 0m) + 
                matterSummary.OfficeCredits) ?? 0m, null));

            matterSums.Add(new AmountSummaryItem("Credited Fees", matterSummary.CreditedFees, matterSummary.CreditedFeesTax));
            matterSums.Add(new AmountSummaryItem("Billed Fees", matterSummary.BilledFees, matterSummary.BilledFeesTax));
            matterSums.Add(new AmountSummaryItem("Billed Cost Recovery", matterSummary.BilledCostRecoveries, matterSummary.BilledCostRecoveriesTax));
            matterSums.Add(new AmountSummaryItem("Billed Disbursement", matterSummary.BilledDisbursements, matterSummary.BilledDisbursementsTax));
            matterSums.Add(new AmountSummaryItem("Billed Anticipated Disbursement", matterSummary.BilledAnticipatedDisbursements, matterSummary.BilledAnticipatedDisbursementsTax));
            matterSums.Add(new AmountSummaryItem("Discounts Given", matterSummary.DiscountsGiven, matterSummary.DiscountsGivenTax));
            matterSums.Add(new AmountSummaryItem("Credit Notes", matterSummary.CreditNotes, FormatResources.CurrencyCreditPositive));
            matterSums.Add(new AmountSummaryItem("Credit Funds", matterSummary.CreditFunds, FormatResources.CurrencyCreditPositive));
            // Shows OfficeCredits, the same value that is added into Total Owing.
            matterSums.Add(new AmountSummaryItem("Total Credits", matterSummary.OfficeCredits, FormatResources.CurrencyCreditPositive));

            IList<Infrastructure.Interface.BusinessEntities.NameValuePair> debtorSummaries = new List<Infrastructure.Interface.BusinessEntities.NameValuePair>();

            // Each range counts days back from today. A null Min or Max leaves that side open.
            foreach (var range in new LANBEREX.Infrastructure.Library.DataTypes.Range[] {
                        new LANBEREX.Infrastructure.Library.DataTypes.Range()
                        {
                            Min = null, 
                            Max = 30
                        },
                        new LANBEREX.Infrastructure.Library.DataTypes.Range()
                        {
                            Min = 30, 
                            Max = 60
                        },
                        new LANBEREX.Infrastructure.Library.DataTypes.Range()
                        {
                            Min = 60, 
                            Max = 90
                        },
                        new LANBEREX.Infrastructure.Library.DataTypes.Range()
                        {
                            Min = 90, 
                            Max = null
                        } })
            {
                // An invoice belongs to a range when it is more than Min days old and at most Max
                // days old. The four ranges meet without gaps, so each issued invoice lands in
                // exactly one. An invoice dated 45 days ago fails Current and falls in > 30 Days.
                // One dated exactly 30 days ago stays in Current, and future-dated ones count as
                // Current too.
                debtorSummaries.Add(new Infrastructure.Interface.BusinessEntities.NameValuePair()
                {
                    Name = string.Format("{0}", range.Min != null ? string.Format("> {0} Days", range.Min.Value) : "Current"),
                    Value = invoiceSummaries.Where(ivs => (range.Min == null || ivs.Invoice.InvoiceDate < DateTime.Today.AddDays(-range.Min.Value)) &&
                                            (range.Max == null || ivs.Invoice.InvoiceDate >= DateTime.Today.AddDays(-range.Max.Value))).Sum(ivs => ivs.Invoice.Balance) ?? 0m
                });
            }
            // Totals every issued balance with nulls as 0. This equals the sum of the four ageing
            // rows, because they partition the invoices.
            debtorSummaries.Add(new Infrastructure.Interface.BusinessEntities.NameValuePair()
            {
                Name = "Total Debtors",
                Value = invoiceSummaries.Sum(ivs => ivs.Invoice.Balance ?? 0m)
            });

            // One call hands all rows and lookup lists to the view once every task has finished.
            View.UpdateData(matterSums, debtorSummaries, debtorPlans, rateSets, costCentres, invoiceTemplates);
        }

        public void PrintSummary()
        {
            // Full matter report with fees, disbursements, office, trust and controlled monies
            // sections.
            var target = new PrintMatterSummaryTarget()
            {
                ReportTitle = "Matter Details Report",
                Matter = this.matter,
                ShowDisbursements = true,
                ShowFees = true,
                ShowOfficeLedger = true,
                ShowTrustLedger = true,
                ShowControlledMonies = true
            };

            // The catalog receives the action name, this presenter's WorkItem, the presenter and
            // the target, and runs the print.
            ActionCatalog.Execute("O:Accounting.PrintMatterSummary", this.WorkItem, this, target);
        }

        public void PrintPreBillReport()
        {
            // Same sections as the summary except controlled monies, which is not set, and
            // ShowBillableOnly limits the report to billable items.
            var target = new PrintMatterSummaryTarget()
            {
                ReportTitle = "Matter Pre-bill Report",
                Matter = this.matter,
                ShowDisbursements = true,
                ShowFees = true,
                ShowOfficeLedger = true,
                ShowTrustLedger = true,
                ShowBillableOnly = true
            };

            ActionCatalog.Execute("O:Accounting.PrintMatterPreBillReport", this.WorkItem, this, target);
        }

        public void PrintCombinedLedgerReport()
        {
            // The combined ledger target carries only the matter; the catalog action does the
            // rest.
            var target = new PrintCombinedLedgerTarget()
            {
                Matter = this.matter
            };

            ActionCatalog.Execute("O:Accounting.PrintCombinedLedgerSummary", this.WorkItem, this, target);
        }
    }
}
