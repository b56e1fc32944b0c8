/*
 * Wraps a fee earner fee review report result for binding in the client UI. The constructor copies
 * the scalar dates and workday counts, exposes the rows as a BindingList, and computes the workday
 * ratio and the fee-to-budget totals once. Every property is read-only over those fields, so
 * adding, removing or editing rows later does not change the totals.
 */
using System;
using SelbeRa.SmartClient.Accounting.Interface;
using System.ComponentModel;
using LANBEREX.Accounting.Interface.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    public class UIFeeEarnerFeeReviewReportData
    {
        private BindingList<FeeEarnerFeeReviewReportDataRow> _rows;
        private DateTime _periodStart;
        private DateTime _asAtDate;
        private int _workdaysCompleted;
        private int _workdaysThisMonth;

        private decimal _workdaysPercent;
        private decimal _MTDPercentTotal;
        private decimal _YTDPercentTotal;
        private decimal _MTDAdjustedPercentTotal;
        private decimal _YTDAdjustedPercentTotal;

        public UIFeeEarnerFeeReviewReportData(FeeEarnerFeeReviewReportData inner)
        {
            _rows = new BindingList<FeeEarnerFeeReviewReportDataRow>(inner.DataRows);
            _asAtDate = inner.AsAtDate;
            _periodStart = inner.PeriodStart;
            _workdaysCompleted = inner.WorkdaysCompleted;
            _workdaysThisMonth = inner.WorkdaysThisMonth;

            // A plain ratio, not scaled by 100: 10 of 20 workdays gives 0.5. A month with zero
            // workdays makes this division throw DivideByZeroException.
            _workdaysPercent = _workdaysCompleted / (decimal)_workdaysThisMonth;

            decimal totalMTDbill = 0;
            decimal totalYTDbill = 0;
            decimal totalMTDbudget = 0;
            decimal totalYTDbudget = 0;
            decimal totalMTDAdjusted = 0;
            decimal totalYTDAdjusted = 0;
            // Sums fee, budget and adjusted budget across all rows, so the percentages below are
            // computed from the totals rather than averaged per row.
            foreach (FeeEarnerFeeReviewReportDataRow row in _rows)
            {
                totalMTDbill += row.MTDFee;
                totalYTDbill += row.YTDFee;

                totalMTDbudget += row.MTDBudget;
                totalYTDbudget += row.YTDBudget;

                totalMTDAdjusted += row.MTDAdjustedBudget;
                totalYTDAdjusted += row.YTDAdjustedBudget;
            }

            // A zero budget yields 0 instead of a division error. A zero fee also yields 0, which
            // the division would give anyway. For example, fees of 50,000 against a budget of
            // 40,000 give 1.25.
            _MTDPercentTotal = totalMTDbudget == 0.0M || totalMTDbill == 0.0M ? 0.0M : totalMTDbill / totalMTDbudget;
            _YTDPercentTotal = totalYTDbudget == 0.0M || totalYTDbill == 0.0M ? 0.0M : totalYTDbill / totalYTDbudget;

            // Same rule as the percentages above, but divided by the summed adjusted budgets
            // instead of the plain budgets.
            _MTDAdjustedPercentTotal = totalMTDAdjusted == 0.0M || totalMTDbill == 0.0M ? 0.0M : totalMTDbill / totalMTDAdjusted;
            _YTDAdjustedPercentTotal = totalYTDAdjusted == 0.0M || totalYTDbill == 0.0M ? 0.0M : totalYTDbill / totalYTDAdjusted;
        }

        public DateTime AsAtDate { get { return _asAtDate; } }
        public DateTime PeriodStart { get { return _periodStart; } }
        public BindingList<FeeEarnerFeeReviewReportDataRow> DataRows { get { return _rows; } }
        public decimal MTDPercentTotal { get { return _MTDPercentTotal; } }
        public decimal YTDPercentTotal { get { return _YTDPercentTotal; } }
        public decimal MTDAdjustedPercentTotal { get { return _MTDAdjustedPercentTotal; } }
        public decimal YTDAdjustedPercentTotal { get { return _YTDAdjustedPercentTotal; } }
        public int WorkdaysCompleted { get { return _workdaysCompleted; } }
        public int WorkdaysThisMonth { get { return _workdaysThisMonth; } }
        public decimal WorkdaysPercent { get { return _workdaysPercent; } }
    }
}
