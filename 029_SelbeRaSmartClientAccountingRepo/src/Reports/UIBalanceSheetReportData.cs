/*
 * Builds the balance-sheet view from a BalanceSheetReportData. Asset rows are wrapped with their
 * sign as stored, and liability and equity rows with their sign flipped. Named comparison periods
 * are matched to rows by UniqueID to fill budget and comparison figures. Each list then gains
 * total rows for categories that have rows beneath them, and a combined liabilities-plus-equity
 * row is summed from the account rows. The steps must run in this order, because total rows copy
 * the figures already merged in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface;


namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    public class UIBalanceSheetReportData : Decorator<BalanceSheetReportData>
    {
        private IList<UIBalanceSheetRow> _assets;
        private IList<UIBalanceSheetRow> _liabilities;
        private IList<UIBalanceSheetRow> _equities;
        private UIBalanceSheetRow _liabilityAndEquity;

        public UIBalanceSheetReportData(BalanceSheetReportData inner)
            : base(inner)
        {
            // Liabilities and equities are built with debitNegative true, so their getters report
            // every amount negated. Assets keep the stored sign.
            _assets = inner.Assets.Select(d => new UIBalanceSheetRow(d, false)).ToList();
            _liabilities = inner.Liabilities.Select(d => new UIBalanceSheetRow(d, true)).ToList();
            _equities = inner.Equities.Select(d => new UIBalanceSheetRow(d, true)).ToList();

            if (inner.ComparisonPeriods != null)
            {
                // Each period is found by its exact name, and an absent one leaves that figure
                // null on all rows. A row with no entry in the map also gets null, not zero.
                var budget = inner.ComparisonPeriods.FirstOrDefault(cp => cp.Name == "PeriodBudget");
                if (budget != null)
                {
                    // GetMap keys have the same form as UIBalanceSheetRow.UniqueID, so account 42
                    // is "A42" and category 7 is "C7" in both, and the lookups line up with the
                    // rows.
                    var budgetAmountMap = GetMap(budget.ComparisonData.GetAllRows());
                    _assets.Union(_liabilities).Union(_equities).ForEach(d => d.PeriodBudget = !budgetAmountMap.ContainsKey(d.UniqueID) ? null : budgetAmountMap[d.UniqueID]);
                }
                var compAmount = inner.ComparisonPeriods.FirstOrDefault(cp => cp.Name == "ComparisonAmount");
                if (compAmount != null)
                {
                    var comparisonAmountMap = GetMap(compAmount.ComparisonData.GetAllRows());
                    _assets.Union(_liabilities).Union(_equities).ForEach(d => d.ComparisonAmount = !comparisonAmountMap.ContainsKey(d.UniqueID) ? null : comparisonAmountMap[d.UniqueID]);
                }
                var cmpBudget = inner.ComparisonPeriods.FirstOrDefault(cp => cp.Name == "ComparisonBudget");
                if (cmpBudget != null)
                {
                    var comparisonBudget = GetMap(cmpBudget.ComparisonData.GetAllRows());
                    _assets.Union(_liabilities).Union(_equities).ForEach(d => d.ComparisonBudget = !comparisonBudget.ContainsKey(d.UniqueID) ? null : comparisonBudget[d.UniqueID]);
                }
            }

            // This runs after the comparison merge, so each new total row copies its category's
            // budget and comparison figures before the category row is cleared.
            _assets = AddFooterSummary(_assets);
            _liabilities = AddFooterSummary(_liabilities);
            _equities = AddFooterSummary(_equities);

            // Only rows with an AccountID are summed, so category and total rows, which carry no
            // AccountID, are not counted twice. Sum skips nulls and yields 0 when no row has a
            // value. The inputs are already sign-flipped and this row uses debitNegative false, so
            // the sums keep that sign: liability accounts stored as -500 and -300 give 800.
            _liabilityAndEquity = new UIBalanceSheetRow(new GLAccountSummaryData(), false)
                                      {
                                          PeriodAmount =
                                              _liabilities.Union(_equities).Where(a => a.AccountID != null).Sum(l => l.PeriodAmount),
                                          PeriodBudget =
                                              _liabilities.Union(_equities).Where(a => a.AccountID != null).Sum(l => l.PeriodBudget),
                                          ComparisonAmount =
                                              _liabilities.Union(_equities).Where(a => a.AccountID != null).Sum(e => e.ComparisonAmount),
                                          ComparisonBudget =
                                              _liabilities.Union(_equities).Where(a => a.AccountID != null).Sum(e => e.ComparisonBudget),
                                      };
        }

        /// <summary>
        /// A category row gets a total row only when at least one other row's Hierarchy lies under
        /// its own. After that its figures are cleared, so each amount shows once, on the total
        /// row.
        /// </summary>
        private IList<UIBalanceSheetRow> AddFooterSummary(IList<UIBalanceSheetRow> list)
        {
            // This query is deferred. A category row qualifies when the count of rows at or below
            // its Hierarchy, itself included, exceeds one. For category "1" with rows "1", "1+5"
            // and "1-7" the count is 3. The query is evaluated again at the clearing step and
            // yields the same rows, because neither CategoryID nor Hierarchy changes.
            var rows = from r in list
                       where r.CategoryID != null && (from s in list where s.Hierarchy == r.Hierarchy || s.Hierarchy.StartsWith(r.Hierarchy + "+") || s.Hierarchy.StartsWith(r.Hierarchy + "-") select s).Count() > 1
                       select r;
            // Total rows are appended after the original rows. Their HierarchyKey ends in "=",
            // which adds no indent, and they use debitNegative false. They receive the category's
            // already-signed figures, so they show the same sign the category row showed.
            List<UIBalanceSheetRow> t =
                list.Union(rows.Select(r => new UIBalanceSheetRow(new GLAccountSummaryData() { CategoryID = r.CategoryID, CategoryName = "Total " + r.CategoryName, ParentCategoryID = r.ParentCategoryID, HierarchyKey = r.Hierarchy + "=", PeriodAmount = r.PeriodAmount },
                                                                  false)
                                                     {
                                                         PeriodBudget = r.PeriodBudget,
                                                         ComparisonAmount = r.ComparisonAmount,
                                                         ComparisonBudget =
                                                             r.ComparisonBudget
                                                     })).ToList();
            // Clearing goes through the setters, so the underlying PeriodAmount of the category's
            // wrapped data becomes null as well.
            rows.ForEach(c => c.PeriodBudget = c.PeriodAmount = c.ComparisonBudget = c.ComparisonAmount = null);
            return t;
        }

        /// <summary>
        /// Keys are built the same way as UniqueID, and values are the raw PeriodAmount of each
        /// comparison row. ToDictionary throws if two rows share a key.
        /// </summary>
        private IDictionary<string, decimal?> GetMap(IList<GLAccountSummaryData> accounts)
        {
            return accounts.ToDictionary(d => d.AccountID == null ? "C" + d.CategoryID : "A" + d.AccountID, d => d.PeriodAmount);
        }

        public string JournalName
        {
            get { return Inner.JournalName; }
        }

        public string PeriodName
        {
            get { return Inner.PeriodName; }
        }

        public DateTimeOffset PointInTime
        {
            get { return this.Inner.PointInTime; }
        }

        /// <summary>
        /// These are plain settable values that are not taken from the wrapped data, and they stay
        /// null until a caller assigns them.
        /// </summary>
        public DateTime? ComparisonPointInTime { get; set; }

        public DateTime? ExcludeClosingEntriesAfter{ get; set; }

        /// <summary>
        /// Maps the AccrualBasis flag to its display label.
        /// </summary>
        public string ReportingMethod
        {
            get { return Inner.AccrualBasis ? "Accrual Basis" : "Cash Basis"; }
        }

        public string DivisionNames { get; set; }

        public string CostCentresNames { get; set; }

        public IList<UIBalanceSheetRow> Assets
        {
            get { return _assets; }
        }

        public IList<UIBalanceSheetRow> Liabilities
        {
            get { return _liabilities; }
        }

        public IList<UIBalanceSheetRow> Equities
        {
            get { return _equities; }
        }

        public UIBalanceSheetRow LiabilityPlusEquity
        {
            get { return _liabilityAndEquity; }
        }
    }
}
