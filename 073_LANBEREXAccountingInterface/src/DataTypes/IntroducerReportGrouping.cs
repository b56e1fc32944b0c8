using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{

    /// <summary>
    /// Determines the grouping of the report in the Introducer Report.
    /// </summary>
    public enum IntroducerReportGrouping
    {

        /// <summary>
        /// Grouped by introducer.
        /// </summary>
        [EnumInfo("Introducer")]
        Introducer,

        /// <summary>
        /// Grouped by introducer then matter.
        /// </summary>
        [EnumInfo("Introducer, then by Matter")]
        IntroducerThenByMatter,

        /// <summary>
        /// Grouped by introducer, client then matter.
        /// </summary>
        [EnumInfo("Introducer, Client, then by Matter")]
        IntroducerClientThenByMatter,

        /// <summary>
        /// Grouped as specified by template.
        /// </summary>
        [EnumInfo("Specified by template")]
        SpecifiedByTemplate,

    }
}
