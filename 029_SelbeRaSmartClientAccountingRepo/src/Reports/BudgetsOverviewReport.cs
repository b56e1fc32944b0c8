using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Budgets Overview Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each budget row.</summary>
    public class BudgetsOverviewReport : AccountingListReport
    {
        public BudgetsOverviewReport()
            : base("Budgets Overview Report")
        {
        }

        public void SetData(BudgetsOverviewReportData data)
        {
            SetRows(data);
        }
    }
}
