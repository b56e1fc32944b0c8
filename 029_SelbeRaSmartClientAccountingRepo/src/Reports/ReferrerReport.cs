using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Referrer Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each referrer row.</summary>
    public class ReferrerReport : AccountingListReport
    {
        public ReferrerReport()
            : base("Referrer Report")
        {
        }

        public ReferrerReportGrouping Grouping { get; set; }

        public void SetData(ReferrerReportData data)
        {
            Subtitle = Describe("Grouping", Grouping);
            SetRows(data);
        }
    }
}
