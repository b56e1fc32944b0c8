/*
 * Converts between a PaymentSlip entity and the PaymentSlipAggregate contract type in both
 * directions, and hands each contained payment to the translator service instead of mapping it
 * here. CanTranslate accepts only those two pairings. Translate picks a direction from the target
 * type alone and casts the source, so a source of the wrong type fails with an invalid cast unless
 * CanTranslate was checked first.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using Unity;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class PaymentSlipTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return typeof(PaymentSlipAggregate).IsAssignableFrom(targetType) && typeof(PaymentSlip).IsAssignableFrom(sourceType) ||
                typeof(PaymentSlip).IsAssignableFrom(targetType) && typeof(PaymentSlipAggregate).IsAssignableFrom(sourceType);
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // Entity to aggregate: the slip and its account are each passed through Clone(), and
            // every linked PaymentSlipPayment contributes its Payment, translated by the service,
            // to the Payments array.
            if (typeof(PaymentSlipAggregate).IsAssignableFrom(targetType))
            {
                var ps = (PaymentSlip)source;

                return new PaymentSlipAggregate
                {
                    PaymentSlip = ps.Clone(),
                    Account = ps.Account.Clone(),
                    Payments = ps.PaymentSlipPayments.Select(sp => service.Translate<LANBEREX.WebService.ServiceContracts.DataTypes.PaymentAggregate>(sp.Payment)).ToArray()
                };
            }
            if (typeof(PaymentSlip).IsAssignableFrom(targetType))
            {
                var ps = (PaymentSlipAggregate)source;

                // Aggregate to entity returns the PaymentSlip instance held by the aggregate
                // itself, after setting its Account and payment links from the aggregate.
                var paymentSlip = ps.PaymentSlip;
                paymentSlip.Account = ps.Account;

                // Each contract payment is translated back to a Payment and wrapped in a new
                // PaymentSlipPayment before the sequence is passed to Assign.
                paymentSlip.PaymentSlipPayments.Assign(ps.Payments.Select(pm => new PaymentSlipPayment { Payment = service.Translate<Payment>(pm) }));

                return paymentSlip;

            }
            throw new EntityTranslatorException("Not supported");
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
