using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Matter Category Performance Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each matter category row.</summary>
    public class MatterCategoryPerformanceReport : AccountingListReport
    {
        public MatterCategoryPerformanceReport()
            : base("Matter Category Performance Report")
        {
        }

        private MatterCategoryPerformanceReportGroupBy grouping;

        public void SetGrouping(MatterCategoryPerformanceReportGroupBy grouping)
        {
            this.grouping = grouping;
        }

        public void SetData(MatterCategoryPerformanceReportData data)
        {
            Subtitle = Describe("Grouping", grouping);
            SetRows(data);
        }
    }
}
