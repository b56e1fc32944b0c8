/*
 * Lists the office, client and investment kinds of control report.
 */
namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public enum ControlReportType
    {
        OfficeControlReport,
        ClientControlReport,
        InvestmentControlReport
    }
}
