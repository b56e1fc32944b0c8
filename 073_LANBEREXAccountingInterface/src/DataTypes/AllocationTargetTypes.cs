using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// Represent the different targets for allocations in the office and trust ledgers.
    /// </summary>
    public enum AllocationTargetTypes
    {

        /// <summary>
        /// Allocation target type is an invoice in the office ledger.
        /// </summary>
        [EnumInfo("Invoice")]
        Invoice,

        /// <summary>
        /// Allocation target type is an anticipated disbursement.
        /// </summary>
        [EnumInfo("Anticipated Disbursement")]
        AnticipatedDisbursement,

        /// <summary>
        /// Allocation target type is the disbursement ledger in the office ledger.
        /// </summary>
        [EnumInfo("Disbursement")]
        MatterDisbursement,

        /// <summary>
        /// Describes that the allocation has been picked from an existing disbursement.
        /// </summary>
        [EnumInfo("Existing Disbursement")]
        ExistingDisbursement,

        /// <summary>
        /// Allocation target type is the credit ledger in the office ledger.
        /// </summary>
        [EnumInfo("Matter Credit Funds")]
        MatterCredits,

        /// <summary>
        /// Allocation target type is a purchase.
        /// </summary>
        [EnumInfo("Purchase")]
        Purchase,

        /// <summary>
        /// Allocation target type is the corresponding ledger.
        /// </summary>
        [EnumInfo("Account")]
        Account,

        /// <summary>
        /// Allocation to finance charges, with the label "Finance Charges" shown from the
        /// attribute.
        /// </summary>
        [EnumInfo("Finance Charges")]
        FinanceCharges,

        /// <summary>
        /// Allocation to a discount. Members here carry implicit values from zero in declaration
        /// order, so inserting a member above shifts every later stored value, including Supplier.
        /// </summary>
        [EnumInfo("Discount")]
        Discount,

        /// <summary>
        /// This InvoiceItem is an adjustment to an invoice.
        /// </summary>
        [EnumInfo("Invoice Item")]
        InvoiceItemType,

        /// <summary>
        /// To be used when allocating from assets to Liabilities for Supplier.
        /// </summary>
        [EnumInfo("Supplier Credit")]
        Supplier,

        /// <summary>
        /// The targets of the accounting screens' allocations (matter trust side, disbursements
        /// by billing state, unbilled work, miscellaneous items, disbursement sets), numbered
        /// after the ones above.
        /// </summary>
        [EnumInfo("Matter Trust")]
        MatterTrust = 100,
        [EnumInfo("Matter Invoiced Disbursement")]
        MatterInvoiced,
        [EnumInfo("Office Disbursement")]
        OfficeDisbursement,
        [EnumInfo("Work In Progress")]
        WorkInProgress,
        [EnumInfo("Matter Job")]
        MatterJob,
        [EnumInfo("Unbilled Fees")]
        UnbilledFees,
        [EnumInfo("Miscellaneous")]
        Miscellaneous,
        [EnumInfo("Disbursement Set")]
        DisbursementSet,
        [EnumInfo("Unbilled Disbursement")]
        UnbilledDisbursement,
        [EnumInfo("Unbilled Disbursement Set")]
        UnbilledDisbursementSet,

        // the Irish interest-to-trust view (104) offers it as the no-target choice
        [EnumInfo("Undefined")]
        Undefined = 110,

        // 107's office payment offers it (a refund of the client's money); the office receipt leaves it out
        [EnumInfo("Refund")]
        Refund = 111,
        // 107's purchase screen (RecordPurchaseView) gives a prepayment line the matter picker
        [EnumInfo("Prepayment")]
        Prepayment = 112,
        // 107's purchase screen passes a line's billing stage on for these, with matter lines
        [EnumInfo("Matter Billing Stage")]
        MatterBillingStage = 113,
        [EnumInfo("Disbursement Narrative Only")]
        DisbursementNarrativeOnly = 114,
        // the opening balances' entries (107's UITransactionEntry): an invoice's lines, else a credit note's
        [EnumInfo("Invoice Journal")]
        InvoiceJournal = 115,
        [EnumInfo("Credit Note")]
        CreditNote = 116,
        // 107's module actions allocate a paid requisition so: a debtor cheque or a matter
        // disbursement purchase to the client's debt, a refund or an office expense purchase to the receipt
        [EnumInfo("Client Debt")]
        ClientDebt = 117,
        [EnumInfo("Receipt")]
        Receipt = 118,
        // 107's office payment: a line linked to another transaction, a matter's associate, the
        // billing matter, and the matter billing stages it offers with MatterJob
        [EnumInfo("Link")]
        Link = 119,
        [EnumInfo("Associate")]
        Associate = 120,
        [EnumInfo("Billing Matter")]
        BillingMatter = 121,
        [EnumInfo("Matter Client")]
        MatterClient = 122,
        [EnumInfo("Matter Litigation")]
        MatterLitigation = 123,
        // 104's barrister office receipt: the professional services withholding tax withheld from the receipt, on the PSWT account
        [EnumInfo("PSWT")]
        PSWT = 124,
        // 107's trust receipt gives a replayed line of this kind its matter, as an unapplied receipt's
        [EnumInfo("Unapplied Unpaid")]
        UnappliedUnpaid = 125,
        // 107's bank transaction import leaves it out of an office posting's targets
        [EnumInfo("Controlled Money")]
        ControlledMoney = 126,
        // 107's matter opening balances post each unbilled disbursement as an office receipt allocation to its matter
        [EnumInfo("Office Receipt")]
        OfficeReceipt = 127

    }
}
