/*
 * Wraps one GLAccountSummaryData as a display row for the balance sheet. It adds an indent, and an
 * ID and name that differ between account rows and category rows. Budget and comparison figures
 * are held in fields beside the wrapped data. When the row is built with debitNegative true, every
 * amount getter returns the stored value negated while the setters store what they are given, so
 * both variances are worked from the flipped figures.
 */
using System.Linq;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;


namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    public class UIBalanceSheetRow : Decorator<GLAccountSummaryData>
    {
        /// <summary>
        /// When this is true, getters negate the stored amounts: set 100 and read -100. A null
        /// amount stays null.
        /// </summary>
        private bool _debitNegative;

        private decimal? _periodBudget;
        private decimal? _comparisonAmount;
        private decimal? _comparisonBudget;

        public UIBalanceSheetRow(GLAccountSummaryData inner, bool debitNegative)
            : base(inner)
        {
            _debitNegative = debitNegative;
        }

        public string Hierarchy
        {
            get { return Inner.HierarchyKey; }
        }

        public string Indent
        {
            // Adds four spaces per '+' or '-' in Hierarchy, so "1+5-7" gives 8 spaces. A total key
            // such as "1=" gives none, matching its category "1", and a null Hierarchy gives no
            // indent.
            get { return new string(' ', (Hierarchy ?? "").Count(c => c == '+' || c == '-') * 4); }
        }
        public string UniqueID
        {
            // This is the same key form GetMap builds in UIBalanceSheetReportData, which lets
            // comparison figures be matched to this row.
            get { return AccountID == null ? "C" + CategoryID : "A" + AccountID; }
        }

        public string DisplayName
        {
            get
            {
                // Category rows show the category name, and account rows show the code and name
                // joined by a space.
                return AccountID == null ? this.CategoryName : this.AccountCode + " " + this.AccountName;
            }
        }

        public long? CategoryID
        {
            get { return Inner.CategoryID; }
        }

        public string CategoryName
        {
            get { return Inner.CategoryName; }
        }

        public string AccountCode
        {
            get { return Inner.AccountCode; }
        }

        public long? AccountID
        {
            get { return Inner.AccountID; }
        }

        public string AccountName
        {
            get { return Inner.AccountName; }
        }

        public long? ParentCategoryID
        {
            get { return Inner.ParentCategoryID; }
        }

        public decimal? PeriodAmount
        {
            get
            {
                // PeriodAmount reads and writes the wrapped data, unlike the other figures, which
                // live in this row's own fields.
                decimal modifier = _debitNegative ? -1 : 1;
                return modifier * Inner.PeriodAmount;
            }
            set
            {
                Inner.PeriodAmount = value;
            }
        }

        public decimal? PeriodBudget
        {
            get
            {
                decimal modifier = _debitNegative ? -1 : 1;
                return modifier * _periodBudget;
            }
            set
            {
                _periodBudget = value;
            }
        }

        public decimal? PeriodVariance
        {
            get
            {
                // Returns null unless both figures exist; an amount of -100 against a budget of
                // -80 gives -20.
                decimal? amount = this.PeriodAmount;
                decimal? budget = this.PeriodBudget;
                if (amount.HasValue && budget.HasValue)
                {
                    return amount.GetValueOrDefault() - budget.GetValueOrDefault();
                }
                return null;
            }
        }

        public decimal? ComparisonAmount
        {
            get
            {
                decimal modifier = _debitNegative ? -1 : 1;
                return modifier * _comparisonAmount;
            }
            set
            {
                _comparisonAmount = value;
            }
        }

        public decimal? ComparisonBudget
        {
            get
            {
                decimal modifier = _debitNegative ? -1 : 1;
                return modifier * _comparisonBudget;
            }
            set
            {
                _comparisonBudget = value;
            }
        }

        public decimal? ComparisonPeriodVariance
        {
            get
            {
                // Follows the same rule as PeriodVariance, applied to the comparison figures.
                decimal? amount = this.ComparisonAmount;
                decimal? budget = this.ComparisonBudget;
                if (amount.HasValue && budget.HasValue)
                {
                    return amount.GetValueOrDefault() - budget.GetValueOrDefault();
                }
                return null;
            }
        }
    }
}
