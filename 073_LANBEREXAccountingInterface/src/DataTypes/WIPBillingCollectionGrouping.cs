using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{

    /// <summary>
    /// Specify the type of grouping to return in the payload.
    /// </summary>
    public enum WIPBillingCollectionGrouping
    {

        /// <summary>
        /// Grouping by fee earner.
        /// </summary>
        [EnumInfo("Fee Earner")]
        FeeEarner,

        /// <summary>
        /// Grouping by responsible person.
        /// </summary>
        [EnumInfo("Responsible Person")]
        ResponsiblePerson,

        /// <summary>
        /// Grouping by acting person.
        /// </summary>
        [EnumInfo("Acting Person")]
        ActingPerson,

        /// <summary>
        /// Grouping by division.
        /// </summary>
        [EnumInfo("Division")]
        Division,

        /// <summary>
        /// Grouping by department.
        /// </summary>
        [EnumInfo("Department")]
        Department,

        /// <summary>
        /// Grouping by client.
        /// </summary>
        [EnumInfo("Client")]
        CLient,

        /// <summary>
        /// Grouping by matter.
        /// </summary>
        [EnumInfo("Matter")]
        Matter,
        // another version's names that the accounting reports (029) use, with no counterpart here
        None,
    }
}
