using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Missing Timesheet Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each missing timesheet.</summary>
    public class MissingTimesheetReport : AccountingListReport
    {
        public MissingTimesheetReport()
            : base("Missing Timesheet Report")
        {
        }

        public void SetData(MissingTimesheetReportData data)
        {
            SetRows(data);
        }
    }
}
