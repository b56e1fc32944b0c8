using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Fee Earner WIP Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each fee earner row.</summary>
    public class FeeEarnerWIPReport : AccountingListReport
    {
        public FeeEarnerWIPReport()
            : base("Fee Earner WIP Report")
        {
        }

        public void SetData(EmployeeWIPReportCriteria criteria, EmployeeWIPReportData data)
        {
            SetRows(data);
        }
    }
}
