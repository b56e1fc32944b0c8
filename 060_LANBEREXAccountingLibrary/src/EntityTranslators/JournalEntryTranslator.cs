using System;
using System.Linq;

using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.Accounting.Library.EntityTranslators {
    /// <summary>
    /// Translates journal entries between the domain JournalEntry and the service forms
    /// JournalEntryAggregate, JournalEntrySimpleAggregate and AdjustmentEntryData.
    /// </summary>
    public class JournalEntryTranslator : IEntityTranslator {
        #region IEntityTranslator Members

        /// <summary>
        /// Determines whether the translator can translate between the specified source and target types.
        /// </summary>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="sourceType">Type of the source.</param>
        /// <returns>
        /// 	<c>true</c> if this instance [can translate] the specified target type; otherwise, <c>false</c>.
        /// </returns>
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            if( typeof( JournalEntry ).IsAssignableFrom( targetType ) &&
                typeof( JournalEntryAggregate ).IsAssignableFrom( sourceType) )
                return true;
            else if( typeof( JournalEntryAggregate ).IsAssignableFrom( targetType ) &&
                typeof( JournalEntry ).IsAssignableFrom( sourceType ) )
                return true;
            else if( typeof( JournalEntrySimpleAggregate ).IsAssignableFrom( targetType ) &&
                typeof( JournalEntry ).IsAssignableFrom( sourceType ) )
                return true;
            else if( typeof( JournalEntry ).IsAssignableFrom( targetType ) &&
                typeof( JournalEntrySimpleAggregate ).IsAssignableFrom( sourceType ) )
                return true;
            else if( typeof( AdjustmentEntryData ).IsAssignableFrom( targetType ) &&
                typeof( JournalEntry ).IsAssignableFrom( sourceType ) )
                return true;
            else
                return false;
        }

        /// <summary>
        /// Determines whether the translator can translate between the specified source and target types.
        /// </summary>
        /// <typeparam name="TTarget">The type of the target.</typeparam>
        /// <typeparam name="TSource">The type of the source.</typeparam>
        /// <returns>
        /// 	<c>true</c> if this instance [can translate] the specified target type; otherwise, <c>false</c>.
        /// </returns>
        public bool CanTranslate<TTarget, TSource>()
        {
            return this.CanTranslate(typeof(TTarget), typeof(TSource));
        }

        /// <summary>
        /// Translates the specified source object into an object of type specified
        /// by parameter <paramref name="targetType"/>.
        /// </summary>
        /// <param name="service">The translation service.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="source">The source.</param>
        /// <returns>A translated object.</returns>
        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // Inbound full aggregate: the embedded JournalEntry is mutated and returned.
            // Transaction is dereferenced to attach the payment, so a null Transaction throws
            // NullReferenceException.
            if (typeof(JournalEntry).IsAssignableFrom(targetType) &&
                source is JournalEntryAggregate)
            {
                JournalEntryAggregate jea = (JournalEntryAggregate)source;
                JournalEntry je = jea.JournalEntry;
                je.Transaction = jea.Transaction;
                // The payment rides on the transaction, not the entry, so it must be set after
                // Transaction is assigned; the aggregate's Payment is used as is, untranslated.
                je.Transaction.Payment = jea.Payment;
                je.Account = jea.Account;
                // LedgerEntries is dereferenced without a check, so the aggregate must carry an
                // array, possibly empty.
                je.LedgerEntries.Assign(jea.LedgerEntries.Select<LedgerEntryAggregate, LedgerEntry>(lea => service.Translate<LedgerEntry>(lea)));
                return je;
            }
            else if (typeof(JournalEntry).IsAssignableFrom(targetType) &&
                source is JournalEntrySimpleAggregate)
            {
                // The simple form carries a payment in its own aggregate type, so it is translated
                // back to Payment; a null Transaction still throws on the next line.
                JournalEntrySimpleAggregate jea = (JournalEntrySimpleAggregate)source;
                JournalEntry je = jea.JournalEntry;
                je.Transaction = jea.Transaction;
                je.Transaction.Payment = jea.Payment == null ? null : service.Translate<Payment>(jea.Payment);
                return je;
            }
            else if (typeof(JournalEntryAggregate).IsAssignableFrom(targetType))
            {
                // Outbound forms clone the entry, account, transaction and payment so the service
                // object does not share instances with the domain graph. Payment is taken from the
                // transaction and is null when either is missing.
                JournalEntry je = (JournalEntry)source;
            
                return new JournalEntryAggregate
                {
                    JournalEntry = je.Clone<JournalEntry>(),
                    Account = je.Account != null ? je.Account.Clone<Account>() : null,
                    Transaction = je.Transaction != null ? je.Transaction.Clone<Transaction>() : null,
                    Payment = je.Transaction == null || je.Transaction.Payment == null ? null : je.Transaction.Payment.Clone<Payment>(),
                    IsDebit = je.IsDebit,
                    LedgerEntries = je.LedgerEntries.Select(le => service.Translate<LedgerEntryAggregate>(le)).ToArray(),
                };
            }
            else if (typeof(JournalEntrySimpleAggregate).IsAssignableFrom(targetType))
            {
                // The simple form omits account and ledger entries and sends the payment as a
                // translated PaymentSimpleAggregate instead of a clone.
                JournalEntry je = (JournalEntry)source;

                return new JournalEntrySimpleAggregate
                {
                    JournalEntry = je.Clone<JournalEntry>(),
                    Transaction = je.Transaction != null ? je.Transaction.Clone<Transaction>() : null,
                    Payment = je.Transaction == null || je.Transaction.Payment == null ? null : service.Translate<PaymentSimpleAggregate>(je.Transaction.Payment),
                };
            }
            else if(typeof(AdjustmentEntryData).IsAssignableFrom(targetType))
            {
                // Same shape as the simple aggregate, built for adjustment entries.
                var je = (JournalEntry)source;
                return new AdjustmentEntryData
                {
                    JournalEntry = je.Clone<JournalEntry>(),
                    Transaction = je.Transaction != null ? je.Transaction.Clone<Transaction>() : null,
                    Payment = je.Transaction == null || je.Transaction.Payment == null ? null : service.Translate<PaymentSimpleAggregate>(je.Transaction.Payment),
                };
            }
            else
                throw new EntityTranslatorException("No translator for specified entity type");
        }

        /// <summary>
        /// Translates the specified source object into an object of type specified
        /// by parameter <typeparamref name="TTarget"/>.
        /// </summary>
        /// <typeparam name="TTarget">The type of the target.</typeparam>
        /// <param name="service">The translation service.</param>
        /// <param name="source">The source.</param>
        /// <returns>A translated object.</returns>
        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)this.Translate(service, typeof(TTarget), source);
        }

        #endregion
    }
}
