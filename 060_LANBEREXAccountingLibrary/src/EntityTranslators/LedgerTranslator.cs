/*
 * Converts a Ledger to and from a LedgerAggregate, carrying at most one matter and one supplier.
 * The forward direction picks the first matter and the first supplier and translates each through
 * the service. The reverse direction translates them back and appends them to the ledger
 * collection that matches. Unsupported targets throw EntityTranslatorException.
 */
using System;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class LedgerTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return (typeof(Ledger).IsAssignableFrom(targetType)
                && typeof(LedgerAggregate).IsAssignableFrom(sourceType))
                || (typeof(LedgerAggregate).IsAssignableFrom(targetType)
                && typeof(Ledger).IsAssignableFrom(sourceType));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return this.CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // Only the target type is tested, so the source must be a Ledger or the cast throws.
            if (typeof(LedgerAggregate).IsAssignableFrom(targetType))
            {
                var l = (Ledger)source;
                // Matters are searched in this order: office, trust, disbursement, trust interest.
                var ma = l.OfficeAccountingMatters
                    .Union(l.TrustAccountingMatters)
                    .Union(l.DisbursementAccountingMatters)
                    .Union(l.TrustInterestAccountingMatters)
                    .FirstOrDefault(); // assumes one-to-one matter ledger relationship

                var la = new LedgerAggregate
                {
                    Ledger = l.Clone()
                };

                // Any suppliers after the first are not carried into the aggregate.
                if (l.Suppliers.Any())
                {
                    la.Supplier = service.Translate<SupplierAggregate>(l.Suppliers.FirstOrDefault());
                }

                if (ma != null)
                {
                    la.Matter = service.Translate<AccountingMatterAggregate>(ma);
                }

                return la;
            }
            else if (typeof(Ledger).IsAssignableFrom(targetType))
            {
                // The source must be a LedgerAggregate for this cast to succeed.
                var la = (LedgerAggregate)source;
                var l = la.Ledger;

                if (la.Matter != null)
                {
                    var am = service.Translate<AccountingMatter>(la.Matter);

                    // The target collection is chosen by matching this ledger's ID against the
                    // matter's four ledger IDs in order, and the first match wins. For example, if
                    // the ledger ID equals only TrustLedgerID, the matter goes to
                    // TrustAccountingMatters. If nothing matches, the translated matter is
                    // discarded.
                    if (la.Matter.AccountingMatter.OfficeLedgerID == l.LedgerID)
                    {
                        l.OfficeAccountingMatters.Add(am);
                    }
                    else if (la.Matter.AccountingMatter.TrustLedgerID == l.LedgerID)
                    {
                        l.TrustAccountingMatters.Add(am);
                    }
                    else if (la.Matter.AccountingMatter.DisbursementLedgerID == l.LedgerID)
                    {
                        l.DisbursementAccountingMatters.Add(am);
                    }
                    else if (la.Matter.AccountingMatter.TrustInterestLedgerID == l.LedgerID)
                    {
                        l.TrustInterestAccountingMatters.Add(am);
                    }
                }

                if (la.Supplier != null)
                {
                    // Add appends the supplier, so suppliers already on the ledger remain.
                    l.Suppliers.Add(service.Translate<Supplier>(la.Supplier));
                }

                return l;
            }

            throw new EntityTranslatorException();
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)this.Translate(service, typeof(TTarget), source);
        }
    }
}
