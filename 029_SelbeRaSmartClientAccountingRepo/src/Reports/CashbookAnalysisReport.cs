using System;
using System.Collections.Generic;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Cashbook Analysis Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each cashbook row.</summary>
    public class CashbookAnalysisReport : AccountingListReport
    {
        public CashbookAnalysisReport()
            : base("Cashbook Analysis Report")
        {
        }

        public void SetData(UICashbookAnalysisReportData data)
        {
            SetRows(data);
        }
    }
}
