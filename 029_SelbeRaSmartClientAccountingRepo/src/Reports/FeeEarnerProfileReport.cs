using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Fee Earner Profile Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each fee earner row.</summary>
    public class FeeEarnerProfileReport : AccountingListReport
    {
        public FeeEarnerProfileReport()
            : base("Fee Earner Profile Report")
        {
        }

        public void SetData(FeeEarnerProfileReportData data)
        {
            SetRows(data);
        }
    }
}
