/*
 * Turns a profit and loss statement into display rows for five sections (revenue, cost of sales,
 * expenses, other revenue and other expenses) and works out the headline profit figures from them.
 * OnDecorate wraps the inner rows and copies budget and comparison amounts onto them by key. The
 * constructor body expects OnDecorate to have filled the section lists already. For each section
 * it then trims rows to the requested hierarchy depth and adds a "Total" row for each category
 * that has rows under it. The summary properties recompute their sums from the current lists on
 * every read.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

#endregion

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>
    /// Decorates ProfitLossStatementData. Period fields pass through from Inner, and the section
    /// lists become UIProfitLossStatementRow lists that also carry budget and comparison columns.
    /// </summary>
    public class UIProfitLossStatementData : Decorator<ProfitLossStatementData>
    {
        #region Members

        /// <summary>
        /// Number of hierarchy levels to show, where int.MaxValue means no limit.
        /// </summary>
        private int _depth;
        /// <summary>
        /// When true, TrimToDepth drops account rows, keeps every other row and applies no depth
        /// limit.
        /// </summary>
        private bool _onlyShowCategories;

        #endregion

        #region Constructors

        /// <summary>
        /// The body trims each section before totalling it, because AddFooterSummary sums only the
        /// rows left in the list.
        /// </summary>
        public UIProfitLossStatementData(ProfitLossStatementData inner, int depth, bool onlyShowCategories)
            : base(inner)
        {
            // Mapping a non-positive depth to int.MaxValue lets the helpers test for unlimited
            // depth with a single comparison. For example, depth 0 and depth -3 both show every
            // level.
            if (depth <= 0)
            {
                _depth = int.MaxValue;
            }
            else
            {
                _depth = depth;
            }

            _onlyShowCategories = onlyShowCategories;

            // Revenue and other revenue pass true as debitNegative, so their totals have the sign
            // flipped. The other three sections pass false.
            Revenue = AddFooterSummary(TrimToDepth(Revenue, _depth, _onlyShowCategories), _depth, true);
            CostOfSales = AddFooterSummary(TrimToDepth(CostOfSales, _depth, _onlyShowCategories), _depth, false);
            Expenses = AddFooterSummary(TrimToDepth(Expenses, _depth, _onlyShowCategories), _depth, false);

            OtherRevenue = AddFooterSummary(TrimToDepth(OtherRevenue, _depth, _onlyShowCategories), _depth, true);
            OtherExpenses = AddFooterSummary(TrimToDepth(OtherExpenses, _depth, _onlyShowCategories), _depth, false);
        }

        #endregion

        #region Overrides of Decorator<ProfitLossStatementData>

        /// <summary>
        /// Builds the five section lists from inner. When comparison periods exist, each row then
        /// takes its period budget, comparison amount and comparison budget by looking up its
        /// UniqueID in a map built from the comparison period of the matching name. A row with no
        /// matching key gets null.
        /// </summary>
        protected override void OnDecorate(ProfitLossStatementData inner)
        {
            // Revenue-type sections get true for both row flags, the same value the constructor
            // later passes to AddFooterSummary as debitNegative.
            Revenue = inner.Revenue.Select(d => new UIProfitLossStatementRow(d, true, true)).ToList();
            CostOfSales = inner.CostOfSales.Select(d => new UIProfitLossStatementRow(d, false, false)).ToList();
            Expenses = inner.Expenses.Select(d => new UIProfitLossStatementRow(d, false, false)).ToList();

            OtherRevenue = inner.OtherRevenue.Select(d => new UIProfitLossStatementRow(d, true, true)).ToList();
            OtherExpenses = inner.OtherExpenses.Select(d => new UIProfitLossStatementRow(d, false, false)).ToList();

            // This query is deferred, so each ForEach below walks the current contents of all five
            // lists.
            var rowsInner = Revenue
                .Union(CostOfSales)
                .Union(Expenses)
                .Union(OtherRevenue)
                .Union(OtherExpenses);

            if (inner.ComparisonPeriods != null)
            {

                // When a period named ComparisonAmount exists, the amount block below assigns
                // these dates again from that same entry.
                var comparisonAmount = inner.ComparisonPeriods.Where(cp => cp.Name == "ComparisonAmount");
                ComparisonPeriodStart = comparisonAmount.Select(cp => cp.ComparisonData.PeriodStart).FirstOrDefault();
                ComparisonPeriodEnd = comparisonAmount.Select(cp => cp.ComparisonData.PeriodEnd).FirstOrDefault();

                // Only the first entry of each name is used, and later entries with the same name
                // are ignored.
                ProfitLossStatementComparisonData budget = inner.ComparisonPeriods.FirstOrDefault(cp => cp.Name == "PeriodBudget");
                if (budget != null)
                {
                    // GetAllRows supplies the budget period's rows. Each section row then takes
                    // the value for its UniqueID, or null when the map has none.
                    var budgetAmountMap = GetMap(budget.ComparisonData.GetAllRows());
                    rowsInner.ForEach(d => d.PeriodBudget = budgetAmountMap.ContainsKey(d.UniqueID) ? budgetAmountMap[d.UniqueID] : new decimal?());
                    PeriodBudgetSetName = budget.ComparisonData.PeriodName;
                }

                var amount = inner.ComparisonPeriods.FirstOrDefault(cp => cp.Name == "ComparisonAmount");
                if (amount != null)
                {
                    var comparisonAmountMap = GetMap(amount.ComparisonData.GetAllRows());
                    rowsInner.ForEach(d => d.ComparisonAmount = comparisonAmountMap.ContainsKey(d.UniqueID) ? comparisonAmountMap[d.UniqueID] : new decimal?());

                    ComparisonPeriodStart = amount.ComparisonData.PeriodStart;
                    ComparisonPeriodEnd = amount.ComparisonData.PeriodEnd;
                }

                // Uses the same lookup as the period budget. This period's PeriodName becomes
                // ComparisonBudgetSetName.
                var budgetComparison = inner.ComparisonPeriods.FirstOrDefault(cp => cp.Name == "ComparisonBudget");
                if (budgetComparison != null)
                {
                    var comparisonBudgetMap = GetMap(budgetComparison.ComparisonData.GetAllRows());
                    rowsInner.ForEach(d => d.ComparisonBudget = comparisonBudgetMap.ContainsKey(d.UniqueID) ? comparisonBudgetMap[d.UniqueID] : new decimal?());
                    ComparisonBudgetSetName = budgetComparison.ComparisonData.PeriodName;
                }
            }
        }

        #endregion

        /// <summary>
        /// Filters one section. With onlyShowCategories set, rows that have an AccountID are
        /// dropped and all other rows are kept, whatever their depth. Otherwise a row's level is
        /// the number of segments left after splitting Hierarchy on '+' and '-'. Rows at or above
        /// depth stay. Rows one level deeper stay only if they are category rows with a positive
        /// PeriodAmount.
        /// </summary>
        private List<UIProfitLossStatementRow> TrimToDepth(List<UIProfitLossStatementRow> source, int depth, bool onlyShowCategories)
        {

            return source.Where(i => 
            {
                // This branch is reached when onlyShowCategories is false or the row is an account
                // row. Under onlyShowCategories, account rows fall through to return false.
                if (!onlyShowCategories || i.AccountID.HasValue)
                {
                    if (!onlyShowCategories)
                    {
                        // Example with depth 2: "1+4" has 2 segments and is kept. "1+4-9" has 3,
                        // so it is kept only if it is a category row with PeriodAmount above 0.
                        // "1+4-9+2" has 4 and is dropped.
                        if (depth != int.MaxValue && // do not restrict if unlimited depth
                            i.Hierarchy.Split(new[] { '+', '-' }, StringSplitOptions.RemoveEmptyEntries)
                            .Length > depth)
                        {
                            // The guard above means depth + 1 is never computed for int.MaxValue,
                            // so it cannot overflow. A null PeriodAmount fails the > 0 test, so
                            // such rows are dropped.
                            return i.CategoryID.HasValue && i.PeriodAmount > 0 &&
                                   i.Hierarchy.Split(new[] {'+', '-'}, StringSplitOptions.RemoveEmptyEntries)
                                       .Length <= depth + 1;
                        }
                        return true;
                    }
                    return false;
                }
                return true;
            }).ToList();
        }

        /// <summary>
        /// Clears the own amounts of parent categories within depth. Renames category rows that
        /// still hold a positive amount as totals. Appends one new "Total" row for each category
        /// that has rows under it. The input list is also changed in place by the removal and the
        /// renaming.
        /// </summary>
        private List<UIProfitLossStatementRow> AddFooterSummary(List<UIProfitLossStatementRow> list, int depth, bool debitNegative)
        {
            // A category row is removed when its period amount is zero and no other row's
            // hierarchy lies under its hierarchy, so an empty leaf category does not print a zero
            // line. This runs before the total rows are built, so removed rows never add to a
            // total.
            Predicate<UIProfitLossStatementRow> removeRowsWithZeroAmounts = PredicateBuilder.True<UIProfitLossStatementRow>().And(r =>
            r.CategoryID != null && r.PeriodAmount == 0 && list.Where(s => IsInHierarchy(s, r.Hierarchy)).Count() == 1).Compile().Invoke;

            // RemoveAll changes the list in place, and every later query in this method reads the
            // shortened list.
            list.RemoveAll(removeRowsWithZeroAmounts);

            // This query is deferred and runs twice: once in the foreach below and again when the
            // total rows are built. A category counts as having children when IsInHierarchy
            // matches more than one row, since it always matches itself.
            var rowsWithCategories = list.Where(r => r.CategoryID != null && list.Where(s => IsInHierarchy(s, r.Hierarchy)).Count() > 1);

            // Parent categories within depth lose all four of their own amounts, so their total
            // row sums only the rows beneath them. A parent past depth, which TrimToDepth kept
            // because its amount was positive, keeps that amount, and it is counted in its own
            // total and in the totals of the categories above it.
            foreach (var r in rowsWithCategories.Where(r => depth == int.MaxValue || r.Hierarchy.Split(new[] {'+', '-'}, StringSplitOptions.RemoveEmptyEntries).Length <= depth))
            {
                (r.PeriodBudget, r.PeriodAmount) = (null, null);
                (r.ComparisonBudget, r.ComparisonAmount) = (null, null);
            }

            // After the clearing above, a null PeriodAmount fails the > 0 test. So this renames
            // only category rows that still hold a positive amount, such as a category with no
            // rows under it. It also gives them the hierarchy plus "=" as their key, the same
            // suffix the new total rows get.
            foreach(var r in list.Where(r => r.CategoryID != null && r.PeriodAmount > 0))
            {
                r.Inner.CategoryName = "Total " + r.CategoryName;
                r.Inner.HierarchyKey = r.Hierarchy + "=";
            }
            // Each total sums every row whose hierarchy lies under the category's hierarchy, and
            // that includes the category row itself. Sum skips null amounts. The sign is flipped
            // for revenue sections (debitNegative), so for example rows of -100 and -50 give a
            // total of 150.
            return list.Union(rowsWithCategories.Select(r => new UIProfitLossStatementRow(new GLAccountSummaryData
            {
                CategoryID = r.CategoryID,
                CategoryName = "Total " + r.CategoryName,
                ParentCategoryID = r.ParentCategoryID,
                PeriodAmount = (debitNegative ? -1 : 1) * list.Where(s => IsInHierarchy(s, r.Hierarchy))
                    .Sum(j => j.PeriodAmount),
                HierarchyKey = r.Hierarchy + "="
            }, debitNegative, debitNegative)
            {
                PeriodBudget = (debitNegative ? -1 : 1) * list.Where(s => IsInHierarchy(s, r.Hierarchy))
                                   .Sum(k => k.PeriodBudget),
                ComparisonAmount = (debitNegative ? -1 : 1) * list.Where(s => IsInHierarchy(s, r.Hierarchy))
                                       .Sum(l => l.ComparisonAmount),
                ComparisonBudget = (debitNegative ? -1 : 1) * list.Where(s => IsInHierarchy(s, r.Hierarchy))
                                       .Sum(v => v.ComparisonBudget)
            })).ToList();
        }
        /// <summary>
        /// True when the row's hierarchy equals hierarchy or lies under it. A plain prefix test is
        /// not enough: for "1+2", the row "1+23" starts with it but is a different node, while
        /// "1+2-5" and "1+2" both match.
        /// </summary>
        private static bool IsInHierarchy(UIProfitLossStatementRow row, string hierarchy)
        {
            if (!row.Hierarchy.StartsWith(hierarchy))
            {
                return false;
            }
            // When hierarchy already ends in a separator, any row that starts with it lies under
            // it.
            if (row.Hierarchy.Length == hierarchy.Length || hierarchy.EndsWith("+") || hierarchy.EndsWith("-"))
            {
                return true;
            }
            // The row's hierarchy is longer at this point, so the index is in range. The next
            // character must be a separator for the match to end on a segment boundary.
            char next = row.Hierarchy[hierarchy.Length];
            return next == '+' || next == '-';
        }

        #region More Summary Properties

        /// <summary>
        /// Keys each account row as "A" plus AccountID and each other row as "C" plus CategoryID,
        /// so account 12 gives "A12" and category 5 gives "C5". Rows that share a key keep the
        /// largest PeriodAmount. Max over decimal? skips nulls and gives null when every value is
        /// null.
        /// </summary>
        private IDictionary<string, decimal?> GetMap(IList<GLAccountSummaryData> accounts)
        {
            return accounts
                .GroupBy(d => d.AccountID.HasValue ? "A" + d.AccountID.ToString() : "C" + d.CategoryID.ToString())
                .ToDictionary(gp => gp.Key, gp => gp.Max(d => d.PeriodAmount));
        }

        public string JournalName
        {
            get
            {
                return Inner.JournalName;
            }
        }

        public DateTime PeriodEnd
        {
            get
            {
                return Inner.PeriodEnd;
            }
        }

        public string PeriodName
        {
            get
            {
                return Inner.PeriodName;
            }
        }

        public DateTime PeriodStart
        {
            get
            {
                return Inner.PeriodStart;
            }
        }

        /// <summary>
        /// These stay null unless OnDecorate finds the matching comparison period or a caller sets
        /// them.
        /// </summary>
        public string PeriodBudgetSetName { get; set; }
        public DateTime? ComparisonPeriodStart { get; set; }
        public DateTime? ComparisonPeriodEnd { get; set; }
        public string ComparisonBudgetSetName { get; set; }

        public string ReportingMethod
        {
            get
            {
                return Inner.ReportingMethod;
            }
        }

        /// <summary>
        /// Sums only rows with no ParentCategoryID, and counts a null amount as 0. A top-level
        /// category that has children had its own amounts cleared in AddFooterSummary, and its
        /// total row copies its ParentCategoryID. So that category is counted once, through its
        /// total row.
        /// </summary>
        public decimal PeriodRevenueTotal
        {
            get
            {
                // Strip out high level totals
                return Revenue.Where(r => r.ParentCategoryID == null).Sum(r => r.PeriodAmount ?? 0);
            }
        }

        #region Revenue Budget Variance

        public decimal? PeriodRevenueBudget
        {
            get
            {
                // Strip out high level totals
                return Revenue.Where(r => r.ParentCategoryID == null).Sum(r => r.PeriodBudget ?? 0);
            }
        }

        #endregion

        #region Revenue Comparison

        public decimal? ComparisonRevenueTotal
        {
            get
            {
                // Strip out high level totals
                return Revenue.Where(r => r.ParentCategoryID == null).Sum(r => r.ComparisonAmount ?? 0);
            }
        }

        public decimal? ComparisonRevenueBudget
        {
            get
            {
                return Revenue.Where(r => r.ParentCategoryID == null).Sum(r => r.ComparisonBudget ?? 0);
            }
        }

        #endregion Revenue Comparison


        public decimal CostOfSalesTotal
        {
            get
            {
                return CostOfSales.Where(r => r.ParentCategoryID == null).Sum(r => r.PeriodAmount ?? 0);
            }
        }

        /// <summary>
        /// Revenue minus cost of sales: revenue 1000 and cost of sales 400 give 600.
        /// </summary>
        public decimal PeriodGrossProfit
        {
            get
            {
                return PeriodRevenueTotal - CostOfSalesTotal;
            }
        }

        #region Gross Profit Budget Variance 

        public decimal? PeriodGrossProfitBudget
        {
            get
            {
                return PeriodRevenueBudget - CostOfSales.Where(r => r.ParentCategoryID == null).Sum(r => r.PeriodBudget ?? 0);
            }
        }

        /// <summary>
        /// Actual minus budget: a budget of 500 against a gross profit of 600 gives 100. The budget
        /// sums count null as 0, so this value is never null.
        /// </summary>
        public decimal? PeriodGrossProfitVariance
        {
            get
            {
                return PeriodGrossProfit - PeriodGrossProfitBudget;
            }
        }

        #endregion Gross Profit Budget Variance

        #region Gross Profit Comparison

        public decimal? ComparisonGrossProfit
        {
            get
            {
                // Follows the same rules as the period figures but reads ComparisonAmount from the
                // top-level rows of both sections.
                return Revenue.Where(r => r.ParentCategoryID == null).Sum(r => r.ComparisonAmount ?? 0) -
                        CostOfSales.Where(r => r.ParentCategoryID == null).Sum(r => r.ComparisonAmount ?? 0);
            }
        }

        public decimal? ComparisonGrossProfitBudget
        {
            get
            {
                return Revenue.Where(r => r.ParentCategoryID == null).Sum(r => r.ComparisonBudget ?? 0) -
                        CostOfSales.Where(r => r.ParentCategoryID == null).Sum(r => r.ComparisonBudget ?? 0);
            }
        }

        public decimal? ComparisonGrossProfitVariance
        {
            get
            {
                return ComparisonGrossProfit - ComparisonGrossProfitBudget;
            }
        }

        #endregion Gross Profit Comparison

        public decimal ExpensesTotal
        {
            get
            {
                return Expenses.Where(r => r.ParentCategoryID == null).Sum(r => r.PeriodAmount ?? 0);
            }
        }

        public decimal PeriodOperatingProfit
        {
            get
            {
                // Gross profit minus the top-level expense rows: 600 gross profit and 250 expenses
                // give 350.
                return PeriodGrossProfit - ExpensesTotal;
            }
        }

        #region Operating Profit Budget Variance

        public decimal? PeriodOperatingProfitBudget
        {
            get
            {
                return PeriodGrossProfitBudget - Expenses.Where(r => r.ParentCategoryID == null).Sum(r => r.PeriodBudget ?? 0);
            }
        }

        public decimal? PeriodOperatingProfitVariance
        {
            get
            {
                return PeriodOperatingProfit - PeriodOperatingProfitBudget;
            }
        }

        #endregion Operating Profit Budget Variance

        #region Operating Profit Comparison

        public decimal? ComparisonOperatingProfit
        {
            get
            {
                return ComparisonGrossProfit - Expenses.Where(r => r.ParentCategoryID == null).Sum(r => r.ComparisonAmount ?? 0);
            }
        }

        public decimal? ComparisonOperatingProfitBudget
        {
            get
            {
                return ComparisonGrossProfitBudget - Expenses.Where(r => r.ParentCategoryID == null).Sum(r => r.ComparisonBudget ?? 0);
            }
        }

        public decimal? ComparisonOperatingProfitVariance
        {
            get
            {
                return ComparisonOperatingProfit - ComparisonOperatingProfitBudget;
            }
        }

        #endregion Operating Profit Comparison

        /// <summary>
        /// Sums the top-level rows of the other expenses section, counting a null amount as 0.
        /// </summary>
        public decimal PeriodOtherExpensesTotal
        {
            get
            {
                return OtherExpenses.Where(r => r.ParentCategoryID == null).Sum(r => r.PeriodAmount ?? 0);
            }
        }

        public decimal? PeriodOtherExpensesBudget
        {
            get
            {
                // Strip out high level totals
                return OtherExpenses.Where(r => r.ParentCategoryID == null).Sum(r => r.PeriodBudget ?? 0);
            }
        }

        public decimal? ComparisonOtherExpensesTotal
        {
            get
            {
                // Strip out high level totals
                return OtherExpenses.Where(r => r.ParentCategoryID == null).Sum(r => r.ComparisonAmount ?? 0);
            }
        }

        public decimal? ComparisonOtherExpensesBudget
        {
            get
            {
                // Strip out high level totals
                return OtherExpenses.Where(r => r.ParentCategoryID == null).Sum(r => r.ComparisonBudget ?? 0);
            }
        }

        public decimal PeriodOtherRevenueTotal
        {
            get
            {
                return OtherRevenue.Where(r => r.ParentCategoryID == null).Sum(r => r.PeriodAmount ?? 0);
            }
        }

        #region Other Revenue Budget Variance

        public decimal? PeriodOtherRevenueBudget
        {
            get
            {
                // Strip out high level totals
                return OtherRevenue.Where(r => r.ParentCategoryID == null).Sum(r => r.PeriodBudget ?? 0);
            }
        }

        #endregion

        #region Other Revenue Comparison

        public decimal? ComparisonOtherRevenueTotal
        {
            get
            {
                // Strip out high level totals
                return OtherRevenue.Where(r => r.ParentCategoryID == null).Sum(r => r.ComparisonAmount ?? 0);
            }
        }

        public decimal? ComparisonOtherRevenueBudget
        {
            get
            {
                // Strip out high level totals
                return OtherRevenue.Where(r => r.ParentCategoryID == null).Sum(r => r.ComparisonBudget ?? 0);
            }
        }

        #endregion

        public decimal PeriodNetProfit
        {
            get
            {
                // Subtracts other expenses and adds other revenue: operating profit 350, other
                // expenses 50 and other revenue 20 give 320.
                return PeriodOperatingProfit - PeriodOtherExpensesTotal + PeriodOtherRevenueTotal;
            }
        }

        #region Net Profit Budget Variance

        public decimal? PeriodNetProfitBudget
        {
            get
            {
                return PeriodOperatingProfitBudget - PeriodOtherExpensesBudget + PeriodOtherRevenueBudget;
            }
        }

        public decimal? PeriodNetProfitVariance
        {
            get
            {
                // Actual minus budget. Both sides are built only from sums that count null as 0.
                return PeriodNetProfit - PeriodNetProfitBudget;
            }
        }

        #endregion Net Profit Budget Variance

        #region Net Profit Comparison

        public decimal? ComparisonNetProfit
        {
            get
            {
                return ComparisonOperatingProfit - ComparisonOtherExpensesTotal + ComparisonOtherRevenueTotal;
            }
        }

        public decimal? ComparisonNetProfitBudget
        {
            get
            {
                return ComparisonOperatingProfitBudget - ComparisonOtherExpensesBudget + ComparisonOtherRevenueBudget;
            }
        }

        public decimal? ComparisonNetProfitVariance
        {
            get
            {
                return ComparisonNetProfit - ComparisonNetProfitBudget;
            }
        }

        #endregion Net Profit Comparison

        /// <summary>
        /// OnDecorate fills these lists. The constructor then replaces each one with the trimmed
        /// list plus its total rows.
        /// </summary>
        public List<UIProfitLossStatementRow> Revenue { get; private set; }
        public List<UIProfitLossStatementRow> CostOfSales { get; private set; }
        public List<UIProfitLossStatementRow> Expenses { get; private set; }

        public List<UIProfitLossStatementRow> OtherRevenue { get; private set; }
        public List<UIProfitLossStatementRow> OtherExpenses { get; private set; }

        #endregion
    }
}
