/*
 * Wraps a general ledger account summary as a profit-and-loss report row, passing identity and
 * name fields through from the wrapped object and adding display helpers derived from its
 * hierarchy key. Actual period amounts live on the wrapped object, while budget and comparison
 * figures are kept in the row's own fields and set separately. Two flags fixed at construction
 * decide whether actual-side and budget-side values read back negated, and the variance properties
 * are computed from those already-signed values.
 */
using System.Linq;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    public class UIProfitLossStatementRow : Decorator<GLAccountSummaryData>
    {
        /// <summary>
        /// Negates period and comparison actual amounts on read and also picks the sign of both
        /// variances.
        /// </summary>
        private bool _signReversed;
        /// <summary>
        /// Negates period and comparison budgets on read, independently of the actual-side flag.
        /// </summary>
        private bool _budgetSignReversed;
        private decimal? _periodBudget, _comparisonAmount, _comparisonBudget;

        public UIProfitLossStatementRow(GLAccountSummaryData inner, bool signReversed, bool budgetSignReversed)
            : base(inner)
        {
            _signReversed = signReversed;
            _budgetSignReversed = budgetSignReversed;
        }

        public string Hierarchy
        {
            get { return Inner.HierarchyKey; }
        }

        public string Indent
        {
            get
            {
                string h = Hierarchy;
                // Each '+' or '-' in the key adds four spaces, so "+-+" gives 12; a null key gives
                // an empty string.
                return new string(' ', (h == null ? 0 : h.Count(c => c == '+' || c == '-')) * 4);
            }
        }

        public string UniqueID
        {
            // Account rows win: account 42 gives "A42"; otherwise the category ID is appended, and
            // a null one yields just "C".
            get { return AccountID.HasValue ? "A" + AccountID : "C" + CategoryID; }
        }

        public string DisplayName
        {
            get { return AccountID.HasValue ? AccountCode + " " + AccountName : CategoryName; }
        }

        public long? CategoryID { get { return Inner.CategoryID; } }
        public string CategoryName { get { return Inner.CategoryName; } }
        public string AccountCode { get { return Inner.AccountCode; } }
        public long? AccountID { get { return Inner.AccountID; } }
        public string AccountName { get { return Inner.AccountName; } }
        public long? ParentCategoryID { get { return Inner.ParentCategoryID; } }

        public decimal? PeriodAmount
        {
            get
            {
                decimal sign = _signReversed ? -1 : +1;
                return sign * Inner.PeriodAmount;
            }
            // Stored on the wrapped object as given; the sign flag is applied only when reading,
            // so a null stays null.
            set { Inner.PeriodAmount = value; }
        }

        public decimal? PeriodBudget
        {
            get
            {
                decimal sign = _budgetSignReversed ? -1 : +1;
                return sign * _periodBudget;
            }
            set { _periodBudget = value; }
        }

        public decimal? PeriodVariance
        {
            get
            {
                decimal sign = _signReversed ? 1 : -1;
                // This uses the already flipped amount and budget, so when both sign flags match the
                // result is raw budget minus raw amount. For example, an amount of 100 and a budget of 80
                // give -20. If either value is null, the result is null.
                return sign * (PeriodAmount - PeriodBudget);
            }
        }

        public decimal? ComparisonAmount
        {
            get
            {
                decimal sign = _signReversed ? -1 : +1;
                return sign * _comparisonAmount;
            }
            set { _comparisonAmount = value; }
        }

        public decimal? ComparisonBudget
        {
            get
            {
                decimal sign = _budgetSignReversed ? -1 : +1;
                return sign * _comparisonBudget;
            }
            set { _comparisonBudget = value; }
        }

        public decimal? ComparisonPeriodVariance
        {
            get
            {
                // When the flags differ the result is not raw budget minus amount: with actual
                // reversed, budget not, raw amount 100 and budget 80 give (-100 - 80) * 1 = -180.
                decimal sign = _signReversed ? 1 : -1;
                return sign * (ComparisonAmount - ComparisonBudget);
            }
        }
    }
}
