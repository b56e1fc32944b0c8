/*
 * A report with a name, an output format and a file transfer location string.
 */
namespace CMS.DD.Case.Report.Shared
{
    public interface ICaseReport
    {
        string Name { get; set; }
        CaseReportFormat Format { get; set; }
        string FileTransferLocation { get; set; }
    }
}
