/*
 * One filter on an attribute: an operator plus a list of string values, so a BETWEEN filter can
 * carry two values.
 */
using System.Collections.Generic;

namespace CMS.DD.Case.Report.Shared
{
    public interface ICaseReportQueryParameter
    {
        string AttributeName { get; set; }
        CaseReportQueryParamOperator Operator { get; set; }
        List<string> Values { get; set; }
    }
}
