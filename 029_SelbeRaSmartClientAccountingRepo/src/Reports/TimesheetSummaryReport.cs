using DevExpress.XtraReports.UI;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>
    /// The timesheet summary's registered type in its plainest form: the summary is the workbook the controller fills
    /// from its template and saves, so the report itself shows nothing.
    /// </summary>
    public class TimesheetSummaryReport : XtraReport
    {
    }
}
