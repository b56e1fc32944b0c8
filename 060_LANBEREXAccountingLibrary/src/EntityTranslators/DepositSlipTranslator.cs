/*
 * Converts a DepositSlip entity to and from two aggregate shapes: a simple one whose payments are
 * PaymentAggregate values, and a full one whose payments are PaymentDetails carrying ledger entry
 * data. Payments are converted by calling back into the IEntityTranslatorService, so whichever
 * translators it holds for Payment, PaymentAggregate, Transaction and ledger entries decide those
 * parts. Toward the aggregates, the slip, account and transaction pass through EntityUtils.Clone.
 * Toward the entity, the aggregate's DepositSlip object is updated in place and returned.
 * Unsupported pairs throw EntityTranslatorException.
 */
using System;
using System.Linq;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class DepositSlipTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return (typeof(DepositSlipSimpleAggregate).IsAssignableFrom(targetType) &&
                        typeof(DepositSlip).IsAssignableFrom(sourceType)) ||
                    (typeof(DepositSlip).IsAssignableFrom(targetType) &&
                        typeof(DepositSlipSimpleAggregate).IsAssignableFrom(sourceType)) ||
                    (typeof(DepositSlipAggregate).IsAssignableFrom(targetType) &&
                        typeof(DepositSlip).IsAssignableFrom(sourceType)) ||
                    (typeof(DepositSlip).IsAssignableFrom(targetType) &&
                        typeof(DepositSlipAggregate).IsAssignableFrom(sourceType));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // Branches are tried in order, so a target type assignable to both aggregate types
            // would be handled by this first branch.
            if (typeof(DepositSlipSimpleAggregate).IsAssignableFrom(targetType) &&
                source is DepositSlip)
            {
                DepositSlip entity = (DepositSlip)source;

                DepositSlipSimpleAggregate data = new DepositSlipSimpleAggregate()
                {
                    DepositSlip = EntityUtils.Clone(entity),
                    Account = EntityUtils.Clone(entity.Account),
                    Transaction = EntityUtils.Clone(entity.Transaction),
                    Payments = entity.DepositSlipPayments.Select(sp => service.Translate<PaymentAggregate>(sp.Payment)).ToArray()
                };
                return data;
            }
            else if (typeof(DepositSlip).IsAssignableFrom(targetType) && source is DepositSlipSimpleAggregate)
            {
                DepositSlipSimpleAggregate data = (DepositSlipSimpleAggregate)source;

                DepositSlip entity = data.DepositSlip;
                entity.Account = data.Account;
                entity.Transaction = data.Transaction;

                // Each payment aggregate becomes a new DepositSlipPayment wrapping the Payment the
                // service returns, and the resulting sequence is passed to Assign on the slip's
                // collection.
                entity.DepositSlipPayments.Assign(data.Payments.Select(pm => new DepositSlipPayment()
                {
                    Payment = service.Translate<Payment>(pm)
                }));

                return entity;
            }
            else if (typeof(DepositSlipAggregate).IsAssignableFrom(targetType) && source is DepositSlip)
            {
                DepositSlip entity = (DepositSlip)source;

                DepositSlipAggregate data = new DepositSlipAggregate()
                {
                    DepositSlip = EntityUtils.Clone(entity),
                    Account = EntityUtils.Clone(entity.Account),
                    Transaction = EntityUtils.Clone(entity.Transaction),
                    Payments = entity.DepositSlipPayments.Select(sp =>
                    {
                        PaymentAggregate pm = service.Translate<PaymentAggregate>(sp.Payment);
                        // The payment's transaction is turned back into a Transaction entity only
                        // to reach its ledger entries.
                        Transaction t = service.Translate<Transaction>(pm.Transaction);

                        return new PaymentDetails()
                        {
                            Payment = pm.Payment,
                            PaymentMethod = pm.PaymentMethod,
                            Transaction = pm.Transaction,

                            LedgerEntries = t.LedgerEntries.Union(t.JournalEntries.SelectMany(je => je.LedgerEntries))
                                .Select(le => service.Translate<WebService.ServiceContracts.DataTypes.Accounting.Reports.LedgerEntryData>(le)).ToArray()
                        };
                    }).ToArray()
                };

                return data;
            }
            else if (typeof(DepositSlip).IsAssignableFrom(targetType) && source is DepositSlipAggregate)
            {
                DepositSlipAggregate data = (DepositSlipAggregate)source;

                DepositSlip entity = data.DepositSlip;
                entity.Account = data.Account;
                entity.Transaction = data.Transaction;

                // The PaymentAggregate rebuilt here uses only Payment, PaymentMethod and
                // Transaction from each PaymentDetails, and its LedgerEntries are not read.
                entity.DepositSlipPayments.Assign(data.Payments.Select(pm => new DepositSlipPayment()
                {
                    Payment = service.Translate<Payment>(new PaymentAggregate()
                    {
                        Payment = pm.Payment,
                        PaymentMethod = pm.PaymentMethod,
                        Transaction = pm.Transaction
                    })
                }));

                return entity;
            }
            else
            {
                throw new EntityTranslatorException("Not supported");
            }

        }

        /// <summary>
        /// This casts the result of the non-generic overload, so unsupported pairs fail the same
        /// way there.
        /// </summary>
        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
