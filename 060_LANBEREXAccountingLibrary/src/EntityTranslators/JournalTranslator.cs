/*
 * Converts between a Journal entity and a JournalAggregate in both directions. The
 * entity-to-aggregate direction goes through a cache obtained from the inherited CacheService and
 * keyed by JournalID. The cached aggregate is rebuilt only when it is missing or its timestamp
 * differs from the incoming journal's, and callers get a DeepClone of it. The aggregate-to-entity
 * direction writes the divisions, accounts and budgets back onto the Journal held by the aggregate
 * and returns that object. Any other pairing throws EntityTranslatorException.
 */
using System;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Library.Entity;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class JournalTranslator : BaseEntityTranslator, IEntityTranslator
    {
        /// <summary>
        /// True only for the Journal/JournalAggregate pair in either direction; IsAssignableFrom
        /// lets subclasses of either type match as well.
        /// </summary>
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return (typeof(Journal).IsAssignableFrom(targetType)
                && typeof(JournalAggregate).IsAssignableFrom(sourceType))
                || (typeof(JournalAggregate).IsAssignableFrom(targetType)
                && typeof(Journal).IsAssignableFrom(sourceType));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return this.CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            if (typeof(JournalAggregate).IsAssignableFrom(targetType)
                && source is Journal)
            {
                var journal = (Journal)source;

                // The cache is fetched under a fixed name, so every call shares the same entries,
                // keyed by JournalID.
                var cache = this.CacheService.GetCache<long, JournalAggregate>("LANBEREX.Accounting::Journal");

                using (this.CacheService.GetDependencyContext())
                {
                    // A null result means this journal has no cached aggregate yet.
                    var cacheEntry = cache[journal.JournalID];

                    // A changed journal, detected by a timestamp mismatch, replaces the stale
                    // entry; an unchanged one reuses the cached aggregate without rebuilding.
                    if (cacheEntry == null || !cacheEntry.Journal.Timestamp.TimestampEquals(journal.Timestamp))
                    {
                        var newJournal = journal.Clone();

                        // The source journal's division collections are set on the clone before
                        // the aggregate arrays below are built from them.
                        newJournal.OfficeAccountingDivisions = journal.OfficeAccountingDivisions;
                        newJournal.TrustAccountingDivisions = journal.TrustAccountingDivisions;

                        // Accounts flagged IsDeleted are dropped, so their JournalAccounts never
                        // reach the aggregate. Each JournalAccount is referenced as-is, while its
                        // Account and budgets are cloned.
                        cacheEntry = new JournalAggregate
                        {
                            Journal = newJournal,
                            OfficeAccountingDivisions = newJournal.OfficeAccountingDivisions.Select(d => d.Clone()).ToArray(),
                            TrustAccountingDivisions = newJournal.TrustAccountingDivisions.Select(d => d.Clone()).ToArray(),
                            JournalAccounts = journal.JournalAccounts
                                .Where(ja => !ja.Account.IsDeleted)
                                .Select(ja => new JournalAccountAggregate
                                {
                                    JournalAccount = ja,
                                    Account = ja.Account.Clone(),
                                    Budgets = ja.Account.AccountBudgets.Select(ab => ab.Clone()).ToList()
                                })
                                .ToArray()
                        };

                        cache.Add(cacheEntry.Journal.JournalID, cacheEntry);
                    }

                    // Callers receive a DeepClone of the entry, not the cached instance itself.
                    return cacheEntry.DeepClone();
                }
            }
            else if (typeof(Journal).IsAssignableFrom(targetType)
                && source is JournalAggregate)
            {
                var aggregate = (JournalAggregate)source;

                var journal = aggregate.Journal;

                // This mutates the Journal instance stored in the aggregate, so the returned
                // journal and the aggregate share it.
                journal.OfficeAccountingDivisions.Assign(aggregate.OfficeAccountingDivisions);
                journal.TrustAccountingDivisions.Assign(aggregate.TrustAccountingDivisions);

                foreach (var ja in aggregate.JournalAccounts)
                {
                    // Each JournalAccount gets the aggregate's Account, and that account's budgets
                    // are replaced with the aggregate's Budgets list.
                    ja.JournalAccount.Account = ja.Account;
                    ja.JournalAccount.Account.AccountBudgets.Assign(ja.Budgets);
                }

                // Only accounts present in the aggregate are assigned, so accounts filtered out as
                // deleted in the forward direction are not restored here.
                journal.JournalAccounts.Assign(aggregate.JournalAccounts.Select(jaa => jaa.JournalAccount));

                return journal;
            }
            else
            {
                // Reached when the target type is unsupported or the runtime source type does not
                // match the requested direction.
                throw new EntityTranslatorException();
            }
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)this.Translate(service, typeof(TTarget), source);
        }
    }
}
