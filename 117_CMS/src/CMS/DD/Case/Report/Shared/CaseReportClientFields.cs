/*
 * NAME holds "firstname", not a key for the full name.
 */
namespace CMS.DD.Case.Report.Shared
{
    public static class CaseReportClientFields
    {
        public const string NAME = "firstname";
    }
}
