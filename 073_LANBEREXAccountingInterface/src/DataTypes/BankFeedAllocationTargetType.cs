using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// The target document/entity type that a particular transaction should be allocated to.
    /// This is a per lines for bank feed transactions.
    /// </summary>
    /// <remarks>
    /// Some of these values are similar to those from <see cref="AllocationTargetTypes"/>.
    /// </remarks>
    public enum BankFeedAllocationTargetType
    {
        /// <summary>
        /// A general type where the allocation type be determined by coding the appropriate ledger entry value.
        /// </summary>
        [EnumInfo("General")]
        General = 0,
        /// <summary>
        /// An account general ledger account.
        /// </summary>
        [EnumInfo("Account")]
        Account = 1,
        /// <summary>
        /// Office/Credit Funds.
        /// </summary>
        [EnumInfo("Invoice Receipt")]
        InvoiceReceipt = 2,
        /// <summary>
        /// TrustTransaction.
        /// </summary>
        [EnumInfo("Trust Transaction")]
        TrustTransaction = 3,
        /// <summary>
        /// Represents the transactions that can be receipted in Controlled Money account.
        /// </summary>
        [EnumInfo("Investment/Controlled Money")]
        ControlledMoney = 4
    }
}
