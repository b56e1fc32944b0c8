using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// Represents the aged billing report grouping.
    /// </summary>
    public enum AgedBillingReportGrouping
    {
        /// <summary>
        /// The report is grouped by acting person, then by client.
        /// </summary>
        [EnumInfo("Acting Person, then by Client")]
        ActingPersonThenByClient,

        /// <summary>
        /// The report is grouped by acting person, then by matter.
        /// </summary>
        [EnumInfo("Acting Person, then by Matter")]
        ActingPersonThenByMatter,

        /// <summary>
        /// The report is grouped by client.
        /// </summary>
        [EnumInfo("Client")]
        Client,

        /// <summary>
        /// The report is grouped by Matter.
        /// </summary>
        [EnumInfo("Matter")]
        Matter,

        /// <summary>
        /// The report is grouped by responsible person, then by client.
        /// </summary>
        [EnumInfo("Responsible Person, then by Client")]
        ResponsiblePersonThenByClient,

        /// <summary>
        /// The report is grouped by responsible person, then by matter.
        /// </summary>
        [EnumInfo("Responsible Person, then by Matter")]
        ResponsiblePersonThenByMatter,
        // another version's names that the accounting reports (029) use, with no counterpart here
        FeeEarner,
    }
}
