/*
 * The contact field key "Name", written with a capital letter, unlike the lowercase client key.
 */
namespace CMS.DD.Case.Report.Shared
{
    public static class CaseReportContactFields
    {
        public const string NAME = "Name";
    }
}
