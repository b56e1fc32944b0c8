/*
 * Describes one join as strings: the join type, the table and column joined from, and the target
 * and its column.
 */
namespace CMS.DD.Case.Report.Shared
{
    public interface  ICaseReportDataQueryJoin
    {
        string JoinType { get; set; } 
        string FromTable { get; set; } 
        string FromColumn { get; set; } 
        string To { get; set; } 
        string ToColumn { get; set; } 
    }
}
