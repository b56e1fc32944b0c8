/*
 * Holds the lowercase field key "operationtimestamp" for a case history field.
 */
namespace CMS.DD.Case.Report.Shared
{
    public static class CaseReportCaseHistoryFields
    {
        public const string OPERATION_TIMESTAMP = "operationtimestamp";
    }
}
