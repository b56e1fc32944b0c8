using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Aged Billing Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each billing row.</summary>
    public class AgedBillingReport : AccountingListReport
    {
        public AgedBillingReport()
            : base("Aged Billing Report")
        {
        }

        public AgedBillingReportGrouping Grouping { get; set; }

        public void SetData(AgedBillingReportData data)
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
