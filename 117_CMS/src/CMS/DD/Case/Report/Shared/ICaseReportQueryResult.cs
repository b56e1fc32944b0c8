/*
 * A tabular result: a list of column names, and rows that are each a list of objects.
 */
using System.Collections.Generic;

namespace CMS.DD.Case.Report.Shared
{
    public interface ICaseReportQueryResult
    {
        List<string> Columns { get; set; }
        List<List<object>> Rows { get; set; }
    }
}
