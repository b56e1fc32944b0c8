using System;
using System.Collections.Generic;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Aged WIP Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each unbilled work row.</summary>
    public class AgedWIPReport : AccountingListReport
    {
        public AgedWIPReport()
            : base("Aged WIP Report")
        {
        }

        public AgedWIPReportGrouping Grouping { get; set; }

        public void SetData(AgedWIPReportData data)
        {
            Subtitle = Describe("Grouping", Grouping);
            SetRows(data);
        }

        /// <summary>The age bands the rows fall in, counted back from the date.</summary>
        public void SetAgeRanges(IList<Range<DateTime?>> ageRanges, DateTime? asAt)
        {
            Subtitle = string.Join("; ", new[] { Subtitle, string.Format("As at {0:d}", asAt), "Ages " + string.Join(", ", ageRanges ?? new Range<DateTime?>[0]) });
        }
    }
}
