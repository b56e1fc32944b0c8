using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    // ReSharper disable once RedundantNameQualifier
    /// <summary>
    /// Represents the different types of invoice transactions in the system.
    /// </summary>
    public enum InvoiceItemType
    {
        /// <summary>
        /// Values 0 to 5 are likely stored, so order and numbers must stay fixed when adding types.
        /// </summary>
        [EnumInfo("Professional Fees")]
        Fee = 0,

        [EnumInfo("Disbursements")]
        Disbursement = 1,

        [EnumInfo("Cost Recovery")]
        CostRecovery = 2,

        [EnumInfo("Discounts")]
        Discount = 3,

        [EnumInfo("Other")]
        Other = 4,

        /// <summary>
        /// Added after Other, so it takes 5 rather than sitting next to Disbursement.
        /// </summary>
        [EnumInfo("Anticipated Disbursements")]
        AnticipatedDisbursement = 5,
        [EnumInfo("Additional Adjusted Credit Note")]
        AdditionalAdjustedCreditNote = 6,
        [EnumInfo("Fixed")]
        Fixed = 7,
        CapHourlyFeeItem = 8,
        ServiceProviderItem = 9,
        // another version's names that the accounting reports (029) use, with no counterpart here
        Refund = 10,
        SupplierChargeDisbursement = 11,
        // an outsourced invoice passed on to the client; 104's outsource invoice issued report lists it with the disbursements
        OutsourceInvoice = 12,
    }
}
