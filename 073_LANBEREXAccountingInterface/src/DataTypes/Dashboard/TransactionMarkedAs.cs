using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
    /// <summary>
    /// Represents the state to which transactions are marked as.
    /// </summary>
    public enum TransactionMarkedAs
    {
        /// <summary>
        /// When the transaction is outstanding (unconfirmed).
        /// </summary>
        [EnumInfo("Outstanding")]
        Outstanding = 0,

        /// <summary>
        /// When the transaction is marked as suspicious.
        /// </summary>
        [EnumInfo("Suspicious")]
        Suspicious = 1,

        /// <summary>
        /// When the transaction is not suspicious.
        /// </summary>
        [EnumInfo("Not Suspicious")]
        NotSuspicious = 2
    }
}
