using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using SelbeRa.SmartClient.Accounting.Report.Controllers;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Recovery Rates Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each recovery row.</summary>
    public class RecoveryRatesReport : AccountingListReport
    {
        public RecoveryRatesReport()
            : base("Recovery Rates Report")
        {
        }

        public RecoveryRatesReportController.GroupByProperty Grouping { get; set; }

        public void SetData(RecoveryRatesReportData data)
        {
            Subtitle = Describe("Grouping", Grouping);
            SetRows(data);
        }
    }
}
