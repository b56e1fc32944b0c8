using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{

    /// <summary>
    /// The grouping of the matter.
    /// </summary>
    public enum MatterLevelReportGrouping
    {

        /// <summary>
        /// Grouped as specified by template.
        /// </summary>
        [EnumInfo("Specified by Template")]
        SpecifiedByTemplate,

        /// <summary>
        /// Grouped by acting person, then client.
        /// </summary>
        [EnumInfo("Acting Person, then by Client")]
        ActingPersonThenByClient,


        /// <summary>
        /// Grouped by acting person, then matter.
        /// </summary>
        [EnumInfo("Acting Person, then by Matter")]
        ActingPersonThenByMatter,


        /// <summary>
        /// Grouped by billing contact, then matter.
        /// </summary>
        [EnumInfo("Billing Contact, then by Matter")]
        BillingContactThenByMatter,


        /// <summary>
        /// Grouped by responsible person, then client.
        /// </summary>
        [EnumInfo("Responsible Person, then by Client")]
        ResponsiblePersonThenByClient,


        /// <summary>
        /// Grouped by responsible person, then matter.
        /// </summary>
        [EnumInfo("Responsible Person, then by Matter")]
        ResponsiblePersonThenByMatter,


        /// <summary>
        /// Grouped by client, then by matter.
        /// </summary>
        [EnumInfo("Client, then by Matter")]
        ClientThenByMatter
    }
}
