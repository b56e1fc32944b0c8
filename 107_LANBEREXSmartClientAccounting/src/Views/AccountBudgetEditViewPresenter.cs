/*
 * Presents a yearly account budget grid and saves edits to it. LoadLookUp records the journal and
 * fills the view's choice lists. LoadBudgets fetches one year of one budget set in the background
 * and pivots it into rows with twelve month columns. Commit turns edited rows back into one record
 * per filled month and saves them. The journal ID stored by LoadLookUp is read by both other
 * methods, so LoadLookUp must run first. Both directions map column N to the configured start
 * month plus N-1 months, which keeps saved values in the same columns when they reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using System.Threading.Tasks;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.Accounting.Interface.Configuration;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class AccountBudgetEditViewPresenter : BaseAccountingPresenter<IAccountBudgetEditView>
    {
        /// <summary>
        /// Journal chosen in LoadLookUp. Commit stamps it on the saved aggregate and LoadBudgets
        /// uses it as a search criterion, so until LoadLookUp runs both see the field's default.
        /// </summary>
        private long _journalID;
        public AccountBudgetEditViewPresenter()
            : base()
        {
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        /// <summary>
        /// Flattens each grid row into one aggregate row per filled month. It sends them in a
        /// single SaveAccountBudgets call together with the distinct months and budget set IDs
        /// touched. A month column left null produces no row and does not mark its month as
        /// affected.
        /// </summary>
        public void Commit(IList<FormattedAccountBudget> budgets, LANBEREX.Accounting.Interface.Configuration.AccountingConfig config)
        {
            AccountBudgetAggregate vobj = new AccountBudgetAggregate();
            HashSet<DateTime> periodAffected = new HashSet<DateTime>();
            HashSet<long?> budgetSetsAffected = new HashSet<long?>();
            List<AccountBudgetAggregateRow> accountBudgets = new List<AccountBudgetAggregateRow>();
            budgets.ForEach(bd =>
            {
                if (!budgetSetsAffected.Contains(bd.AccountBudgetSetID))
                    budgetSetsAffected.Add(bd.AccountBudgetSetID);
                // Period1 is the first day of the configured start month in the row's financial
                // year, and PeriodN is that date plus N-1 months. Example: year 2023 with a July
                // start gives Period1 = 1 Jul 2023, Period7 = 1 Jan 2024 and Period12 = 1 Jun
                // 2024.
                DateTime periodStart = new DateTime(bd.FinancialYearStart, config.FinancialYearStart.Month, 1);
                if (bd.Period1.HasValue)
                {
                    if (!periodAffected.Contains(periodStart))
                        periodAffected.Add(periodStart);
                    accountBudgets.Add(GetRow(bd, periodStart, bd.Period1.Value));
                }
                if (bd.Period2.HasValue)
                {
                    DateTime d = periodStart.AddMonths(1);
                    if (!periodAffected.Contains(d))
                        periodAffected.Add(d);
                    accountBudgets.Add(GetRow(bd, d, bd.Period2.Value));
                }
                if (bd.Period3.HasValue)
                {
                    DateTime d = periodStart.AddMonths(2);
                    if (!periodAffected.Contains(d))
                        periodAffected.Add(d);
                    accountBudgets.Add(GetRow(bd, d, bd.Period3.Value));
                }
                if (bd.Period4.HasValue)
                {
                    DateTime d = periodStart.AddMonths(3);
                    if (!periodAffected.Contains(d))
                        periodAffected.Add(d);
                    accountBudgets.Add(GetRow(bd, d, bd.Period4.Value));
                }
                if (bd.Period5.HasValue)
                {
                    DateTime d = periodStart.AddMonths(4);
                    if (!periodAffected.Contains(d))
                        periodAffected.Add(d);
                    accountBudgets.Add(GetRow(bd, d, bd.Period5.Value));
                }
                if (bd.Period6.HasValue)
                {
                    DateTime d = periodStart.AddMonths(5);
                    if (!periodAffected.Contains(d))
                        periodAffected.Add(d);
                    accountBudgets.Add(GetRow(bd, d, bd.Period6.Value));
                }
                if (bd.Period7.HasValue)
                {
                    DateTime d = periodStart.AddMonths(6);
                    if (!periodAffected.Contains(d))
                        periodAffected.Add(d);
                    accountBudgets.Add(GetRow(bd, d, bd.Period7.Value));
                }
                if (bd.Period8.HasValue)
                {
                    DateTime d = periodStart.AddMonths(7);
                    if (!periodAffected.Contains(d))
                        periodAffected.Add(d);
                    accountBudgets.Add(GetRow(bd, d, bd.Period8.Value));
                }
                if (bd.Period9.HasValue)
                {
                    DateTime d = periodStart.AddMonths(8);
                    if (!periodAffected.Contains(d))
                        periodAffected.Add(d);
                    accountBudgets.Add(GetRow(bd, d, bd.Period9.Value));
                }
                if (bd.Period10.HasValue)
                {
                    DateTime d = periodStart.AddMonths(9);
                    if (!periodAffected.Contains(d))
                        periodAffected.Add(d);
                    accountBudgets.Add(GetRow(bd, d, bd.Period10.Value));
                }
                if (bd.Period11.HasValue)
                {
                    DateTime d = periodStart.AddMonths(10);
                    if (!periodAffected.Contains(d))
                        periodAffected.Add(d);
                    accountBudgets.Add(GetRow(bd, d, bd.Period11.Value));
                }
                if (bd.Period12.HasValue)
                {
                    DateTime d = periodStart.AddMonths(11);
                    if (!periodAffected.Contains(d))
                        periodAffected.Add(d);
                    accountBudgets.Add(GetRow(bd, d, bd.Period12.Value));
                }
            });
            // The hash sets keep each month and set ID once, even when several grid rows share
            // them.
            vobj.AffectedPeriods = periodAffected.ToList();
            vobj.AffectedBudgetSetIDs = budgetSetsAffected.ToList();
            vobj.AccountBudgets = accountBudgets;
            vobj.JournalID = _journalID;
            // The save runs on the calling thread and nothing here catches an exception from it,
            // so a failure reaches the caller.
            AccountingService.SaveAccountBudgets(vobj); 
        }

        /// <summary>
        /// Copies the row's account, set, division and cost centre keys onto one month's date and
        /// value; division and cost centre may be null.
        /// </summary>
        private static AccountBudgetAggregateRow GetRow(FormattedAccountBudget bd, DateTime period, decimal value)
        {
            return new AccountBudgetAggregateRow
            {
                AccountID = bd.AccountID,
                AccountBudgetSetID = bd.AccountBudgetSetID,
                CostCentreID = bd.CostCentreID,
                DivisionID = bd.DivisionID,
                Period = period,
                Value = value
            };
        }

        /// <summary>
        /// Remembers the journal for later Commit and LoadBudgets calls. It then fetches journals,
        /// divisions, cost centres and budget sets synchronously and hands them to the view in one
        /// UpdateData call.
        /// </summary>
        public void LoadLookUp(long journalID, DateTime selectedPeriod)
        {
            _journalID = journalID;
            List<Journal> journals = AccountingService.FindJournals(null)
                    .Select(jn => EntityTranslatorService.Translate<Journal>(jn)).ToList();
            // new Division[1] puts one default element ahead of the service results, so the list
            // the view receives starts with an empty entry; the cost centre list is built the same
            // way.
            List<Division> divisions = new Division[1].Concat(BusinessCoreService.FindDivisions(null)).ToList();
            List<CostCentre> costCentres = new CostCentre[1].Concat(
                AccountingService.FindCostCentres(new LANBEREX.Accounting.Interface.DataTypes.CostCentreCriteria())).ToList();
            IList<AccountBudgetSet> sets = LoadBudgetSets(selectedPeriod.Year);
            View.UpdateData(journals, divisions, costCentres,sets);
        }

        /// <summary>
        /// Fetches budget sets using a new, empty criteria object.
        /// </summary>
        public IList<AccountBudgetSet> LoadBudgetSets(int selectedYear)
        {
            return AccountingService.FindAccountBudgetSetsByCriteria(new AccountBudgetSetCriteria());
        }

        /// <summary>
        /// Fetches one year's budgets for one set on a background task and pivots them into one row
        /// per division, cost centre and account. The rows go to the view on the caller's
        /// synchronization context. Because of TaskScheduler.FromCurrentSynchronizationContext,
        /// call it from the UI thread. The view is updated later, not before this method returns.
        /// </summary>
        public void LoadBudgets(int year, long budgetSetID, AccountingConfig config)
        {
            // Written by the background task and read by the continuation, which runs only after
            // that task has ended.
            IList<FormattedAccountBudget> budgetList = null;
            Task.Factory.StartNew(() =>
            {
                // Built the same way as Commit's month dates, so saved values land back in the
                // columns they came from.
                DateTime startPeriod = new DateTime(year, config.FinancialYearStart.Month, 1);
                IList<AccountBudget> accountBudgets = AccountingService.FindAccountBudgetsByCriteria(new AccountBudgetCriteria
                {
                    JournalID = _journalID,
                    FinancialYearStart = year,
                    BudgetSetID = budgetSetID
                });
                // Grouping reads AccountID.Value, so a budget with no account ID throws and faults
                // the task. Each PeriodN sums the group's values whose Period equals startPeriod
                // plus N-1 months. A column stays null when nothing matches, so an empty cell
                // stays distinct from zero. Example: with a July start, records of 100 and 50
                // dated 1 Aug give Period2 = 150.
                budgetList = accountBudgets.GroupBy(ab => new { ab.DivisionID, ab.CostCentreID, AccountID = ab.AccountID.Value }).Select(ab => new FormattedAccountBudget()
                {
                    FinancialYearStart = year,
                    AccountID = ab.Key.AccountID,
                    DivisionID = ab.Key.DivisionID,
                    CostCentreID = ab.Key.CostCentreID,
                    AccountBudgetSetID = budgetSetID,
                    Period1 = ab.Where(am => am.Period == startPeriod).Count() > 0 ? ab.Where(am => am.Period == startPeriod).Sum(am => am.Value) : null, // select for period 1, sumary up
                    Period2 = ab.Where(am => am.Period == startPeriod.AddMonths(1)).Count() > 0 ? ab.Where(am => am.Period == startPeriod.AddMonths(1)).Sum(am => am.Value) : null, // select for period 2, sumary up
                    Period3 = ab.Where(am => am.Period == startPeriod.AddMonths(2)).Count() > 0 ? ab.Where(am => am.Period == startPeriod.AddMonths(2)).Sum(am => am.Value) : null,
                    Period4 = ab.Where(am => am.Period == startPeriod.AddMonths(3)).Count() > 0 ? ab.Where(am => am.Period == startPeriod.AddMonths(3)).Sum(am => am.Value) : null,
                    Period5 = ab.Where(am => am.Period == startPeriod.AddMonths(4)).Count() > 0 ? ab.Where(am => am.Period == startPeriod.AddMonths(4)).Sum(am => am.Value) : null,
                    Period6 = ab.Where(am => am.Period == startPeriod.AddMonths(5)).Count() > 0 ? ab.Where(am => am.Period == startPeriod.AddMonths(5)).Sum(am => am.Value) : null,
                    Period7 = ab.Where(am => am.Period == startPeriod.AddMonths(6)).Count() > 0 ? ab.Where(am => am.Period == startPeriod.AddMonths(6)).Sum(am => am.Value) : null,
                    Period8 = ab.Where(am => am.Period == startPeriod.AddMonths(7)).Count() > 0 ? ab.Where(am => am.Period == startPeriod.AddMonths(7)).Sum(am => am.Value) : null,
                    Period9 = ab.Where(am => am.Period == startPeriod.AddMonths(8)).Count() > 0 ? ab.Where(am => am.Period == startPeriod.AddMonths(8)).Sum(am => am.Value) : null,
                    Period10 = ab.Where(am => am.Period == startPeriod.AddMonths(9)).Count() > 0 ? ab.Where(am => am.Period == startPeriod.AddMonths(9)).Sum(am => am.Value) : null,
                    Period11 = ab.Where(am => am.Period == startPeriod.AddMonths(10)).Count() > 0 ? ab.Where(am => am.Period == startPeriod.AddMonths(10)).Sum(am => am.Value) : null,
                    Period12 = ab.Where(am => am.Period == startPeriod.AddMonths(11)).Count() > 0 ? ab.Where(am => am.Period == startPeriod.AddMonths(11)).Sum(am => am.Value) : null,
                }).ToList();
            }).ContinueWith(_ =>
            {
                // If the fetch fails, the error is shown, budgetList stays null and the view is
                // still called with null.
                if (_.IsFaulted)
                {
                    ShowMessageDialog("Cannot load budgets: " + _.Exception.GetBaseException().Message, "Budgets", System.Windows.Forms.MessageBoxButtons.OK);
                }
                View.UpdateBudgets(budgetList);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }

    /// <summary>
    /// One grid row: a year, a set, an account, an optional division and cost centre, and twelve
    /// nullable month values where Period1 is the configured start month. LoadBudgets fills it and
    /// Commit reads it back; the name properties are not set by the presenter.
    /// </summary>
    public class FormattedAccountBudget
    {
        public int FinancialYearStart { get; set; }
        public long? DivisionID { get; set; }
        public long? CostCentreID { get; set; }
        public long AccountID { get; set; }
        public long AccountBudgetSetID { get; set; }
        public string DivisionName { get; set; }
        public string CostCentreName { get; set; }
        public string AccountName { get; set; }
        public decimal? Period1 { get; set; }
        public decimal? Period2 { get; set; }
        public decimal? Period3 { get; set; }
        public decimal? Period4 { get; set; }
        public decimal? Period5 { get; set; }
        public decimal? Period6 { get; set; }
        public decimal? Period7 { get; set; }
        public decimal? Period8 { get; set; }
        public decimal? Period9 { get; set; }
        public decimal? Period10 { get; set; }
        public decimal? Period11 { get; set; }
        public decimal? Period12 { get; set; }
    }

    public class AccountBudgetGroupKey
    {
        public long? DivisionID { get; set; }
        public long? CostCentreID { get; set; }
    }
}
