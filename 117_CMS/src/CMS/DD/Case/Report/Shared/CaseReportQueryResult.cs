/*
 * Tabular report result: column names plus rows, each row a list of objects. Both lists start
 * empty, and nothing here checks that a row's length matches the column count.
 */
using System.Collections.Generic;


namespace CMS.DD.Case.Report.Shared
{
    public class CaseReportQueryResult : ICaseReportQueryResult
    {
        private List<string> _columns = new List<string>();

        public List<string> Columns
        {
            get
            {
                return _columns;
            }
            set
            {
                _columns = value;
            }
        }

        private List<List<object>> _rows = new List<List<object>>();

        public List<List<object>> Rows
        {
            get
            {
                return _rows;
            }
            set
            {
                _rows = value;
            }
        }
    }
}
