using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain.Constants.Accounting
{
    /// <summary>
    /// Represents the different types of approval instances in the system.
    /// </summary>
    public class ApprovalSubjectType
    {
        /// <summary>
        /// Represents the invoice finalise approval instance.
        /// </summary>
        [EnumInfo("Invoices")]
        public const string InvoiceFinalise = "InvoiceFinalise";
    }
}
