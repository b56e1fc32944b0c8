using IxmeVex.Accounting.Ireland.Interface;
using LANBEREX.SmartClient.BusinessCore.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The new matters opened report in its plainest form: the period and criteria, then a line
    /// for each matter opened in it.
    /// </summary>
    public class NewMattersOpenedReport : BusinessCoreListReport
    {
        public NewMattersOpenedReport()
            : base("New Matters Opened", "Number", "ClientNumber", "ClientName", "MatterNumber", "MatterName", "Department", "Worktype",
                  "DateOpened", "ActingPersonName")
        {
        }

        public void SetData(NewMattersOpenedReportData data)
        {
            Subtitle = string.Format("{0:d} to {1:d}  {2} {3} {4} {5}", data.From, data.To, data.ClientName, data.DepartmentName, data.Worktype, data.FeeEarner);
            SetRows(data.Rows, null);
        }
    }
}
