/*
 * Says whether a client name is kept as one value or split.
 */
namespace CMS.DD.Case.Report.Shared
{
    public enum CaseReportClientNameSplitType
    {
        SINGLE,
        SPLIT
    }
}
