using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>The historical aged creditors report: the aged creditors report's lines, as at the chosen date.</summary>
    public class HistorialAgedCreditorsReport : AgedCreditorsReport
    {
    }
}
