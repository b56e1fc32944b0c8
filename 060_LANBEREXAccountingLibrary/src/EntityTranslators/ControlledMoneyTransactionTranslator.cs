/*
 * Converts between a ledger entry and an aggregate that lays out its journal entry, transaction,
 * payment and payment method as separate properties, in both directions, as an IEntityTranslator
 * that a translator service can select through CanTranslate. Going to the aggregate, each object
 * present in the chain passes through EntityUtils.Clone, and a missing link leaves it and every
 * later link null. Going back, the objects held by the aggregate are wired onto the aggregate's
 * own LedgerEntry, which is changed in place and returned. Any other target and source pair throws
 * EntityTranslatorException.
 */
using System;
using System.Collections.Generic;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class ControlledMoneyTransactionTranslator : IEntityTranslator
    {
        /// <summary>
        /// Only declared types are checked here, while Translate tests the runtime source instance,
        /// so a null source passes this check but is rejected there with EntityTranslatorException.
        /// </summary>
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return (typeof(ControlledMoneyTransactionAggregate).IsAssignableFrom(targetType) && 
                        typeof(LedgerEntry).IsAssignableFrom(sourceType)) ||
                        (typeof(LedgerEntry).IsAssignableFrom(targetType) &&
                        typeof(ControlledMoneyTransactionAggregate).IsAssignableFrom(sourceType));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            if (typeof(ControlledMoneyTransactionAggregate).IsAssignableFrom(targetType) && 
                source is LedgerEntry)
            {
                LedgerEntry ledgerEntry = (LedgerEntry)source;

                // A ledger entry with no journal entry yields an aggregate with no journal entry,
                // transaction, payment or payment method.
                Transaction transaction = ledgerEntry.JournalEntry == null || ledgerEntry.JournalEntry.Transaction == null ? null : EntityUtils.Clone(
                            ledgerEntry.JournalEntry.Transaction);
                // Labels are taken from each TransactionLabels item in enumeration order and,
                // unlike the other parts, are not passed through EntityUtils.Clone.
                var lblist = new List<Label>();
                if (ledgerEntry.JournalEntry != null && ledgerEntry.JournalEntry.Transaction != null)
                {
                    foreach(var l in ledgerEntry.JournalEntry.Transaction.TransactionLabels)
                    {
                        lblist.Add(l.Label);
                    }
                }

                // The null checks short-circuit from the journal entry downward; for example, a
                // transaction with no payment gives null Payment and PaymentMethod while
                // JournalEntry and Transaction are still set.
                return new ControlledMoneyTransactionAggregate()
                {
                    LedgerEntry = EntityUtils.Clone(ledgerEntry),
                    JournalEntry = ledgerEntry.JournalEntry == null ? null : EntityUtils.Clone(ledgerEntry.JournalEntry),
                    Transaction = transaction,
                    Payment = ledgerEntry.JournalEntry == null || ledgerEntry.JournalEntry.Transaction == null || (ledgerEntry.JournalEntry.Transaction.Payment) == null ? null : EntityUtils.Clone(ledgerEntry.JournalEntry.Transaction.Payment),
                    PaymentMethod = ledgerEntry.JournalEntry == null || ledgerEntry.JournalEntry.Transaction == null || (ledgerEntry.JournalEntry.Transaction.Payment) == null || 
                                        (ledgerEntry.JournalEntry.Transaction.Payment.PaymentMethod) == null ? null 
                                        : EntityUtils.Clone(ledgerEntry.JournalEntry.Transaction.Payment.PaymentMethod),
                    TransactionLabels = lblist
                };
            }
            else if (typeof(LedgerEntry).IsAssignableFrom(targetType) &&
                        source is ControlledMoneyTransactionAggregate)
            {
                // The variable named ledgerEntry holds the aggregate, and tt is the aggregate's
                // own LedgerEntry object, so the returned entity is the same instance the
                // aggregate still references.
                ControlledMoneyTransactionAggregate ledgerEntry = (ControlledMoneyTransactionAggregate)source;
                var tt = ledgerEntry.LedgerEntry;
                tt.JournalEntry = ledgerEntry.JournalEntry;
                tt.JournalEntry.Transaction = ledgerEntry.Transaction;
                // Payment is set only when a transaction is present, and a null PaymentMethod in
                // the aggregate leaves whatever method the payment already holds.
                if (tt.JournalEntry.Transaction != null)
                {
                    tt.JournalEntry.Transaction.Payment = ledgerEntry.Payment;
                    if (ledgerEntry.PaymentMethod != null)
                    {
                        tt.JournalEntry.Transaction.Payment.PaymentMethod = ledgerEntry.PaymentMethod;
                    }
                }
                return tt;
            }
            else
            {
                throw new EntityTranslatorException("Not supported");
            }
            
        }

        /// <summary>
        /// The branches accept any target derived from the handled type but always build the base
        /// type, so this cast throws InvalidCastException when TTarget is such a derived type.
        /// </summary>
        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
