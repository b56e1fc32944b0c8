/*
 * Lists the two groupings for the PI fees analysis report, each with readable Description text.
 */
using System;
using System.ComponentModel;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    public enum PIFeesAnalysisReportGroupByType
    {
        [Description("Matter Category")]
        MatterCategory,
        [Description("Work Type")]
        WorkType
    }
}
