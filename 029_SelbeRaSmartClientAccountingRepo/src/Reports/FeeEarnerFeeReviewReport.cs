using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Fee Earner Fees Review Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each fee earner row.</summary>
    public class FeeEarnerFeeReviewReport : AccountingListReport
    {
        public FeeEarnerFeeReviewReport()
            : base("Fee Earner Fees Review Report")
        {
        }

        public bool ViewMonthlyBreakdown { get; set; }

        public FeeEarnerReviewReportPeriodType? PeriodType { get; set; }

        public void SetData(UIFeeEarnerFeeReviewReportData data)
        {
            Subtitle = Describe("View monthly breakdown", ViewMonthlyBreakdown, "Period type", PeriodType);
            SetRows(data);
        }
    }
}
