/*
 * Defines the numeric codes for accounting failures, and gives every member except None an
 * EnumInfo with a short title and a message text. Many messages hold composite-format placeholders
 * such as {0}, {1:d} or {0:c2}. Under String.Format these take positional arguments and print a
 * short date or a two-decimal currency amount, so callers must pass arguments in the order the
 * placeholders number them. Values are grouped by area, mostly in blocks of a hundred, with
 * related codes stepping by one or ten, and #region blocks label most areas.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Exceptions
{
    /// <summary>
    /// Every member has an explicit value, so inserting or reordering members leaves existing
    /// numbers unchanged. A new member needs an unused value unless it is meant to alias an
    /// existing one. The underlying type is the default int.
    /// </summary>
    public enum AccountingErrorCode
    {
        /// <summary>
        /// No error code (what AccountingFault.ErrorCode gives for a code it cannot read).
        /// </summary>
        None                                    = 0,

        /// <summary>
        /// The single {0} slot carries the description of the inconsistency, and the value 10 sits
        /// apart from the hundred-based groups that follow.
        /// </summary>
        [EnumInfo("ObjectStateInconsistent", "This operation is not valid as it will cause data inconsistencies: {0}")]
        ObjectStateInconsistent                 = 10,

        #region invoice errors
        /// <summary>
        /// The single {0} slot receives the accepted statuses as one argument, so several statuses
        /// must already be combined into that one value.
        /// </summary>
        [EnumInfo("Invalid Billing Status", "The billing status applied is inappropriate. Accepted statuses are {0}.")]
        InvalidBillingStatus                    = 100,
        #endregion

        #region reconciliation errors
        [EnumInfo("Reconciled Balance Mismatch", "The expected account balance does not match the calculated account balance during reconciliation (x).")]
        ReconciledBalanceMismatch               = 200,

        [EnumInfo("TrustOfficeAmountMismatch", "The expected amount to be transferred")]
        TrustOfficeAmountMismatch               = 300,
        #endregion

        #region Based on issue in relpay implementation
        /// <summary>
        /// The placeholders are numbered out of print order: {0} is the invoice, {1} the amount
        /// allocated, {2} the balance and {3} an ID. Arguments (17, 500, 300, 42) would therefore
        /// read 'Cannot allocate 500 to invoice 17, because it is more than the balance of 300. (ID
        /// 42).'
        /// </summary>
        [EnumInfo("Overpaying Invoice", "Cannot allocate {1} to invoice {0}, because it is more than the balance of {2}. (ID {3}).")]
        OverpayingInvoice                       = 400,
        #endregion

        #region disbursements
        /// <summary>
        /// {0:c2} is the amount being allocated and {1:c2} the disbursement balance, both in
        /// currency format with two decimals. Under an en-US culture, arguments 150 and 100 print
        /// as $150.00 and $100.00; the symbol follows the formatting culture.
        /// </summary>
        [EnumInfo("Overpaying Disbursement", "Cannot allocate {0:c2}, which is more than the balance of the disbursement {1:c2}.")]
        OverpayingDisbursement                  = 401,
        /// <summary>
        /// {0:c2} prints the mismatch as currency with two decimals, for example 10 as $10.00 under
        /// en-US, while {1} takes the disbursement with no format specifier.
        /// </summary>
        [EnumInfo("SplitDisbursementAmountMismatch", "Amount mismatch of {0:c2}. Cannot split disbursement {1} to a different amount than the original total.")]
        SplitDisbursementAmountMismatch         = 402,
        #endregion

        #region Based on issue in spends and recieves
        /// <summary>
        /// Neither string has a placeholder, so this code reports the shortfall without naming the
        /// matter or the amount.
        /// </summary>
        [EnumInfo("Insufficient funds on the matter ledger.", "Trying to take too much out of a matter's available funds")]
        InsufficientMatterFunds                 = 500,
        #endregion

        #region General
        /// <summary>
        /// Neither string takes arguments; AccountNotFound at 2700 is the code whose message names
        /// the account through {0}.
        /// </summary>
        [EnumInfo("Cannot find an account that is expected to exist.", "Cannot find an account that is expected to exist")]
        NoValidAccount                          = 600,
        #endregion

        #region Transaction structure errors
        /// <summary>
        /// The 700 block covers a required part missing from a transaction; 700 and 701 differ only
        /// in which party is absent, and neither message takes arguments.
        /// </summary>
        [EnumInfo("OtherPartyNameRequired", "Other party name required")]
        OtherPartyNameRequired                  = 700,
        [EnumInfo("SupplierRequired", "Supplier required")]
        SupplierRequired                        = 701,
        #endregion

        #region Banking
        /// <summary>
        /// This banking block steps by ten, 800 and 810; BankingFutureCheque at 6100 sits in a
        /// separate Banking region far from these values.
        /// </summary>
        [EnumInfo("BankingWrongCheque", "Trying to bank undeposited cheques")]
        BankingWrongCheque                      = 800,
        [EnumInfo("BankingReversedCheque", "Trying to bank reversed cheques")]
        BankingReversedCheque                   = 810,
        #endregion

        #region Allocation errors
        [EnumInfo("UnassociatedInvoiceItem", "Invoice item is unassociated")]
        UnassociatedInvoiceItem                 = 900,
        /// <summary>
        /// This code and the next share the title text InvalidAllocationTarget, so only the value
        /// or the second string tells them apart.
        /// </summary>
        [EnumInfo("InvalidAllocationTarget", "Invalid allocation target. For example, trying to record a payment, but associating it with an invoice issued to clients.")]
        InvalidAllocationTarget                 = 1000,
        /// <summary>
        /// 1010 narrows 1000 to the case where the transaction would be allocated to the same GL
        /// account; neither message takes placeholders.
        /// </summary>
        [EnumInfo("InvalidAllocationTarget", "Invalid Allocation - Cannot allocate the transaction to the same GL account")]
        InvalidAllocationTargetSameGL           = 1010,
        #endregion

        #region Reconciliation errors
        /// <summary>
        /// This reconciliation region starts at 1100 and holds a single code, apart from the
        /// earlier reconciliation region at 200 and 300.
        /// </summary>
        [EnumInfo("CannotReconcileNonCashAccount", "Only Cash accounts can be reconciled")]
        CannotReconcileNonCashAccount           = 1100,
        #endregion

        #region GL Account imbalance.
        /// <summary>
        /// 1119 is the only value in the enum that is not a multiple of ten. It compares a journal
        /// entry with its ledger entries, while DebitCreditAmountMismatch at 1300 compares debit
        /// totals with credit totals across a transaction.
        /// </summary>
        [EnumInfo("JournalLedgerAmountMismatch", "The journal entry amount doesn't match the sum of the ledger entry amounts.")]
        JournalLedgerAmountMismatch             = 1119,
        #endregion

        #region operational state corruption errors
        /// <summary>
        /// {0} is the disbursement and {1} the invoice it is linked with, so arguments go in that
        /// order. Per the title, a link to a draft invoice also counts.
        /// </summary>
        [EnumInfo("Cannot change disbursements that have been billed or draft-billed", "Cannot change disbursement {0} because it is linked with invoice {1}.")]
        CannotChangeDisbursementAlreadyBilled   = 1200,
        /// <summary>
        /// 1200 to 1204 form one block of changes refused because of an earlier state; 1201, 1202
        /// and 1203 take no arguments.
        /// </summary>
        [EnumInfo("Disbursement already linked to a purchase or payment", "Cannot link the disbursement because it has been associated with a purchase or payment. Doing so will cause mismatch between the purchase order and posted journal entries.")]
        CannotChangeDisbursementAlreadyLinked   = 1201,
        [EnumInfo("CannotChangePurchaseAlreadyPaid", "Cannot change purchase because it has been paid out or cancelled.")]
        CannotChangePurchaseAlreadyPaid         = 1202,
        [EnumInfo("Cannot Change Written-Off Disbursements", "Cannot change disbursement because it has been written off.")]
        CannotChangeDisbursementAlreadyWrittenOff = 1203,
        /// <summary>
        /// There are three arguments: {0} fills the quoted part, {1} the bracketed part, and {2:d}
        /// prints the date of the last transaction in the culture's short-date pattern with no
        /// time.
        /// </summary>
        [EnumInfo("Cannot cancel purchase prior to its last transaction", "Cannot cancel purchase from '{0}' [{1}] prior to its last transaction on {2:d}.")]
        CannotCancelPurchasePriorToLastTransaction = 1204,
        #endregion

        #region unbalanced transactions
        /// <summary>
        /// The messages of 1300 and 1119 take no arguments, so the amounts that disagree are not
        /// shown.
        /// </summary>
        [EnumInfo("DebitCreditAmountMismatch", "Total of debit journal entries doesn't match total of credit journal entries in a transaction")]
        DebitCreditAmountMismatch               = 1300,
        #endregion

        #region Work item tasks
        /// <summary>
        /// One code covers a clash on either the name or the shortcut of a work item task type.
        /// </summary>
        [EnumInfo("DuplicateWorkItemTaskType", "Duplicate work item name or shortcut")]
        DuplicateWorkItemTaskType               = 1400,
        #endregion

        #region Zero value transactions
        /// <summary>
        /// Zero amounts (1500) and negative amounts (1510) have separate codes ten apart, so a
        /// caller can tell which bound was crossed.
        /// </summary>
        [EnumInfo("CannotRecordZeroValueTransaction", "Cannot record zero value transactions")]
        CannotRecordZeroValueTransaction        = 1500,
        #endregion
        #region Negative value transactions
        [EnumInfo("CannotRecordNegativeValueTransaction", "Cannot record negative value transactions")]
        CannotRecordNegativeValueTransaction    = 1510,
        #endregion

        #region Invoice states
        /// <summary>
        /// {0} carries the reason text. Codes 1600 to 1604 cover invoice state, and 1603 and 1604
        /// are permission refusals whose messages take no arguments.
        /// </summary>
        [EnumInfo("Invalid invoice operation", "This action cannot be done on this invoice: {0}")]
        InvalidOperationOnInvoice               = 1600,
        /// <summary>
        /// {0} is the invoice and {1:d} the date of its most recent transaction, printed as a short
        /// date. A modification or cancellation dated before that transaction is refused.
        /// </summary>
        [EnumInfo("Cannot modify an invoice prior to its last transaction.", "Invoice {0} cannot be modified or cancelled on a date earlier than its most recent transaction {1:d}")]
        CannotCancelInvoicePriorToLastTransaction = 1601,
        /// <summary>
        /// {0} receives the matter, not the invoice; the code applies when the invoice totals to
        /// nil.
        /// </summary>
        [EnumInfo("Cannot issue zero-value invoice.", "This invoice for matter {0} cannot be issued because it totals to nil amount.")]
        CannotIssueZeroValueInvoice             = 1602,
        [EnumInfo("CannotApproveInvoice", "You do not have sufficient permission to approve the selected invoice. Please contact your office admin")]
        CannotApproveInvoice                    = 1603,
        [EnumInfo("CannotViewInvoice", "You do not have sufficient permission to view the selected invoice. Please contact your office admin")]
        CannotViewInvoice                       = 1604,
        #endregion

        #region Invoice structure
        /// <summary>
        /// Invoice structure codes step by ten, 1610 to 1630; only 1610 takes an argument, the
        /// description of what is malformed.
        /// </summary>
        [EnumInfo("Invalid invoice", "The invoice is not constructed properly: {0}")]
        InvalidInvoice                          = 1610,
        [EnumInfo("Items already billed", "One or more items on the invoice have already been billed. Please exclude them from this invoice.")]
        CannotBillItemTwice                     = 1620,
        /// <summary>
        /// The member name CannotBillModifiedItem and the title ItemsModifiedOutsideOfInvoice
        /// differ, so searching for either text alone misses the other.
        /// </summary>
        [EnumInfo("ItemsModifiedOutsideOfInvoice", "One or more items on the invoice have been modified outside of the invoice. Please remove them from this invoice and try again.")]
        CannotBillModifiedItem                  = 1630,
        #endregion

        #region disbursement operational invariants
        /// <summary>
        /// {0} carries the whole explanation after the fixed prefix, so this one code covers many
        /// kinds of disbursement rule breach.
        /// </summary>
        [EnumInfo("Invalid operation on disbursement", "Invalid operation for disbursement: {0}")]
        InvalidOperationOnDisbursement          = 1700,
        #endregion

        #region transfering funds between matters
        /// <summary>
        /// The message takes no arguments; the code applies when the source matter and the
        /// destination matter are the same.
        /// </summary>
        [EnumInfo("CannotTransferToSameMatter", "Cannot transfer funds from a matter to itself.")]
        CannotTransferToSameMatter              = 1800,
        #endregion

        #region Transaction Reversal
        /// <summary>
        /// 1900 rejects any operation on a transaction that has taken part in a reversal; 1910 is
        /// the separate case of a reconciled transaction.
        /// </summary>
        [EnumInfo("TransactionAlreadyReversed", "Operation is invalid on a transaction that has participated in a reversal operation.")]
        TransactionAlreadyReversed              = 1900,
        #endregion

        #region Reconciled Cheques
        /// <summary>
        /// The message points the user to adjustment journal entries instead of a reversal; 1910
        /// lies within the 1900 numbers although it has its own region.
        /// </summary>
        [EnumInfo("TransactionReconciled", "Transaction is already reconciled, it cannot be reversed. Please make adjustment journal entries instead.")]
        TransactionAlreadyReconciled            = 1910,
        #endregion

        #region Receipt Operation Invariants
        /// <summary>
        /// {0} supplies the reason, and 1920 continues the 1900 numbers for receipts.
        /// </summary>
        [EnumInfo("InvalidOperationOnReceipt", "Invalid operation for Receipt : {0}")]
        InvalidOperationOnReceipt               = 1920,
        #endregion

        #region Modify recorded work item entry
        /// <summary>
        /// 2000 to 2002 cover edits to recorded work item entries: billed entries, the Write Off
        /// billing status, and the units-to-ticks rule.
        /// </summary>
        [EnumInfo("CannotChangeBilledWorkItemEntry", "Cannot change billed work item entry")]
        CannotChangeBilledWorkItemEntry         = 2000,
        /// <summary>
        /// The refusal applies in both directions, moving an entry to Write Off and moving it back
        /// out.
        /// </summary>
        [EnumInfo("NotAuthorisedToWriteOffWorkItemEntry", "Not authorised to mark a work item entry to or from Write Off billing status")]
        NotAuthorisedToWriteOffWorkItemEntry    = 2001,
        /// <summary>
        /// Ticks here follow the message's scale of 10,000,000 per second, so one 6-minute unit is
        /// 3,600,000,000 ticks. A 7-minute entry is 420 × 10,000,000 = 4,200,000,000 ticks, which
        /// lies above 3,600,000,000 and at or below 7,200,000,000, so it must carry 2 units.
        /// </summary>
        [EnumInfo("DurationTicksAndUnitsMismatch", "Values of units and duration ticks do not match. 1 second = 10,000,000 duration ticks. ex) 3,600,000,000 < (2 units : 6min for 1 unit) <= 7,200,000,000")]
        DurationTicksAndUnitsMismatch           = 2002,
        #endregion

        #region Errors related to work item entries
        /// <summary>
        /// {0} receives the reason the work item entry could not be saved.
        /// </summary>
        [EnumInfo("CommitWorkItemEntryFailed", "Cannot save work item entry: {0}")]
        CommitWorkItemEntryFailed               = 2100,
        /// <summary>
        /// {0} may name more than one matter, since the message speaks of matter(s). 2101 covers
        /// adding items, while 2102 covers posting transactions.
        /// </summary>
        [EnumInfo("CannotAddNewItemsToClosedMatter", "Cannot add new items to closed matters {0}. You must activate the matter(s) first.")]
        CannotAddItemsToClosedMatter            = 2101,
        [EnumInfo("CannotPostToClosedMatter", "Cannot post transactions to closed matter {0}. You must activate the matter first.")]
        CannotPostToClosedMatter                = 2102,
        /// <summary>
        /// This member and the next share 2103, so their values are equal. A comparison or cast
        /// cannot tell adding from modifying, a switch cannot list both as separate cases, and
        /// converting 2103 back to text yields only one name.
        /// </summary>
        [EnumInfo("Cannot record items to a closed period of a division", "Cannot record items to a closed period of the division {0}")]
        CannotAddNewItemsToLockdownPeriod       = 2103,
        [EnumInfo("Cannot modify items in a closed period of a division", "Cannot modify items in a closed period of the division {0}")]
        CannotModifyItemsToLockdownPeriod       = 2103,
        /// <summary>
        /// Unlike its two neighbours, this message names no division and takes no argument.
        /// </summary>
        [EnumInfo("Cannot delete items in a closed period of a division", "Cannot delete items in a closed period")]
        CannotDeleteItemsInLockdownPeriod       = 2104,
        /// <summary>
        /// {0} names what the post targeted, which per the title is a matter with a posting
        /// restriction.
        /// </summary>
        [EnumInfo("Cannot post item against a matter with a posting restriction", "Cannot post against {0}. Restriction in place.")]
        CannotPostAgainstMatterWithActiveRestriction = 2105,
        #endregion

        #region Erros related to payment types
        [EnumInfo("InvalidPaymentType", "The payment type is invalid")]
        InvalidPaymentType                      = 2200,
        #endregion

        #region Errors related to matter posting
        /// <summary>
        /// 2300 covers a matter operated on in a journal it does not belong to; the message takes
        /// no arguments.
        /// </summary>
        [EnumInfo("MatterAccountingDivisionMismatch", "Trying to operate on a matter in the wrong journal")]
        MatterAccountingDivisionMismatch        = 2300,
        #endregion

        #region Errors related to Journal
        /// <summary>
        /// The journal block runs 2400, 2500, 2600 and 2700 in steps of a hundred; only
        /// AccountNotFound takes an argument, the account that was sought.
        /// </summary>
        [EnumInfo("InvalidJournalType", "Invalid journal type, the journal type is not supported for the operation")]
        InvalidJournalType                      = 2400,
        [EnumInfo("InvalidAccountType", "Invalid account type, the account type is not supported for this operation")]
        InvalidAccountType                      = 2500,
        [EnumInfo("JournalNotFound", "Journal not found")]
        JournalNotFound                         = 2600,
        [EnumInfo("AccountNotFound", "Account not found: {0}")]
        AccountNotFound                         = 2700,
        #endregion

        /// <summary>
        /// 2800 sits outside any region and refuses both modifying and deleting a recorded
        /// transaction.
        /// </summary>
        [EnumInfo("CannotChangeRecordedTransaction", "Transactions cannot be modified or deleted once recorded.")]
        CannotChangeRecordedTransaction         = 2800,

        #region Not supported
        [EnumInfo("UnsupportedOperation", "This accounting operation is not supported.")]
        UnsupportedOperation                    = 2900,
        #endregion

        #region Transaciton export errors
        [EnumInfo("TransactionExportError", "The transaction cannot be exported.")]
        TransactionExportError                  = 3000,
        #endregion

        #region Draft invoice errors
        /// <summary>
        /// {0} receives the matter; each matter may have at most one draft invoice.
        /// </summary>
        [EnumInfo("Multiple Draft Invoice Per Matter", "Cannot create multiple draft invoice for matter {0}")]
        MultipleDraftInvoicePerMatter           = 3100,
        #endregion

        #region Closed matter errors
        /// <summary>
        /// Each closing check has its own code, so a caller can report which of billable items,
        /// balances, outstanding invoices or unreconciled payments blocked the close.
        /// </summary>
        [EnumInfo("Cannot close matter with billable items.", "Cannot close matters with unbilled billable items. Either delete them or write them off.")]
        CannotCloseMatterWithBillableItems      = 3200,
        [EnumInfo("Cannot close matter with non-zero balances.", "Cannot close matters with non-zero balances. Ensure matter office, trust ledgers have zero balance.")]
        CannotCloseMatterWithNonZeroBalance     = 3201,
        [EnumInfo("Cannot close matter with outstanding invoices.", "Cannot close matters with outstanding invoices.")]
        CannotCloseMatterWithOutstandingInvoices = 3202,
        /// <summary>
        /// The value 3022 falls outside the 3200 series of this region, so sorting by value places
        /// it between 3000 and 3100. {0} receives the matter and {1} the unreconciled payments.
        /// </summary>
        [EnumInfo("Cannot close matter with unreconciled payment.", "Cannot close matter {0} with unreconciled payments: {1}")]
        CannotCloseMatterWithUnreconciledPayment = 3022,
        #endregion

        #region Matter posting permission errors
        /// <summary>
        /// These two permission codes are ten apart: one for changing a matter's division and one
        /// for creating a matter in a division. Neither message takes arguments.
        /// </summary>
        [EnumInfo("CannotChangeMatterDivision", "You do no have sufficient permission to change the division. Please contact your office admin")]
        CannotChangeMatterAccountingDivision    = 3300,
        [EnumInfo("CannotCreateMatterInDivision", "You do no have sufficient permission to create a matter in the selected division. Please contact your office admin")]
        CannotCreateMatterInDivision            = 3310,
        #endregion


        /// <summary>
        /// 3400 and 3410 stand outside any region and cover tax: a missing tax code, and a non-zero
        /// tax amount on the Not-Reportable code.
        /// </summary>
        [EnumInfo("TaxCodeNotSpecified", "Tax code must be specified for this transaction.")]
        TaxCodeNotSpecified                     = 3400,
        [EnumInfo("Tax must be zero for tax code N-T", "The Not-Reportable tax code must have zero tax amount.")]
        TaxMustBeZeroForNotReportable           = 3410,

        /// <summary>
        /// {0} is the event given and {1} the supported events, so the second argument must already
        /// hold all of them as one value.
        /// </summary>
        [EnumInfo("Invalid Accounting Event", "The accounting event {0} is not supported by this operation. The following are supported {1}.")]
        InvalidAccountingEvent                  = 3500,

        /// <summary>
        /// {0} is the invoice status and {1} the balance that contradicts it; 3601 narrows status
        /// checks to historical imports.
        /// </summary>
        [EnumInfo("Inconsistent Invoice Status", "The invoice status {0} is not supported by its balance of {1}.")]
        InconsistentInvoiceStatus               = 3600,
        [EnumInfo("InvalidInvoiceStatusHistoricalImport", "The invoice status {0} is not supported in a historical import.")]
        InvalidInvoiceStatusHistoricalImport    = 3601,

        /// <summary>
        /// {0} receives the account that the reconciled entry must belong to, and the message
        /// quotes it.
        /// </summary>
        [EnumInfo("Reconciling Entry Has Invalid Account", "The entry being reconciled must belong to account '{0}'")]
        ReconcilingEntryInvalidAccount          = 3700,

        /// <summary>
        /// The message is only {0}, so the caller's argument is the entire text;
        /// InvalidLodgementOperation at 7100 works the same way.
        /// </summary>
        [EnumInfo("Invalid Cheque Requisition Operation", "{0}")]
        InvalidChequeRequisitionOperation       = 3800,

        /// <summary>
        /// 3900 stops a cheque from being printed twice and 3910 stops a payment from being
        /// exported twice; each names the item through {0}.
        /// </summary>
        [EnumInfo("Cannot Print Printed Cheques", "Cheque {0} has been printed - cannot print again.")]
        CannotPrintPrintedCheques               = 3900,
        [EnumInfo("Payment already exported", "Payment {0} has already been exported - cannot export again.")]
        PaymentAlreadyExported                  = 3910,

        /// <summary>
        /// Neither string takes an argument, so the message does not give the issue date.
        /// CannotSetBalanceDateBeforeInvoiceDate at 4900 applies the same date rule to the balance
        /// date.
        /// </summary>
        [EnumInfo("Cannot pay an invoice before its date of issue", "Cannot pay an invoice before its date of issue.")]
        CannotPayInvoiceBeforeCreation          = 4000,

        [EnumInfo("Invalid Tax Code", "One or more entries in this transaction has an invalid tax code.")]
        InvalidTaxCode                          = 4100,

        [EnumInfo("Insufficient Supplier Funds", "Insufficient supplier funds")]
        InsufficientSupplierFunds               = 4200,

        #region Accounting Event queue
        /// <summary>
        /// This region opens the event-queue block and encloses the nested reversal region; both
        /// are closed by the two consecutive #endregion lines after 4600. {0} fills the quoted part
        /// and {1} the bracketed part.
        /// </summary>
        [EnumInfo("Cannot Process Non-Pending Event", "The accounting event '{0}[{1}]' has been processed already or is being processed. It cannot be processed again.")]
        CannotProcessNonPendingEvent            = 4300,

        /// <summary>
        /// 4400 concerns an event type in general, while 4401 concerns a type that the processor
        /// named by {1} does not support.
        /// </summary>
        [EnumInfo("Event Not Supported", "The accounting event type {0} is not supported by the system.")]
        EventNotSupported                       = 4400,
        [EnumInfo("Event Not Supported by the specified processor", "The accounting event type {0} is not supported by the specified processor {1}.")]
        EventNotSupportedByProcessor            = 4401,

        /// <summary>
        /// {0} receives the event that was looked up and not found.
        /// </summary>
        [EnumInfo("Event Not Found", "The accounting event {0} cannot be found.")]
        EventNotFound                           = 4410,

        #region Reversal of accounting events
        /// <summary>
        /// 4500 and 4600 enforce reversal order: an event must be processed before it can be
        /// reversed, and it can be reversed only once.
        /// </summary>
        [EnumInfo("Cannot Reverse Non-Processed Event", "The accounting event '{0}[{1}]' has not been processed yet. It cannot be reversed.")]
        CannotReverseNonProcessedEvent          = 4500,
        [EnumInfo("Cannot Reverse Cancelled Event", "The accounting event '{0}[{1}]' has already been reversed. It cannot be reversed.")]
        CannotReverseCancelledEvent             = 4600,
        #endregion
        #endregion

        /// <summary>
        /// The change is refused outright; the message tells the user to remove the disbursement
        /// and create a new one.
        /// </summary>
        [EnumInfo("Cannot Change Disbursement Matter", "Cannot change the matter of a disbursement. It must be removed and a new one created.")]
        CannotChangeDisbursementMatter          = 4650,

        /// <summary>
        /// A definition needs TaxCode, or else both Expression and Inverse Expression; one
        /// expression alone is incomplete.
        /// </summary>
        [EnumInfo("Incomplete Tax Code Definition", "Either TaxCode or both Expression and Inverse Expression must be specified.")]
        IncompleteTaxCodeDefinition             = 4700,

        /// <summary>
        /// 4800 to 4820 step by ten. 4810 concerns an account category that still has accounts, and
        /// 4820 a category that contains postings.
        /// </summary>
        [EnumInfo("Invalid Disbursement Type", "Invalid disbursement type")]
        InvalidDisbursementType                 = 4800,
        [EnumInfo("Cannot delete non-empty account category", "Cannot change non-empty account category. Remove all accounts for that category before deleting it.")]
        CannotDeleteNonEmptyAccountCategory     = 4810,
        [EnumInfo("Cannot delete non-empty category", "Cannot delete a category that contains postings.")]
        CannotDeleteNonEmptyPostingAccountCategory = 4820,

        /// <summary>
        /// A balance date equal to the invoice date passes, because only an earlier date is
        /// refused.
        /// </summary>
        [EnumInfo("CannotSetBalanceDateBeforeInvoiceDate", "The balance date cannot be earlier than the invoice date")]
        CannotSetBalanceDateBeforeInvoiceDate   = 4900,

        #region Cannot Write off invalid disbursements
        /// <summary>
        /// 5000 rejects writing off a disbursement that appears on an invoice, and 5010 rejects
        /// writing off one with a zero amount.
        /// </summary>
        [EnumInfo("Cannot write off billed disbursement.", "Cannot write-off disbursement which appears on an invoice. Credit or write-off the invoice instead.")]
        CannotWriteOffDisbursementAlreadyBilled = 5000,
        [EnumInfo("Cannot write off zero balance disbursement.", "Cannot write-off disbursement with a zero amount.")]
        CannotWriteOffZeroBalanceDisbursement   = 5010,
        #endregion

        /// <summary>
        /// The message names Invoicing, CreditNote, Disbursement and General as examples of a
        /// ledger entry type, not as the full set.
        /// </summary>
        [EnumInfo("Invalid ledger entry type, or it is not set.", "Ledger entry type must be set, to for example Invoicing, CreditNote, Disbursement or General")]
        InvalidLedgerEntryType                  = 5100,

        /// <summary>
        /// A direct third-party payment is allowed only on an unpaid disbursement or a billed
        /// anticipated one; any other case gets 5200.
        /// </summary>
        [EnumInfo("Cannot record third party payments against a disbursement already paid in full", "Third party direct payments of disbursements can only be applied to an unpaid disbursement, or a billed anticipated disbursement.")]
        CannotDirectlyPayPaidDisbursement       = 5200,

        #region Control account
        /// <summary>
        /// The title holds {0} and {1} while the message uses only {0}, so a caller that formats
        /// the title must pass two arguments.
        /// </summary>
        [EnumInfo("Cannot post to control account [{0}] {1}", "Cannot post transaction directly against control account ({0}). Please follow the relevant process to record this transaction.")]
        CannotPostToControlAccount              = 5300,
        #endregion

        #region The GL needs to be maintained properly
        /// <summary>
        /// 5400 and 5410 separate the two reasons an account cannot be deleted: a non-zero balance,
        /// or links to journal entries. Both titles take {0} and {1}, while the messages take none.
        /// </summary>
        [EnumInfo("Cannot delete account [{0}] {1}, it still has a non-zero balance", "Accounts with a non-zero balance cannot be deleted")]
        CannotDeleteNonZeroAccount              = 5400,
        [EnumInfo("Cannot delete account [{0}] {1}, it is linked to journal entries", "Accounts linked to a transaction cannot be deleted")]
        CannotDeleteUsedAccount                 = 5410,
        #endregion

        /// <summary>
        /// The title names the purchase through {0}, while the message takes none; the stated
        /// remedy is to reverse the purchase and record it again.
        /// </summary>
        [EnumInfo("Cannot change the supplier of purchase {0}", "Cannot change the supplier of recorded purchases. To change it, it must be reversed and re-recorded.")]
        CannotChangePurchaseSupplier            = 5500,
        /// <summary>
        /// The title of 5510 names the purchase through {0}, while its message has no argument.
        /// </summary>
        [EnumInfo("This disbursement is already on a purchase {0}", "This disbursement is already on a purchase")]
        CannotUseDisbursementSetId              = 5510,

        /// <summary>
        /// 5600, 5650 and 5700 refuse postings by state: to a reconciled period of an account, to a
        /// locked account, and to a closed period of a journal. The first two name the account
        /// through {0}, and the third names the journal.
        /// </summary>
        [EnumInfo("Cannot post transaction against an account to a period that has been reconciled", "Cannot post transaction against account ({0}) to a period that has been reconciled")]
        CannotPostToReconciledPeriod            = 5600,

        [EnumInfo("Cannot post transaction against an account which has been locked", "Cannot post transaction against account ({0}) which has been locked")]
        CannotPostToLockedAccount               = 5650,

        [EnumInfo("Cannot post transaction to a closed period of a journal", "Cannot post transaction to a closed period of the journal {0}")]
        CannotPostToClosedPeriod                = 5700,

        /// <summary>
        /// {0} receives the report specification that was rejected.
        /// </summary>
        [EnumInfo("The report specification is not supported", "The report specification is not supported: {0}")]
        ReportSpecificationNotSupported         = 5800,

        /// <summary>
        /// 5900 concerns a ledger linked with no journal. 5910 concerns failing to find the ledger
        /// itself, with {0} as the kind of object and {1} its ID.
        /// </summary>
        [EnumInfo("The ledger is not linked with any journal", "The ledger {0} is not linked with any journal")]
        LedgerOrphaned                          = 5900,

        [EnumInfo("Cannot find ledger associated with the specified object", "Cannot find the ledger associated with {0} ID {1}")]
        CannotFindLedger                        = 5910,

        /// <summary>
        /// {0} is the attempted count and {1} the limit, so 1200 and 1000 read 'You are attempting
        /// to reconcile 1200 transactions ... maximum limit of 1000.' The limit is passed in and is
        /// not held in this enum.
        /// </summary>
        [EnumInfo("Maximum user interactive reconciliation transaction count exceeded", "You are attempting to reconcile {0} transactions through the user interface, which exceeds the maximum limit of {1}. Please contact your system administrator for assistance.")]
        ReconciliationTransactionCountLimitExceed = 6000,

        #region Banking
        /// <summary>
        /// {0} receives the reference numbers of all offending transactions as one value; this
        /// Banking region is separate from the 800 block.
        /// </summary>
        [EnumInfo("Cannot bank cheque deposits dated later than the deposit slip", "You are attempting to bank transactions (ref numbers: {0}) that are dated after the date of the deposit slip. This transaction cannot be recorded.")]
        BankingFutureCheque                     = 6100,
        #endregion

        /// <summary>
        /// Title and message are the same text, with {0} as the account number and {1} as the
        /// matter. 6210 uses {0} for the account and {1} for the matter it is already linked to.
        /// </summary>
        [EnumInfo("Cannot post to closed controlled money account number {0} in matter {1}", "Cannot post to closed controlled money account number {0} in matter {1}")]
        CannotPostToControlledMoneyAccount      = 6200,
        [EnumInfo("Cannot use this controlled money account, it is already linked to this matter", "Cannot link to controlled money account {0}, it is already linked to matter {1}")]
        CannotLinkToCMAAlreadyLinked            = 6210,

        /// <summary>
        /// {0} is appended after the fixed sentence and carries the detail of why the CSV file was
        /// refused.
        /// </summary>
        [EnumInfo("Cannot Import Disbursement", "Cannot import selected disbursement CSV file. {0}")]
        CannotImportDisbursementCSV             = 6300,

        [EnumInfo("Cannot Delete Supplier", "This supplier cannot be deleted: {0}")]
        CannotDeleteSupplier                    = 6400,

        [EnumInfo("Cannot locate the invoice associated with this disbursement", "Cannot locate invoice associated with disbursement {0}")]
        CannotLocateDisbursementInvoice         = 6500,

        #region Invoice specific errors
        [EnumInfo("InvoiceTransactionNotSpecified", "Transaction not assigned to the invoice.")]
        InvoiceTransactionNotSpecified          = 6600,
        #endregion

        /// <summary>
        /// This rule accepts either at least one ledger entry or at least two journal entries.
        /// InvalidLedgerEntries at 7145 is stricter and asks for at least two ledger entries whose
        /// debits and credits balance.
        /// </summary>
        [EnumInfo("Missing journal or ledger entries", "A transaction must be associated with at least one ledger entry, or it must have at least 2 journal entries.")]
        MissingJournalOrLedgerEntries           = 6700,

        [EnumInfo("Insufficient cleared and non-protected trust funds", "You may only retain cleared and non-protected trust funds for this invoice.")]
        InsufficientClearedNonProtectedFunds    = 6800,

        /// <summary>
        /// Closing an account and marking it inactive fall under the same code; only a zero balance
        /// allows either.
        /// </summary>
        [EnumInfo("Cannot close account with non-zero balance", "You may only close an account or mark it as inactive if it has zero balance.")]
        CannotCloseAccountWithNonZeroBalance    = 6900,

        #region configuration
        /// <summary>
        /// This configuration block, 7000 to 7011, mostly rejects duplicate names, and each {0}
        /// receives the repeated names as one value. Values 7001 to 7004 and 7006 are unused.
        /// </summary>
        [EnumInfo("Tax Code for all tax code definitions must be unique", "The following tax codes are defined more than once: {0}. They must be unique.")]
        DuplicateTaxCode                        = 7000,

        [EnumInfo("Cost Centre names must be unqiue", "The following cost centres are defined more than once: {0}. They must be unique.")]
        DuplicateCostCentre                     = 7005,

        [EnumInfo("Debtor Plan names must be unqiue", "The following debtor plans are defined more than once: {0}. They must be unique.")]
        DuplicateDebtorPlan                     = 7007,

        [EnumInfo("Billing Plan names must be unqiue", "The following billing plans are defined more than once: {0}. They must be unique.")]
        DuplicateBillingPlan                    = 7008,

        [EnumInfo("Label names must be unqiue", "The following labels are defined more than once: {0}. They must be unique.")]
        DuplicateLabel                          = 7009,

        /// <summary>
        /// 7010 sits among the duplicate-name codes, although it concerns an invoice discount
        /// larger than the invoice's revenue items.
        /// </summary>
        [EnumInfo("Cannot discount an invoice greater than its fees, cost recovery and other revenue line items", "Cannot discount an invoice greater than its fees, cost recovery and other revenue line items.")]
        CannotDiscountMoreThanRevenue           = 7010,

        [EnumInfo("Auto Text must be unqiue", "The following Auto Text shortcuts are defined more than once: {0}. They must be unique.")]
        DuplicateAutoText                       = 7011,
        #endregion

        #region invoice finalising
        /// <summary>
        /// The stated remedy is a credit note; zero-value invoices fall under their own code, 1602.
        /// </summary>
        [EnumInfo("Cannot finalise negative balance invoice", "Cannot finalise an invoice with a negative balance. Raise a credit note instead.")]
        CannotFinaliseNegativeBalance           = 7020,
        #endregion

        /// <summary>
        /// A reversal dated on the same date as the original passes; only an earlier date fails.
        /// </summary>
        [EnumInfo("CannotDateReversalEarlierThanOriginal", "Cannot reverse a transaction on a date earlier than the original transaction.")]
        CannotDateReversalEarlierThanOriginal   = 7030,

        [EnumInfo("FactNotFound", "Cannot find the required data in the fact table to generate your report.")]
        FactNotFound                            = 7040,

        /// <summary>
        /// 7050 to 7070 cover split invoices: no direct client payment, splitting only while the
        /// invoice is a draft, and a SplitInvoiceSetID required on each split invoice.
        /// </summary>
        [EnumInfo("CannotDirectPayDisbursementOnSplitInvoice", "Cannot record direct client payment for split invoices")]
        CannotDirectPayDisbursementOnSplitInvoice = 7050,

        [EnumInfo("CanOnlySplitDraftInvoice", "Only draft invoices can be split")]
        CanOnlySplitDraftInvoice                = 7060,

        [EnumInfo("SplitInvoiceSetIDNotSpecified", "SplitInvoiceSetID must be specified on all split invoice")]
        SplitInvoiceSetIDNotSpecified           = 7070,

        /// <summary>
        /// {0} carries the reason the journal cannot be deleted.
        /// </summary>
        [EnumInfo("CannotDeleteJournal", "Cannot delete journal: {0}")]
        CannotDeleteJournal                     = 7090,

        [EnumInfo("Invalid Lodgement Operation", "{0}")]
        InvalidLodgementOperation               = 7100,

        /// <summary>
        /// The member name mentions only the date, while the message covers both the date and the
        /// amount of the original transaction.
        /// </summary>
        [EnumInfo("Cannot Change Original Transaction", "Cannot change original date and amount when allocating an unallocated receipt")]
        AllocationCannotChangeOriginalDate      = 7110,

        /// <summary>
        /// 7120 to 7128 form the approval block. 7120 applies when the approval type {0} has no
        /// registered controller, 7121 when the item is missing, 7122 to 7125 cover state and
        /// assignee errors, and 7126 to 7128 cover permissions.
        /// </summary>
        [EnumInfo("Approvable Controller Not Found", "Approval Type '{0}' does not seem to be registered with the system")]
        ApprovableControllerNotFound            = 7120,

        /// <summary>
        /// {0} and {1} together identify the missing item, passed as two arguments in order.
        /// </summary>
        [EnumInfo("Cannot find approvable item", "Approvable item cannot be found {0} {1}")]
        ApprovableNotFound                      = 7121,

        [EnumInfo("Only completed jobs can be archived", "Only completed jobs can be archived")]
        CanOnlyArchiveFinalStates               = 7122,
        [EnumInfo("Invalid approval condition", "Invalid approval condition: {0}")]
        InvalidApprovalCondition                = 7123,
        [EnumInfo("Invalid approval operation", "Invalid operation on approval: {0}")]
        InvalidOperationOnApproval              = 7124,
        [EnumInfo("Cannot find approvable item's assignee", "Cannot find the step's assignee for job {0}")]
        ApprovableAssigneeNotFound              = 7125,

        #region Approval Permission Errors
        [EnumInfo("Insufficient permission for approval", "You do not have sufficient permission to approve the selected item.")]
        ApproveApprovablePermission             = 7126,
        [EnumInfo("Insufficient permission for rejection", "You do not have sufficient permission to reject the selected item.")]
        RejectApprovablePermission              = 7127,
        /// <summary>
        /// One person may approve at most one step within the same approval stream.
        /// </summary>
        [EnumInfo("Duplicate Approval Attempt", "You have already approved a step in this approval stream and cannot approve another step.")]
        DuplicateApprovalAttempt                = 7128,
        #endregion

        /// <summary>
        /// {0} receives what the number sequence belongs to, so the user knows which sequence to
        /// update.
        /// </summary>
        [EnumInfo("Reference must be unique", "Reference must be unique. Please update the number sequence for {0}")]
        RejectDuplicateReference                = 7140,

        [EnumInfo("Failed to create reallocation", "Failed to create reallocations for invoice {0}")]
        ReallocationFailed                      = 7141,

        [EnumInfo("Insufficient permission to Finalise Invoice", "You do not have sufficient permission to Finalise the selected item.")]
        FinaliseInvoicePermission               = 7142,

        /// <summary>
        /// A prepayment cannot be reversed on its own; the original transaction must be reversed
        /// instead.
        /// </summary>
        [EnumInfo("Cannot cancel prepayment", "You cannot reverse a prepayment transaction, you must reverse the original transaction")]
        ReversePrepaymentFailed                 = 7143,

        /// <summary>
        /// {0} carries the detail text when a transaction builder is used before it holds a
        /// transaction.
        /// </summary>
        [EnumInfo("Transaction not built", "The transaction builder holds no transaction: {0}")]
        NotInstantiated                         = 7144,

        [EnumInfo("Invalid ledger entries", "A journal transaction needs at least two ledger entries whose debits and credits balance.")]
        InvalidLedgerEntries                    = 7145,

        /// <summary>
        /// 7146 is the highest value in the enum, so a new code numbered above it cannot clash with
        /// an existing member.
        /// </summary>
        [EnumInfo("No entity given", "Neither an entity nor a name was given.")]
        NeitherIDNorNameSpecifiedForEntity      = 7146,
    }
}
