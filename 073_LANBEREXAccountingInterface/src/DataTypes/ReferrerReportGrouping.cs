using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{

    /// <summary>
    /// Determines the grouping of the report in the Referrer Report.
    /// </summary>
    public enum ReferrerReportGrouping
    {

        /// <summary>
        /// Grouped by marketing source, then by client, then by matter.
        /// </summary>
        [EnumInfo("Marketing Source > Client > Matter")]
        MarketingSourceClientMatter,

        /// <summary>
        /// Grouped by client then by matter.
        /// </summary>
        [EnumInfo("Client > Matter")]
        ClientMatter
    }
}
