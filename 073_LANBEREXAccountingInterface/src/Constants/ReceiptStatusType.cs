using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Represents the status of a receipt.
    /// </summary>
    public enum ReceiptStatusType
    {
        /// <summary>
        /// Not yet processed.
        /// </summary>
        [EnumInfo("Unprocessed")]
        Unprocessed = 0,

        /// <summary>
        /// Deposited.
        /// </summary>
        [EnumInfo("Deposited")]
        Deposited = 1,

        /// <summary>
        /// Irrelevant.
        /// </summary>
        [EnumInfo("Irrelevant")]
        Irrelevant = 3
    }
}
