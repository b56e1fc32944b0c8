using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    // ReSharper disable once RedundantNameQualifier
    /// <summary>
    /// Represents the different types of general ledger transactions in the system.
    /// </summary>
    public enum TransactionType
    {
        /// <summary>
        /// Numbers are sequential from 0 to 14 and likely stored, so members must only be appended.
        /// </summary>
        [EnumInfo("General")]
        General = 0,

        [EnumInfo("Receipt")]
        Receipt = 1,

        [EnumInfo("Payment")]
        Payment = 2,

        [EnumInfo("Adjustment")]
        Adjustment = 3,

        [EnumInfo("Banking")]
        Banking = 4,

        [EnumInfo("Sale")]
        Sale = 5,

        [EnumInfo("Purchase")]
        Purchase = 6,

        [EnumInfo("Ledger Transfer")]
        LedgerTransfer = 7,

        [EnumInfo("Credit Note")]
        CreditNote = 8,

        [EnumInfo("Applying Funds")]
        ApplyFunds = 9,

        [EnumInfo("Applying Debit")]
        ApplyDebit = 10,

        /// <summary>
        /// Distinct from the obsolete AccountType.WriteOff; this is a transaction kind, not an
        /// account.
        /// </summary>
        [EnumInfo("Write Off")]
        WriteOff = 11,

        [EnumInfo("Debit Note")]
        DebitNote = 12,

        [EnumInfo("Closing Entry")]
        ClosingEntry = 13,

        /// <summary>
        /// ApplyCredit was appended last at 14 rather than grouped with ApplyFunds and ApplyDebit,
        /// to keep the earlier values unchanged.
        /// </summary>
        [EnumInfo("Applying Credit")]
        ApplyCredit = 14,

        // 107's statutory transfer: a deposit into the statutory deposit account (a withdrawal is a Payment)
        [EnumInfo("Deposit")]
        Deposit = 15,

        // 107's trust payment of a bill of costs, from the back office's event
        [EnumInfo("Bill of Costs Payment")]
        BillOfCostsPayment = 16,
        // 107's module actions print an opening balance through its cross-journal counterpart
        [EnumInfo("Opening Balance")]
        OpeningBalance = 17,
        // 107's journal configuration records its closing entry as a client charge
        [EnumInfo("Client Charge")]
        ClientCharge = 18
    }
}
