using SelbeRa.SmartClient.Accounting.Report.Controllers;

namespace IxmeVex.Accounting.Ireland.Client.Reports.Controllers
{
    /// <summary>
    /// Runs the detailed invoice list: the invoice list's criteria, data and lines, on the report registered with
    /// it (<see cref="AdvancedInvoiceListReport"/>, an invoice list report).
    /// </summary>
    public class AdvancedInvoiceListReportController : InvoiceListReportController
    {
    }
}
