using System;
using System.Collections.Generic;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using SelbeRa.SmartClient.Accounting.Report.Controllers;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Aged Debtors Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each debtor row.</summary>
    public class AgedDebtorsReport : AccountingListReport
    {
        public AgedDebtorsReport()
            : base("Aged Debtors Report")
        {
        }

        public bool ShowInvoiceListing { get; set; }

        public AgedDebtorsReportController.GroupByProperty Grouping { get; set; }

        public bool ShowComment { get; set; }

        public void SetData(AgedDebtorsReportData data)
        {
            Subtitle = Describe("Show invoice listing", ShowInvoiceListing, "Grouping", Grouping, "Show comment", ShowComment);
            SetRows(data);
        }

        /// <summary>The age bands the rows fall in, counted back from the date.</summary>
        public void SetAgeRanges(IList<Range<DateTime?>> ageRanges, DateTime? asAt)
        {
            Subtitle = string.Join("; ", new[] { Subtitle, string.Format("As at {0:d}", asAt), "Ages " + string.Join(", ", ageRanges ?? new Range<DateTime?>[0]) });
        }
    }
}
