using SelbeRa.SmartClient.Accounting.Report.Controllers;

namespace IxmeVex.Accounting.Ireland.Client.Reports.Controllers
{
    /// <summary>
    /// Runs the historical aged creditors report: the aged creditors' criteria (with the date the creditors are
    /// aged as at), data and lines, on the report registered with it (<see cref="HistorialAgedCreditorsReport"/>).
    /// </summary>
    public class HistoricalAgedCreditorsReportController : AgedCreditorsReportController
    {
    }
}
