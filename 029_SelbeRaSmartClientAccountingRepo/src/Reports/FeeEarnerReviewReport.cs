using System;
using System.Collections.Generic;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Fee Earner Review Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each fee earner row.</summary>
    public class FeeEarnerReviewReport : AccountingListReport
    {
        public FeeEarnerReviewReport()
            : base("Fee Earner Review Report")
        {
        }

        public void SetData(UIFeeEarnerReviewReportData data)
        {
            SetRows(data);
        }
    }
}
