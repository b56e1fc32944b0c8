using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Introducer Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each introducer row.</summary>
    public class IntroducerReport : AccountingListReport
    {
        public IntroducerReport()
            : base("Introducer Report")
        {
        }

        public bool ShowDetails { get; set; }

        public IntroducerReportGrouping Grouping { get; set; }

        public void SetData(FeeEarnerWIPBillingCollectionReportData data)
        {
            Subtitle = Describe("Show details", ShowDetails, "Grouping", Grouping);
            SetRows(data);
        }
    }
}
