using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// The type of cheque (standard, company or bank).
    /// </summary>
    public enum ChequeType
    {
        /// <summary>
        /// Standard cheque.
        /// </summary>
        [EnumInfo("Standard Cheque")]
        StandardCheque = 1,

        /// <summary>
        /// Company Cheque.
        /// </summary>
        [EnumInfo("Company Cheque")]
        CompanyCheque = 2,

        /// <summary>
        /// Bank Cheque.
        /// </summary>
        [EnumInfo("Bank Cheque")]
        BankCheque = 3
    }
}
