/*
 * Builds accounting entities (transactions, journal entries and ledger entries) and their
 * reversals. Entities come from the data context's Create calls, or from plain constructors where
 * the prototype helpers allow a null context. The MakeTransaction overloads chain down to one that
 * checks debits against credits and the amount, then links the entries to the transaction.
 * MakeReversalTransaction copies a transaction with negated amounts, reversing its journal and
 * ledger entries through the entry-level methods. It also flags the original and the copy as
 * reversals, so a second reversal of either is refused. The adjustment methods repost a
 * transaction's journal entries through a TransactionBuilder with debit and credit swapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;

using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Exceptions;

using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Library.Utils
{
    public static class TransactionUtils
    {
        /// <summary>
        /// Builds a receipt as a single credit journal entry with no account and tax code GST,
        /// wrapped in a new transaction with an empty Payment. The entry and the transaction are
        /// linked both ways. The entry, not the transaction, is returned; its Transaction property
        /// reaches the rest.
        /// </summary>
        public static JournalEntry MakePrototypeReceipt(EvlaLinDataContext db, DateTime entryDate, decimal amount, string otherParty, string description)
        {
            var dtReceipt = MakeJournalEntry(db, null, false, amount); // Credit (increase income etc)

            // Make transaction
            Transaction tx = (null != db ? db.Transactions.Create() : new Transaction());
            tx.OtherEntityName = otherParty;
            tx.TransactionDate = entryDate;
            tx.Description = description;
            tx.Amount = amount;
            tx.Payment = new Payment();
            dtReceipt.Transaction = tx;
            tx.JournalEntries.Add(dtReceipt);
            return dtReceipt;
        }

        /// <summary>
        /// Mirrors MakePrototypeReceipt but makes the single journal entry a debit. With a null
        /// context both objects are built with plain constructors.
        /// </summary>
        public static JournalEntry MakePrototypePayment(EvlaLinDataContext db, DateTime entryDate, decimal amount, string otherParty, string description)
        {
            var dtPayment = MakeJournalEntry(db, null, true, amount); // Debit (increase expense etc)

            // Make transaction
            Transaction tx = (null != db ? db.Transactions.Create() : new Transaction());
            tx.OtherEntityName = otherParty;
            tx.TransactionDate = entryDate;
            tx.Description = description;
            tx.Amount = amount;
            tx.Payment = new Payment();
            dtPayment.Transaction = tx;
            tx.JournalEntries.Add(dtPayment);
            return dtPayment;
        }

        /// <summary>
        /// Returns a bare transaction with only its date set; no data context is involved.
        /// </summary>
        public static Transaction MakePrototypeTransaction(DateTime entryDate)
        {
            var tx = new Transaction();
            tx.TransactionDate = entryDate;
            return tx;
        }

        /// <summary>
        /// Passes a null Payment to the overload below.
        /// </summary>
        public static Transaction MakeTransaction(EvlaLinDataContext db, long journalId, long? divisionId, long? accountId, string referenceNumber, TransactionType transactionType, Account debitAccount, Account creditAccount, DateTime entryDate, decimal amount, string otherParty, string description, string memo)
        {
            return MakeTransaction(
                db,
                journalId, divisionId, accountId,
                referenceNumber, transactionType,
                debitAccount, creditAccount,
                entryDate, amount,
                otherParty, description, memo, null);
        }

        /// <summary>
        /// Creates a credit entry on creditAccount and a debit entry on debitAccount, both for the
        /// full amount with tax code GST. The balance check downstream therefore passes by
        /// construction: amount 100 gives debit 100 and credit 100.
        /// </summary>
        public static Transaction MakeTransaction(EvlaLinDataContext db, long journalId, long? divisionId, long? accountId, string referenceNumber, TransactionType transactionType, Account debitAccount, Account creditAccount, DateTime entryDate, decimal amount, string otherParty, string description, string memo, Payment payment)
        {
            var dtCredit = MakeJournalEntry(db, creditAccount, false, amount); // Credit (increase income etc)
            var dtDebit = MakeJournalEntry(db, debitAccount, true, amount); // Debit (increase expense etc)

            var jeItems = new JournalEntry[] { dtCredit, dtDebit };

            return MakeTransaction(db,
                journalId, divisionId, accountId, referenceNumber, transactionType,
                jeItems, entryDate, amount, otherParty,
                description, memo, payment);
        }

        /// <summary>
        /// Uses entryDate as the original date as well.
        /// </summary>
        public static Transaction MakeTransaction(EvlaLinDataContext db, long journalId, long? divisionId, long? accountId, string referenceNumber, TransactionType transactionType, JournalEntry[] journalEntries, DateTime entryDate, decimal amount, string otherParty, string description, string memo, Payment payment)
        {
            return MakeTransaction(db, journalId, divisionId, accountId, referenceNumber, transactionType, journalEntries, entryDate, entryDate, amount, otherParty, description, memo, payment);
        }

        /// <summary>
        /// Needs a non-null context, because Create is called on it directly. Every field is set
        /// before the balance check, but entries are attached only after it. A failed check
        /// therefore leaves each entry's Transaction untouched.
        /// </summary>
        public static Transaction MakeTransaction(this EvlaLinDataContext db, long journalId, long? divisionId, long? accountId, string referenceNumber, TransactionType transactionType, JournalEntry[] journalEntries, DateTime entryDate, DateTime originalDate, decimal amount, string otherParty, string description, string memo, Payment payment)
        {

            Transaction tx = db.Transactions.Create();
            tx.ReferenceNumber = referenceNumber;
            tx.TransactionType = (short)transactionType;
            tx.JournalID = journalId;
            tx.TransactionDate = entryDate;
            tx.OriginalDate = originalDate;
            tx.Description = description;
            tx.Memo = memo;
            tx.OtherEntityName = otherParty;
            tx.Payment = payment;
            tx.Amount = amount;
            tx.DivisionID = divisionId;
            tx.AccountID = accountId;

            // Debit entries and credit entries are summed separately. For example, debits of 50.00
            // and 50.004 against a credit of 100.00 and an amount of 100.00 differ by 0.004 and
            // pass. A credit of 99.99 would differ by 0.014 and throw.
            var totalDebit = journalEntries.Where(je => je.IsDebit).Sum(je => je.Amount);
            var totalCredit = journalEntries.Where(je => !je.IsDebit).Sum(je => je.Amount);
            
            // An empty entry array skips the check entirely, so a transaction with no entries is
            // accepted whatever its amount.
            if (journalEntries.Length > 0)
            {
                // Debits must equal credits and the transaction amount to within half a cent;
                // otherwise a DebitCreditAmountMismatch fault is thrown before anything is attached.
                if (Math.Abs(totalDebit - totalCredit) >= 0.005M || Math.Abs(totalDebit - amount) >= 0.005M)
                {
                    throw FaultUtils.CreateFaultException(new AccountingFault(AccountingErrorCode.DebitCreditAmountMismatch));
                }
            }

            // Setting each entry's Transaction as well as adding it to the collection keeps both
            // sides of the link consistent.
            tx.JournalEntries.AddRange(journalEntries);
            foreach (var je in journalEntries)
            {
                je.Transaction = tx;
            }

            return tx;
        }

        public static Transaction MakeReversalTransaction(EvlaLinDataContext db, Transaction original, string referenceNumber, DateTime reversalDate, string reason)
        {
            Guard.ArgumentNotNull(original, "original");

            // Both reversed originals and reversal copies carry this flag, so neither can be
            // reversed again.
            if (original.IsReversal)
            {
                throw FaultUtils.CreateFaultException(new AccountingFault(AccountingErrorCode.TransactionAlreadyReversed));
            }

            // A reversal dated before the original is allowed only when both fall on the same
            // client date. In that case the reversal date becomes NextQuanta of the original's
            // date, which keeps it after the original. An earlier day throws.
            if (original.TransactionDate > reversalDate)
            {
                if (original.TransactionDate.IsOnSameClientDate(reversalDate))
                {
                    reversalDate = original.TransactionDate.NextQuanta();
                }
                else
                {
                    throw FaultUtils.CreateFaultException(new AccountingFault(AccountingErrorCode.CannotDateReversalEarlierThanOriginal));
                }
            }

            // ToArray runs every entry reversal here, so their faults surface before the reversal
            // transaction is created. MakeReversalJournalEntry also reverses each journal entry's
            // own ledger entries.
            var jes = original.JournalEntries.Select(je => MakeReversalJournalEntry(db, je, reversalDate, reason)).ToArray();
            var les = original.LedgerEntries.Select(le => MakeReversalLedgerEntry(db, le, reversalDate, reason)).ToArray();

            // Builds a payment label for the description. A cheque gives "CHQ" plus its number, or
            // "CHQ not printed" when no number is set. An EFT gives "EFT" plus its number and,
            // when present, the reference in parentheses. No payment, or any other method, gives
            // no label.
            string paymentRef = null;
            if (null != original.Payment?.PaymentMethod)
            {
                if (original.Payment.PaymentMethod.PaymentMethodType == (short)PaymentMethodType.ChequePayment)
                {
                    if (!String.IsNullOrWhiteSpace(original.Payment.ChequeNumber))
                    {
                        paymentRef = "CHQ " + original.Payment.ChequeNumber;
                    }
                    else
                    {
                        paymentRef = "CHQ not printed";
                    }
                }
                else if (original.Payment.PaymentMethod.PaymentMethodType == (short)PaymentMethodType.EFTPayment)
                {
                    paymentRef = "EFT " + original.Payment.EFTNumber + (String.IsNullOrWhiteSpace(original.Payment.EFTReference) ? "" : (" (" + original.Payment.EFTReference + ")"));
                }
            }

            Transaction reversal = db.Transactions.Create();
            reversal.JournalID = original.JournalID;
            reversal.ReferenceNumber = referenceNumber;
            reversal.TransactionType = original.TransactionType;
            reversal.TransactionDate = reversalDate;
            reversal.OtherEntityName = original.OtherEntityName;
            reversal.OtherEntityAddress = original.OtherEntityAddress;
            reversal.OtherEntityID = original.OtherEntityID;
            reversal.AccountID = original.AccountID;
            // Original reference R1, description "Fees", cheque 123 and reason "error" give
            // "Reversal: [R1] Fees [CHQ 123] (error)". Blank parts are dropped together with their
            // brackets.
            reversal.Description = String.Format("Reversal: [{0}] {1}{2}{3}", 
                original.ReferenceNumber, 
                original.Description,
                String.IsNullOrWhiteSpace(paymentRef) ? "" : (" [" + paymentRef + "]"),
                String.IsNullOrWhiteSpace(reason) ? "" : (" (" + reason + ")"));
            reversal.DivisionID = original.DivisionID;
            // The amount is negated and the transaction type kept. The reversal points back
            // through Reverses and carries no payment of its own.
            reversal.Amount = -original.Amount;
            reversal.Reverses = original;
            reversal.Payment = null;
            // Flagging both sides makes a later reversal of either one fail the IsReversal check
            // above.
            reversal.IsReversal = true;
            original.IsReversal = true;

            reversal.JournalEntries.AddRange(jes);
            reversal.LedgerEntries.AddRange(les);

            return reversal;
        }

        public static JournalEntry MakeReversalJournalEntry(EvlaLinDataContext db, JournalEntry original, DateTime reversalDate, string reason)
        {
            Guard.ArgumentNotNull(original, "original");

            // Applies the same double-reversal rule as for transactions, with the entry ID
            // included in the fault.
            if (original.IsReversal)
            {
                throw FaultUtils.CreateFaultException(new AccountingFault(AccountingErrorCode.TransactionAlreadyReversed, "JournalEntryID: " + original.JournalEntryID.ToString()));
            }
            
            JournalEntry reversal = db.JournalEntries.Create();
            reversal.AccountID = original.AccountID;
            reversal.CostCentreID = original.CostCentreID;
            reversal.DivisionID = original.DivisionID;
            // IsDebit is kept while Amount and Tax are negated, so the reversal offsets the
            // original on the same side instead of swapping debit and credit.
            reversal.IsDebit = original.IsDebit;
            reversal.Amount = -original.Amount;
            reversal.Tax = -original.Tax;
            reversal.TaxCode = original.TaxCode;
            reversal.IsReversal = true;
            original.IsReversal = true;

            // Each ledger entry under the original journal entry is reversed as well and attached
            // to the reversal entry.
            foreach (var le in original.LedgerEntries)
            {
                var rle = MakeReversalLedgerEntry(db, le, reversalDate, reason);
                reversal.LedgerEntries.Add(rle);
            }

            return reversal;
        }

        public static LedgerEntry MakeReversalLedgerEntry(EvlaLinDataContext db, LedgerEntry original, DateTime reversalDate, string reason)
        {
            Guard.ArgumentNotNull(original, "original");
            
            // An already-flagged entry may still be reversed when it is split. It may also be
            // reversed when all of these hold: it belongs to a disbursement, it sits on a ledger
            // other than the matter's office ledger, and the disbursement has office-ledger
            // entries, none of them flagged. Every other flagged case throws. Each condition calls
            // Single on AccountingMatters, so the matter must have exactly one.
            if (original.IsReversal && !original.IsSplit)
            {
                if (null == original.Disbursement
                    || original.LedgerID == original.Disbursement.Matter.AccountingMatters.Single().OfficeLedgerID
                    || original.Disbursement.LedgerEntries.Where(le => le.LedgerID == original.Disbursement.Matter.AccountingMatters.Single().OfficeLedgerID).FirstOrDefault() == null
                    || original.Disbursement.LedgerEntries.Where(le => le.LedgerID == original.Disbursement.Matter.AccountingMatters.Single().OfficeLedgerID).Any(le => le.IsReversal))
                {
                    throw FaultUtils.CreateFaultException(new AccountingFault(AccountingErrorCode.TransactionAlreadyReversed, "LedgerEntryID: " + original.LedgerEntryID.ToString()));
                }
            }

            // The payment label is taken from the entry's own transaction, or else from its
            // journal entry's transaction. One of the two must be set, since txn is dereferenced.
            Transaction txn = original.Transaction ?? original.JournalEntry?.Transaction;
            string paymentRef = null;
            if (null != txn.Payment?.PaymentMethod)
            {
                if (txn.Payment.PaymentMethod.PaymentMethodType == (short)PaymentMethodType.ChequePayment)
                {
                    if (!String.IsNullOrWhiteSpace(txn.Payment.ChequeNumber))
                    {
                        paymentRef = "CHQ " + txn.Payment.ChequeNumber;
                    }
                    else
                    {
                        paymentRef = "CHQ not printed";
                    }
                }
                else if (txn.Payment.PaymentMethod.PaymentMethodType == (short)PaymentMethodType.EFTPayment)
                {
                    paymentRef = "EFT " + txn.Payment.EFTNumber + (String.IsNullOrWhiteSpace(txn.Payment.EFTReference) ? "" : (" (" + txn.Payment.EFTReference + ")"));
                }
            }

            LedgerEntry reversal = db.LedgerEntries.Create();
            reversal.Amount = -original.Amount;
            reversal.EntryType = original.EntryType;
            reversal.Description = String.Format("Reversal: [{0}] {1}{2}{3}", 
                txn.ReferenceNumber, 
                original.Description,
                String.IsNullOrWhiteSpace(paymentRef) ? "" : (" [" + paymentRef + "]"),
                String.IsNullOrWhiteSpace(reason) ? "" : (" (" + reason + ")"));
            reversal.EntryDate = reversalDate;
            reversal.InvoiceID = original.InvoiceID;
            reversal.DisbursementID = original.DisbursementID;
            reversal.DisbursementSetID = original.DisbursementSetID;
            reversal.IsDebit = original.IsDebit;
            reversal.LedgerID = original.LedgerID;
            reversal.AccountID = original.AccountID;
            reversal.IsReversal = true;
            // ReversesID links back by ID. Invoice allocations are copied with amount and tax
            // negated, so the copies cancel the originals per invoice.
            reversal.ReversesID = original.LedgerEntryID;
            reversal.InvoiceAllocations.AddRange(original.InvoiceAllocations.Select(ia => new InvoiceAllocation() { InvoiceID = ia.InvoiceID, Amount = -ia.Amount, Tax = -ia.Tax, TaxCode = ia.TaxCode, ItemType = ia.ItemType, AllocationType = ia.AllocationType }));

            // For disbursements the reversal is posted to the matter's office ledger when the
            // original ledger is an office ledger, else to its trust ledger.
            if (null != original.Disbursement)
            {
                // First is used here rather than Single, so a matter with several accounting
                // matters takes the first one.
                var op = original.Disbursement?.Matter?.AccountingMatters.First();
                reversal.LedgerID = original.Ledger.LedgerType == (short)LANBEREX.Accounting.Interface.Constants.LedgerType.Office ? op.OfficeLedgerID : op.TrustLedgerID;
            }

            // When the chosen ledger differs from the original's, the disbursement's existing
            // entry on the chosen ledger (if any) is flagged instead. The original then stays
            // unflagged and can still be reversed later. Otherwise the original itself is flagged.
            if (null != original.Disbursement && original.LedgerID != reversal.LedgerID)
            {
                long currentLedgerId = reversal.LedgerID;
                var originalLedgerEntry = original.Disbursement.LedgerEntries.Where(le => le.LedgerID == currentLedgerId).FirstOrDefault();
                if (null != originalLedgerEntry)
                {
                    originalLedgerEntry.IsReversal = true;
                }
            }
            else
            {
                original.IsReversal = true;
            }

            return reversal;
        }

        /// <summary>
        /// Defaults the tax code to GST; the amount is treated as the ex-tax amount.
        /// </summary>
        public static JournalEntry MakeJournalEntry(this EvlaLinDataContext db, Account account, bool isDebit, decimal amount)
        {
            return MakeJournalEntry(db, account, isDebit, amount, TaxCode.GST);
        }

        /// <summary>
        /// Works with a null context by constructing the entry directly. A null account leaves
        /// AccountID unset, which the prototype receipt and payment rely on. Tax is not set here.
        /// </summary>
        public static JournalEntry MakeJournalEntry(EvlaLinDataContext db, Account account, bool isDebit, decimal exTaxAmount, TaxCode taxCode)
        {
            JournalEntry journalEntry = (null != db ? db.JournalEntries.Create() : new JournalEntry());
            journalEntry.IsDebit = isDebit;
            journalEntry.Amount = exTaxAmount;
            journalEntry.TaxCode = (long)taxCode;

            if (null != account)
            {
                journalEntry.AccountID = account.AccountID;
            }

            return journalEntry;
        }

        public static LedgerEntry MakePrototypeLedgerEntry(EvlaLinDataContext db, Ledger ledger, LedgerEntryType entryType, DateTime entryDate, decimal amount, bool isDebit, string description)
        {
            // Needs a non-null ledger, since its ID is read.
            return MakePrototypeLedgerEntry(db, ledger.LedgerID, entryType, entryDate, amount, isDebit, description);
        }

        public static LedgerEntry MakePrototypeLedgerEntry(EvlaLinDataContext db, long ledgerId, LedgerEntryType entryType, DateTime entryDate, decimal amount, bool isDebit, string description)
        {
            // Unlike MakeJournalEntry, this requires a non-null context.
            LedgerEntry le = db.LedgerEntries.Create();
            le.LedgerID = ledgerId;
            le.EntryType = (short)entryType;
            le.EntryDate = entryDate;
            le.Amount = amount;
            le.IsDebit = isDebit;
            le.Description = description;
            return le;
        }

        /// <summary>
        /// Makes an transaction where the transaction being copied can debit or credit the key fixed account and the adjustment account.
        /// </summary>
        public static void MakeAdjustmentTransaction(AccountType fixedAccount, AccountType adjustmentAccount, Transaction transaction, DateTime entryDate, TransactionBuilder txBuilder)
        {
            // Wraps the single fixed account type in an array for the overload below.
            MakeAdjustmentTransaction(new AccountType[] { fixedAccount }, adjustmentAccount, transaction, entryDate, txBuilder);
        }

        /// <summary>
        /// Makes an transaction where the transaction being copied can debit or credit the key fixed account and the adjustment account.
        /// </summary>
        public static void MakeAdjustmentTransaction(AccountType[] fixedAccounts, AccountType adjustmentAccount, Transaction transaction, DateTime entryDate, TransactionBuilder txBuilder)
        {
            // switch the adjusting account for the fixed account (i.e. if is debit for the fixed account then make it a credit for the adjustment account and vice versa)
            foreach (JournalEntry jei in transaction.JournalEntries)
            {
                // GetAccountType can return several types for an account, and a match on any fixed
                // type is enough. Cost centre, amount, tax and tax code carry over unchanged, so a
                // debit of 100 on a fixed-type account becomes a credit of 100 on the adjustment
                // account. Nothing is returned; the postings accumulate in txBuilder.
                if (txBuilder.GetAccountType(jei.AccountID).Any(t => fixedAccounts.Contains(t)))
                {
                    txBuilder.Post(adjustmentAccount, jei.CostCentreID, !jei.IsDebit, jei.Amount, jei.Tax, jei.TaxCode);
                }
                else
                {
                    txBuilder.Post(jei.AccountID, jei.CostCentreID, !jei.IsDebit, jei.Amount, jei.Tax, jei.TaxCode);
                }
            }
        }
    }
}
