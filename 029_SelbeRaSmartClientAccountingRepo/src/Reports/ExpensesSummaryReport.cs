using System;
using System.Collections.Generic;
using SelbeRa.SmartClient.Accounting.Report.BusinessEntities;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Expenses Summary Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each expense account.</summary>
    public class ExpensesSummaryReport : AccountingListReport
    {
        public ExpensesSummaryReport()
            : base("Expenses Summary Report")
        {
        }

        public void SetData(UIExpensesReportData data)
        {
            SetRows(data);
        }
    }
}
