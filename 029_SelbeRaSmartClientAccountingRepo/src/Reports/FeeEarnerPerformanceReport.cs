using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Fee Earner Performance Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each fee earner row.</summary>
    public class FeeEarnerPerformanceReport : AccountingListReport
    {
        public FeeEarnerPerformanceReport()
            : base("Fee Earner Performance Report")
        {
        }

        public bool ShowDetails { get; set; }

        public void SetData(FeeEarnerWIPBillingCollectionReportData data)
        {
            Subtitle = Describe("Show details", ShowDetails);
            SetRows(data);
        }
    }
}
