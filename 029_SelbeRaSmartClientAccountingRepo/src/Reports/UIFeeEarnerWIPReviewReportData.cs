/*
 * Wraps a fee earner WIP review report result for display by copying its rows, as-at date and
 * workday counts, then computing five ratios once in the constructor: the share of workdays done
 * and four WIP-to-budget ratios summed over all rows. Nothing is recalculated afterwards, and the
 * properties only return the stored values. Ratios are kept as fractions, such as 0.75, not
 * multiplied by 100.
 */
using System;
using System.ComponentModel;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>
    /// Holds data for <see cref="FeeEarnerWIPReviewReport"/>
    /// </summary>
    public class UIFeeEarnerWIPReviewReportData
    {
        #region Members

        private BindingList<FeeEarnerWIPReviewReportDataRow> _rows;
        private DateTime _asAtDate;
        private int _workdaysCompleted;
        private int _workdaysThisMonth;
        private decimal _workdaysPercent;

        private decimal _MTDPercentTotal;
        private decimal _YTDPercentTotal;
        private decimal _MTDAdjustedPercentTotal;
        private decimal _YTDAdjustedPercentTotal;

        #endregion
        #region Constructors

        /// <summary>
        /// Constructor. Creates new instance of <see cref="UIFeeEarnerWIPReviewReportData"/> with the inner data.
        /// </summary>
        /// <param name="inner"> Inner data for <see cref="UIFeeEarnerWIPReviewReportData"/></param>
        public UIFeeEarnerWIPReviewReportData(FeeEarnerWIPReviewReportData inner)
        {
            // The totals below are summed from these rows only once, so rows added to or removed
            // from the list later do not change them.
            _rows = new BindingList<FeeEarnerWIPReviewReportDataRow>(inner.DataRows);
            _asAtDate = inner.AsAtDate;

            _workdaysCompleted = inner.WorkdaysCompleted;
            _workdaysThisMonth = inner.WorkdaysThisMonth;
            // The cast makes this decimal division rather than integer division, so 5 of 20
            // workdays gives 0.25. If WorkdaysThisMonth is zero, this line throws
            // DivideByZeroException.
            _workdaysPercent = this._workdaysCompleted / (decimal)this._workdaysThisMonth;

            decimal mtdTotalWIP = 0m;
            decimal ytdTotalWIP = 0m;
            decimal mtdTotalBudget = 0m;
            decimal ytdTotalBudget = 0m;
            decimal mtdTotalAdjustedBudget = 0m;
            decimal ytdTotalAdjustedBudget = 0m;

            // One pass sums all six totals. With no rows, every total stays zero, so all four
            // ratios below become 0.
            foreach (var row in this._rows)
            {
                mtdTotalWIP += row.MTDWip;
                ytdTotalWIP += row.YTDWIP;
                mtdTotalBudget += row.MTDBudget;
                ytdTotalBudget += row.YTDBudget;
                mtdTotalAdjustedBudget += row.MTDAdjustedBudget;
                ytdTotalAdjustedBudget += row.YTDAdjustedBudget;
            }

            // A zero budget or zero WIP gives 0 instead of dividing. For example, a WIP total of
            // 1,500 against a budget of 2,000 gives 0.75.
            this._MTDPercentTotal = mtdTotalBudget == 0 || mtdTotalWIP == 0 ? 0 : mtdTotalWIP / mtdTotalBudget;
            this._YTDPercentTotal = ytdTotalBudget == 0 || ytdTotalWIP == 0 ? 0 : ytdTotalWIP / ytdTotalBudget;
            // The adjusted ratios divide the same WIP totals by the adjusted budgets instead.
            this._MTDAdjustedPercentTotal = mtdTotalAdjustedBudget == 0 || mtdTotalWIP == 0 ? 0 : mtdTotalWIP / mtdTotalAdjustedBudget;
            this._YTDAdjustedPercentTotal = ytdTotalAdjustedBudget == 0 || ytdTotalWIP == 0 ? 0 : ytdTotalWIP / ytdTotalAdjustedBudget;
        }

        #endregion
        #region Public properties

        public DateTime AsAtDate
        {
            get { return _asAtDate; }
        }

        public BindingList<FeeEarnerWIPReviewReportDataRow> DataRows
        {
            get { return _rows; }
        }

        public decimal MTDPercentTotal
        {
            get { return _MTDPercentTotal; }
        }

        public decimal YTDPercentTotal
        {
            get { return _YTDPercentTotal; }
        }

        public decimal MTDAdjustedPercentTotal
        {
            get { return _MTDAdjustedPercentTotal; }
        }

        public decimal YTDAdjustedPercentTotal
        {
            get { return _YTDAdjustedPercentTotal; }
        }

        public int WorkdaysCompleted
        {
            get { return _workdaysCompleted; }
        }

        public int WorkdaysThisMonth
        {
            get { return _workdaysThisMonth; }
        }

        public decimal WorkdaysPercent
        {
            get { return _workdaysPercent; }
        }

        #endregion
    }
}
