using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The WIP Billing Collection Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each fee earner row.</summary>
    public class WIPBillingCollectionReport : AccountingListReport
    {
        public WIPBillingCollectionReport()
            : base("WIP Billing Collection Report")
        {
        }

        public bool ShowDetails { get; set; }

        public WIPBillingCollectionGrouping Grouping { get; set; }

        public void SetData(FeeEarnerWIPBillingCollectionReportData data)
        {
            Subtitle = Describe("Show details", ShowDetails, "Grouping", Grouping);
            SetRows(data);
        }
    }
}
