/*
 * Converts between a Reconciliation entity and the ReconciliationAggregate contract type, and
 * translates its journal entries one by one through the translator service. Translate only tests
 * whether the target is Reconciliation. Every other call is treated as entity-to-aggregate and
 * casts the source to Reconciliation, so this method never throws EntityTranslatorException.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using Unity;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class ReconciliationTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return (typeof(Reconciliation).IsAssignableFrom(targetType) && typeof(LANBEREX.WebService.ServiceContracts.DataTypes.ReconciliationAggregate).IsAssignableFrom(sourceType)) ||
                (typeof(LANBEREX.WebService.ServiceContracts.DataTypes.ReconciliationAggregate).IsAssignableFrom(targetType) && typeof(Reconciliation).IsAssignableFrom(sourceType));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            if (typeof(Reconciliation).IsAssignableFrom(targetType))
            {
                // Aggregate to entity reuses the Reconciliation from the aggregate and sets its
                // Journal and Account. When ReconciledEntries is null, the JournalEntries
                // collection is left as it is.
                var rc = (LANBEREX.WebService.ServiceContracts.DataTypes.ReconciliationAggregate)source;
                var reconciliation = rc.Reconciliation;
                reconciliation.Journal = rc.Journal;
                reconciliation.Account = rc.Account;
                if (rc.ReconciledEntries != null)
                {
                    reconciliation.JournalEntries.Assign(rc.ReconciledEntries.Select(re => service.Translate<JournalEntry>(re)));
                }

                return reconciliation;
            }
            // Entries are ordered by their transaction's TransactionDate before translation, so
            // the ReconciledEntries array comes out in date order. Each entry therefore needs its
            // Transaction loaded for the sort.
            var rec = (Reconciliation)source;
            return new LANBEREX.WebService.ServiceContracts.DataTypes.ReconciliationAggregate
            {
                Reconciliation = rec.Clone(),
                Account = rec.Account.Clone(),
                Journal = rec.Journal.Clone(),
                ReconciledEntries = rec.JournalEntries.OrderBy(je => je.Transaction.TransactionDate).Select(je => service.Translate<LANBEREX.WebService.ServiceContracts.DataTypes.JournalEntrySimpleAggregate>(je)).ToArray()
            };

        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
