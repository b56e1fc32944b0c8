using System.Collections.Generic;

namespace CMS.DD.Case.Report.Shared
{
    /// <summary>
    /// Report request naming a case category and instance, attributes to select and an optional
    /// filter.
    /// </summary>
    public interface ICaseReportQuery
    {
        List<ICaseReportDataQueryJoin> Joins { get; set; } 
        string Category { get; set; }
        string Instance { get; set; }
        List<ICaseReportAttribute> AttributeNames { get; set; }
        /// <summary>
        /// Parameter to be used in a query. This column will be added to the select
        /// </summary>
        ICaseReportQueryParameter Param { get; set; }
        /// <summary>
        /// Output format for the report
        /// </summary>
        CaseReportFormat Format { get; set; }
        /// <summary>
        /// Additional WHERE raw query clauses
        /// </summary>
        List<string> AdditionalWhereClauses { get; set; }
        /// <summary>
        /// Order by clause 
        /// </summary>
        string OrderByClause { get; set; }
    }
}
