using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    // ReSharper disable once RedundantNameQualifier
    /// <summary>
    /// Represents the different types of payment status in the system.
    /// </summary>
    public enum PaymentStatusType
    {
        /// <summary>
        /// Not payable
        /// </summary>
        [EnumInfo("Not payable")]
        NotPayable = 0,

        /// <summary>
        /// Unpaid
        /// </summary>
        [EnumInfo("Unpaid")]
        Unpaid = 1,

        /// <summary>
        /// Paid
        /// </summary>
        [EnumInfo("Paid")]
        Paid = 3,

        /// <summary>
        /// Displays as "Cancelled" though named Irrelevant. Value 2 is unused between Unpaid and
        /// Paid.
        /// </summary>
        [EnumInfo("Cancelled")]
        Irrelevant = 4,
        All = 5,
        ApprovedForPayment = 6,
        // another version's names that the accounting reports (029) use, with no counterpart here
        PartiallyPaid = 7,
        // the Irish supplier creditors reports' purchases view (104) lists it with the paid and approved ones
        [EnumInfo("Billed")]
        Billed = 8,
        // 107's purchase list opens an anticipated purchase for editing whatever its items' billing
        [EnumInfo("Anticipated")]
        Anticipated = 9,
        // the payment status of the discount lines the invoice adjustment adds (AdjustInvoiceViewPresenter), no counterpart here
        [EnumInfo("Visible")]
        Visible = 10,
    }
}
