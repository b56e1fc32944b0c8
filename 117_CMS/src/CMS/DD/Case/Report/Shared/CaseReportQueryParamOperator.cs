/*
 * Comparison operators for a report query parameter. Each one carries its query text in a
 * DescriptionAttribute, where it can be read back.
 */
using System.ComponentModel;
namespace CMS.DD.Case.Report.Shared
{
    /// <summary>
    /// EQUALS has value 0, so an operator field that is never set reads as EQUALS.
    /// </summary>
    public enum CaseReportQueryParamOperator
    {
        /// <summary>
        /// Equal param Operator for a query
        /// </summary>
        [Description("=")]
        EQUALS,
        [Description(">")]
        GREATER_THAN,
        [Description(">=")]
        GREATER_THAN_EQ_TO,
        [Description("<")]
        LESS_THAN,
        [Description("BETWEEN")]
        BETWEEN
    }
}
