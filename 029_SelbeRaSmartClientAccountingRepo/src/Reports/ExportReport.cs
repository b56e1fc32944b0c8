using DevExpress.XtraReports.UI;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>
    /// The export report's registered type in its plainest form: the export is the file the server writes for the
    /// chosen criteria, which the controller saves, so the report itself shows nothing.
    /// </summary>
    public class ExportReport : XtraReport
    {
    }
}
