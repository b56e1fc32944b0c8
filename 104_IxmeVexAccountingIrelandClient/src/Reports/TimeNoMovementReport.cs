using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using LANBEREX.SmartClient.BusinessCore.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The time with no movement report in its plainest form: the criteria it ran with, then a
    /// line for each matter (its last time posted, billed and unbilled time and value), grouped by
    /// fee earner.
    /// </summary>
    public class TimeNoMovementReport : BusinessCoreListReport
    {
        public TimeNoMovementReport()
            : base("Time No Movement", "ClientNumber", "ClientName", "MatterNumber", "MatterName", "WorkType", "LastTimePosted",
                  "BilledTimeHours", "BilledValue", "UnbilledTimeHours", "UnbilledValue")
        {
            GroupBy("FeeEarnerName");
        }

        public void SetData(TimeNoMovementReportData data)
        {
            Subtitle = string.Format("To {0:d}  {1} {2} {3} {4} {5}", data.ToDate, data.FeeEarnerName, data.ClientName, data.MatterName, data.Department, data.Worktype);
            SetRows(data.Rows, null);
        }
    }
}
