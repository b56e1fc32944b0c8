/*
 * Lists the report output formats; EXCEL is the only member, with value 0.
 */
namespace CMS.DD.Case.Report.Shared
{
    public enum CaseReportFormat
    {
        EXCEL
    }
}
