using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Statement of Financial Position in its plainest form (see <see cref="AccountingListReport"/>): a line for each account.</summary>
    public class SFPoReport : AccountingListReport
    {
        public SFPoReport()
            : base("Statement of Financial Position")
        {
        }

        public void SetData(SFPoReportData data)
        {
            SetRows(data);
        }
    }
}
