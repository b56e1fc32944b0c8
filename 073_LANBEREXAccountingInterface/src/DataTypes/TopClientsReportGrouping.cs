using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{

    /// <summary>
    /// The grouping of the report.
    /// </summary>
    public enum TopClientsReportGrouping
    {

        /// <summary>
		/// Grouped by acting person.
		/// </summary>
        [EnumInfo("Acting Person, then by Client")]
        ActingPersonThenByClient,

        /// <summary>
        /// Grouped by client and matter.
        /// </summary>
        [EnumInfo("Client, then by Matter")]
        ClientThenByMatter,

        /// <summary>
		/// Grouped by the responsible person.
		/// </summary>
        [EnumInfo("Responsible Person, then by Client")]
        ResponsiblePersonThenByClient,
        // another version's names that the accounting reports (029) use, with no counterpart here
        BillingClient,
    }
}
