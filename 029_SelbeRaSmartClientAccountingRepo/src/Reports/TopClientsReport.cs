using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Top Clients Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each client.</summary>
    public class TopClientsReport : AccountingListReport
    {
        public TopClientsReport()
            : base("Top Clients Report")
        {
        }

        public TopClientsReportSorting Sorting { get; set; }

        public TopClientsReportGrouping Grouping { get; set; }

        public void SetData(TopClientsReportData data)
        {
            Subtitle = Describe("Sorting", Sorting, "Grouping", Grouping);
            SetRows(data);
        }
    }
}
