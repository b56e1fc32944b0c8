/*
 * Builds LINQ expression trees that select JournalEntry rows. One predicate is assembled from a
 * TransactionCriteria, adding one clause for each filter that is set. The other predicates are
 * fixed shapes that find debit entries for deposits not yet banked as of a day, and debits that
 * reach a bank account. Every method returns an Expression rather than a compiled delegate, so a
 * query provider can translate it, and the only shared state is the parameters that the lambdas
 * capture.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;

namespace LANBEREX.Accounting.Library.Expressions
{
    public static class JournalEntryExpressions
    {
        /// <summary>
        /// Starts from PredicateBuilder.True and chains And for each criterion that has a value, so
        /// an unset criterion adds no clause. Reversals are excluded unless ShowReversals is set,
        /// even when no other criterion is given.
        /// </summary>
        public static Expression<Func<JournalEntry, bool>> GetJournalEntryPredicate(TransactionCriteria criteria)
        {
            // The criteria values are copied into locals that the lambdas capture. The date and
            // amount bound locals are reassigned by the swaps below, and the lambdas read the
            // swapped values.
            var accountId = criteria.AccountID;
            var journalId = criteria.JournalID;
            var costCentreIds = criteria.CostCentres;
            var entryDateBound1 = criteria.EntryDateBound1;
            var entryDateBound2 = criteria.EntryDateBound2;
            var amountBound1 = criteria.AmountBound1;
            var amountBound2 = criteria.AmountBound2;
            var transactionTypes = criteria.TransactionTypes;
            var transactionId = criteria.TransactionID;
            var divisionsId = criteria.Divisions;
            var transactionIds = criteria.TransactionIDs;
            var journalEntryIds = criteria.JournalEntryIDs;
            var referenceNumber = criteria.ReferenceNumber;
            var reconciliationId = criteria.ReconciliationID;

            var paymentRef = criteria.PaymentReference;

            Expression<Func<JournalEntry, bool>> predicate = PredicateBuilder.True<JournalEntry>();

            if (accountId != null)
                predicate = predicate.And(je => je.AccountID == accountId);

            if (journalId != null)
                predicate = predicate.And(je => journalId == je.Transaction.JournalID);

            if (transactionId != null)
                predicate = predicate.And(je => transactionId == je.TransactionID);

            // These collection filters are skipped only when the collection is null. An empty
            // collection still adds a Contains clause, and that clause matches no row.
            if (transactionIds != null)
                predicate = predicate.And(je => transactionIds.Contains(je.TransactionID));

            if (divisionsId != null)
                predicate = predicate.And(je => divisionsId.Contains(je.DivisionID));

            if (journalEntryIds != null)
                predicate = predicate.And(je => journalEntryIds.Contains(je.JournalEntryID));


            // The date range applies only when both bounds are set, so a single bound is ignored.
            // The bounds may be given in either order because they are swapped here.
            if (entryDateBound1 != null && entryDateBound2 != null)
            {
                if (entryDateBound2 < entryDateBound1)
                {
                    var swap = entryDateBound1.Value;
                    entryDateBound1 = entryDateBound2;
                    entryDateBound2 = swap;
                }

                // The upper bound becomes exclusive midnight of the next day, so entries at any
                // time on the last day still match. For example, bounds of day 1 and day 5 select
                // from midnight of day 1 up to but not including midnight of day 6.
                var txDateMax = entryDateBound2.Value.AddDays(1);

                predicate = predicate.And(je => entryDateBound1.Value <= je.Transaction.TransactionDate);
                predicate = predicate.And(je =>  je.Transaction.TransactionDate < txDateMax);
            }

            // The entered period filters on CreatedOn rather than on the transaction date. Each
            // end applies on its own, and the maximum is made exclusive at the next day in the
            // same way as above.
            if(criteria.EnteredPeriod.HasValue)
            {
                if (criteria.EnteredPeriod.Value.Min.HasValue)
                {
                    var entryDateMin = criteria.EnteredPeriod.Value.Min;
                    predicate = predicate.And(je => entryDateMin <= je.CreatedOn);
                }

                if (criteria.EnteredPeriod.Value.Max.HasValue)
                {
                    var entryDateMax = criteria.EnteredPeriod.Value.Max.Value.AddDays(1);
                    predicate = predicate.And(je => je.CreatedOn < entryDateMax);
                }
            }

            // The amount range needs both bounds and is swapped into order like the dates. Its
            // alternatives are seeded with PredicateBuilder.False and joined with Or, so the
            // alternatives widen each other before the group is ANDed into the main predicate.
            if (amountBound1 != null && amountBound2 != null)
            {
                if(amountBound2.Value < amountBound1.Value)
                {
                    var swap = amountBound1.Value;
                    amountBound1 = amountBound2;
                    amountBound2 = swap;
                }

                var amountRangePredicate = PredicateBuilder.False<JournalEntry>();
                amountRangePredicate = amountRangePredicate.Or(tx => amountBound1.Value <= tx.Amount && tx.Amount <= amountBound2.Value);

                if (criteria.AbsoluteValue)
                {
                    // With AbsoluteValue, the mirrored negative range also matches. For example,
                    // bounds of 10 and 50 accept amounts from 10 to 50 as well as from -50 to -10.
                    amountRangePredicate = amountRangePredicate.Or(tx => -amountBound1.Value >= tx.Amount && tx.Amount >= -amountBound2.Value);
                }

                predicate = predicate.And(amountRangePredicate);
            }

            // TransactionType is compared as the enum because the entity holds a numeric value
            // that is cast here.
            if(transactionTypes != null)
                predicate = predicate.And(je => transactionTypes.Contains((TransactionType)je.Transaction.TransactionType));

            if (!string.IsNullOrEmpty(referenceNumber))
                predicate = predicate.And(je => je.Transaction.ReferenceNumber == referenceNumber);

            // This filter works alongside the ShowReversals clause below. Asking for IsReversal
            // true while ShowReversals is false combines both clauses, and no row can meet both.
            if(criteria.IsReversal != null)
                predicate = predicate.And( tx => tx.IsReversal == criteria.IsReversal.Value);

            // The other entity name is matched as a prefix.
            if (!string.IsNullOrWhiteSpace(criteria.OtherEntityName))
                predicate = predicate.And(je => je.Transaction.OtherEntityName.StartsWith(criteria.OtherEntityName));

            if (!string.IsNullOrEmpty(referenceNumber))
                predicate = predicate.And(je => je.Transaction.ReferenceNumber == referenceNumber);

            // The text is matched as a substring of either the description or the memo. Each field
            // is null-checked so that a missing field fails only its own side of the OR.
            if(!string.IsNullOrWhiteSpace(criteria.Description))
                predicate = predicate.And(je => (je.Transaction.Description != null && je.Transaction.Description.Contains(criteria.Description)) || (je.Transaction.Memo != null && je.Transaction.Memo.Contains(criteria.Description)));

            // The payment method type decides which payment field is searched. EFT checks both its
            // reference and its number, cheques use the cheque number, and General uses the
            // payment memo. All of these are prefix matches except the credit card number, which
            // is matched on its ending.
            if (!string.IsNullOrWhiteSpace(paymentRef))
                predicate = predicate.And(
                    je =>
                        //EFT
                        (je.Transaction.Payment.PaymentMethod.PaymentMethodType == (int)PaymentMethodType.EFTPayment &&
                            je.Transaction.Payment.EFTReference!=null &&
                            je.Transaction.Payment.EFTReference.StartsWith(paymentRef))
                        ||
                        (je.Transaction.Payment.PaymentMethod.PaymentMethodType == (int)PaymentMethodType.EFTPayment &&
                            je.Transaction.Payment.EFTNumber != null && je.Transaction.Payment.EFTNumber.StartsWith(paymentRef))
                        //IFT
                        ||
                        (je.Transaction.Payment.PaymentMethod.PaymentMethodType == (int)PaymentMethodType.IFTPayment &&
                            je.Transaction.Payment.IFTReference != null &&
                            je.Transaction.Payment.IFTReference.StartsWith(paymentRef))
                        //Cheques
                        ||
                        (je.Transaction.Payment.PaymentMethod.PaymentMethodType == (int)PaymentMethodType.ChequePayment &&
                            je.Transaction.Payment.ChequeNumber!=null &&
                            je.Transaction.Payment.ChequeNumber.StartsWith(paymentRef))
                        //Credit Card
                        ||
                        (je.Transaction.Payment.PaymentMethod.PaymentMethodType == (int)PaymentMethodType.CreditCard &&
                            je.Transaction.Payment.CreditCardNumber!=null &&
                            je.Transaction.Payment.CreditCardNumber.EndsWith(paymentRef))
                        //Default
                        ||
                        (je.Transaction.Payment.PaymentMethod.PaymentMethodType == (int)PaymentMethodType.General &&
                            je.Transaction.Payment.Memo!=null &&
                            je.Transaction.Payment.Memo.StartsWith(paymentRef))
                    );

            if (!criteria.ShowReversals)
                predicate = predicate.And(tx => !tx.IsReversal);

            if (reconciliationId != null)
                predicate = predicate.And(je => je.ReconciliationID == reconciliationId.Value);

            if (criteria.IsMatched != null)
                predicate = predicate.And(je => je.IsMatched == criteria.IsMatched);

            // Unlike the filters above, an empty cost centre array is treated as unset and adds no
            // clause.
            if (criteria.CostCentres != null && criteria.CostCentres.Length > 0)
                predicate = predicate.And(je => costCentreIds.Contains(je.CostCentreID));

            return predicate;
        }

        /// <summary>
        /// Selects debit entries on the unbanked funds account whose payment, or the payment of the
        /// transaction they reverse, targets the given bank account. Such an entry counts as in
        /// transit if its payment has no deposit slip, or if every slip is dated on or after the
        /// day after the as-at day. A slip dated within the as-at day therefore marks the entry as
        /// banked.
        /// </summary>
        public static Expression<Func<JournalEntry, bool>> DepositInTransit(long unbankedFundsAccountId, long bankAccountId, DateTime inTransitAsAt)
        {
            var followingDay = inTransitAsAt.AddDays(1);
            return je =>
                je.AccountID == unbankedFundsAccountId &&
                (
                    je.Transaction.Payment.AccountID == bankAccountId ||
                    je.Transaction.Reverses.Payment.AccountID == bankAccountId
                ) &&
                (
                    je.Transaction.Payment.DepositSlipPayments.Any() == false ||
                    je.Transaction.Payment.DepositSlipPayments.All(dsp => dsp.DepositSlip.DepositDate >= followingDay)
                ) &&
                je.IsDebit;
        }

        /// <summary>
        /// Works like the single-bank overload, but the bank account IDs are the lambda's second
        /// parameter and are supplied when the expression is invoked. AccountID is null-checked
        /// before .Value is read, so the array lookup only sees real IDs.
        /// </summary>
        public static Expression<Func<JournalEntry, long[], bool>> DepositInTransit(long unbankedFundsAccountId, DateTime inTransitAsAt)
        {
            var followingDay = inTransitAsAt.AddDays(1);
            return (je, bankAccountIds) =>
                je.AccountID == unbankedFundsAccountId &&
                (
                    je.Transaction.Payment.DepositSlipPayments.Any() == false ||
                    je.Transaction.Payment.DepositSlipPayments.All(dsp => dsp.DepositSlip.DepositDate >= followingDay)
                ) &&
                (
                    (je.Transaction.Payment.AccountID != null && bankAccountIds.Contains(je.Transaction.Payment.AccountID.Value)) ||
                    (je.Transaction.Reverses.Payment.AccountID != null && bankAccountIds.Contains(je.Transaction.Reverses.Payment.AccountID.Value))
                ) && je.IsDebit;
        }

        /// <summary>
        /// Works like the previous overload, but any of several unbanked funds accounts may hold
        /// the debit.
        /// </summary>
        public static Expression<Func<JournalEntry, long[], bool>> DepositInTransit(long[] unbankedFundsAccountIds, DateTime inTransitAsAt)
        {
            var followingDay = inTransitAsAt.AddDays(1);
            return (je, bankAccountIds) =>
                unbankedFundsAccountIds.Contains(je.AccountID) &&
                (
                    je.Transaction.Payment.DepositSlipPayments.Any() == false ||
                    je.Transaction.Payment.DepositSlipPayments.All(dsp => dsp.DepositSlip.DepositDate >= followingDay)
                ) &&
                (
                    (je.Transaction.Payment.AccountID != null && bankAccountIds.Contains(je.Transaction.Payment.AccountID.Value)) ||
                    (je.Transaction.Reverses.Payment.AccountID != null && bankAccountIds.Contains(je.Transaction.Reverses.Payment.AccountID.Value))
                ) && je.IsDebit;
        }

        /// <summary>
        /// Matches debits posted straight to the bank account, or debits on the unbanked funds
        /// account whose payment, or the reversed transaction's payment, targets the bank. When
        /// unbankedFundsAccountId is null, the OR is true for every row, so every debit entry
        /// matches.
        /// </summary>
        public static Expression<Func<JournalEntry, bool>> DepositsToAccount(long? unbankedFundsAccountId, long bankAccountId)
        {
            return je =>
                je.IsDebit &&
                (
                    je.AccountID == bankAccountId || unbankedFundsAccountId == null ||
                    (
                        je.AccountID == unbankedFundsAccountId &&
                        (
                            je.Transaction.Payment.AccountID == bankAccountId ||
                            je.Transaction.Reverses.Payment.AccountID == bankAccountId
                        )
                    )
                );
        }
    }
}
