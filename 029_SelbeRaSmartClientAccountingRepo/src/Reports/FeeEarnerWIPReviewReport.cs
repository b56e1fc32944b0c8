using System;
using System.Collections.Generic;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Fee Earner WIP Review Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each fee earner row.</summary>
    public class FeeEarnerWIPReviewReport : AccountingListReport
    {
        public FeeEarnerWIPReviewReport()
            : base("Fee Earner WIP Review Report")
        {
        }

        public void SetData(UIFeeEarnerWIPReviewReportData data)
        {
            SetRows(data);
        }
    }
}
