using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{

    /// <summary>
    /// Type of grouping to be used when showing transactions in reports.
    /// </summary>
    public enum TransactionGroupings
    {

        /// <summary>
        /// No grouping will be used.
        /// </summary>
        [EnumInfo("None")]
        None,

        /// <summary>
        /// Transactions will be grouped by the type.
        /// </summary>
        [EnumInfo("Group by Type")]
        TransactionType
    }
}
