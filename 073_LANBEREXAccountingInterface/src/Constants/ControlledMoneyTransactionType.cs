using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Represent the types of  transactions you can have in a Controlled Money transaction.
    /// </summary>
    public enum ControlledMoneyTransactionType
    {
        /// <summary>
        /// Deposit (Credit).
        /// </summary>
        [EnumInfo("Deposit (Credit)")]
        Deposit,

        /// <summary>
        /// Withdrawal (Debit).
        /// </summary>
        [EnumInfo("Withdrawal (Debit)")]
        Withdrawal,

        /// <summary>
        /// Deposit from General Trust (Credit).
        /// </summary>
        [EnumInfo("Deposit from General Trust (Credit)", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.DepositFromTrust")]
        DepositFromTrust,

        /// <summary>
        /// Withdrawal to General Trust (Debit).
        /// </summary>
        [EnumInfo("Withdrawal to General Trust (Debit)", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.WithdrawalToTrust")]
        WithdrawalToTrust
    }
}
