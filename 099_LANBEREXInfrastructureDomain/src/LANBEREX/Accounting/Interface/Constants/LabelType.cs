using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Represents the different types of labels in the system.
    /// </summary>
    public enum LabelType
    {
        /// <summary>
        /// Client labels
        /// </summary>
        [EnumInfo("Client")]
        Client = 0,

        /// <summary>
        /// Matter labels
        /// </summary>
        [EnumInfo("Matter")]
        Matter = 1,

        /// <summary>
        /// Transaction labels
        /// </summary>
        [EnumInfo("Transaction")]
        Transaction = 2,

        /// <summary>
        /// Invoice labels
        /// </summary>
        [EnumInfo("Invoice")]
        Invoice = 3
    }
}
