/*
 * Pairs a table name with the name of one of its columns.
 */
namespace CMS.DD.Case.Report.Shared
{
    public interface ICaseReportDataTableColumnMap
    {
        string TableName { get; set; }
        string ColumnName { get; set; }
    }
}
