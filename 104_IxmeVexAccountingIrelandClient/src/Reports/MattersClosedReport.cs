using IxmeVex.Accounting.Ireland.Interface;
using LANBEREX.SmartClient.BusinessCore.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The matters closed report in its plainest form: the period and criteria, then a line for
    /// each matter closed in it.
    /// </summary>
    public class MattersClosedReport : BusinessCoreListReport
    {
        public MattersClosedReport()
            : base("Matters Closed", "Number", "ClientNumber", "ClientName", "MatterNumber", "MatterName", "Department", "Worktype",
                  "DateClosed", "ActingPersonName", "EstimatedFees")
        {
        }

        public void SetData(MattersClosedReportData data)
        {
            Subtitle = string.Format("{0:d} to {1:d}  {2} {3} {4} {5}", data.From, data.To, data.ClientName, data.DepartmentName, data.Worktype, data.FeeEarner);
            SetRows(data.Rows, null);
        }
    }
}
