/*
 * Field keys for generic case data: "Name" and "Reference".
 */
namespace CMS.DD.Case.Report.Shared
{
    public static class CaseReportGenericCaseFields
    {
        public const string NAME = "Name";
        public const string REFERENCE = "Reference";
    }
}
