using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{

    /// <summary>
    /// The grouping of the debtor notice.
    /// </summary>
    public enum DebtorNoticeGrouping
    {

        /// <summary>
        /// Grouped by invoice.
        /// </summary>
        [EnumInfo("Invoice")]
        Invoice,

        /// <summary>
        /// Grouped by client.
        /// </summary>
        [EnumInfo("Client")]
        Client,

        /// <summary>
        /// Grouped by billing contact.
        /// </summary>
        [EnumInfo("Billing Contact")]
        BillingContact,

        /// <summary>
        /// Grouped by matter.
        /// </summary>
        [EnumInfo("Matter")]
        Matter,

        /// <summary>
        /// Grouped by acting person.
        /// </summary>
        [EnumInfo("Acting Person")]
        ActingPerson,

        /// <summary>
        /// Grouped by responsible person.
        /// </summary>
        [EnumInfo("Responsible Person")]
        ResponsiblePerson,
        Plan
    }
}
