using System;
using System.Collections.Generic;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Balance Sheet in its plainest form (see <see cref="AccountingListReport"/>): a line for each balance sheet row.</summary>
    public class BalanceSheetReport : AccountingListReport
    {
        public BalanceSheetReport()
            : base("Balance Sheet")
        {
        }

        public void SetData(UIBalanceSheetReportData data)
        {
            SetRows(data);
        }
    }
}
