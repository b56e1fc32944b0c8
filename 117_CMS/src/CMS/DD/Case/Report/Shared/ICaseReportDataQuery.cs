using System.Collections.Generic;

namespace CMS.DD.Case.Report.Shared
{
    /// <summary>
    /// This is intended as a public interface to the data layer of OE. Not be confused with IDataAccessQueAble which
    /// is not used by all data layers.
    /// </summary>
    public interface ICaseReportDataQuery
    {
        /// <summary>
        /// The table names to be queried
        /// </summary>
        string TableName { get; set; }

        /// <summary>
        /// List of column names and aliases to be selected from the database
        /// </summary>
        List<ICaseReportDataTableColumnMap> ColumnNames { get; set; }

        /// <summary>
        /// Query column name to use for the query parameter
        /// </summary>
        string QueryColumnName { get; set; }

        /// <summary>
        /// Query parameter comparison operator
        /// </summary>
        CaseReportQueryParamOperator QueryParamOperator { get; set; }

        /// <summary>
        /// List of values for the query parameter
        /// </summary>
        List<string> QueryValues { get; set; }

        /// <summary>
        /// Additional where raw query clauses
        /// </summary>
        List<string> AdditionalWhereClauses { get; set; }

        /// <summary>
        /// Joined to other tables
        /// </summary>
        List<ICaseReportDataQueryJoin> Joins { get; set; } 

        /// <summary>
        /// Order by clause 
        /// </summary>
        string OrderByClause { get; set; }

        /// <summary>
        /// Attribute columns that are free text in nature
        /// </summary>
        Dictionary<int, string> FreeTextColumns { get; set; }

    }
}
