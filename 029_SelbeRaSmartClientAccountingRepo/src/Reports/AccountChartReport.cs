using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Chart of Accounts in its plainest form (see <see cref="AccountingListReport"/>): a line for each account.</summary>
    public class AccountChartReport : AccountingListReport
    {
        public AccountChartReport()
            : base("Chart of Accounts")
        {
        }

        public void SetData(SFPoReportData data)
        {
            SetRows(data);
        }
    }
}
