using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Staged Billing Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each stage.</summary>
    public class StagedBillingReport : AccountingListReport
    {
        public StagedBillingReport()
            : base("Staged Billing Report")
        {
        }

        public void SetData(StagedBillingReportData data)
        {
            SetRows(data);
        }
    }
}
