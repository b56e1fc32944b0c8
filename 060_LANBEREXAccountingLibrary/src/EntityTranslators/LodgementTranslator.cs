/*
 * Converts between a Lodgement and a LodgementAggregate. The forward direction keeps the Lodgement
 * by reference and translates its payment and three optional employees through the service. It
 * also copies the payment method name into a flat field. The reverse direction writes those parts
 * back onto the aggregate's Lodgement and rebuilds the PaymentMethod from the flat fields.
 * Unsupported pairs throw EntityTranslatorException.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class LodgementTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return typeof(Lodgement).IsAssignableFrom(targetType)
                && typeof(LodgementAggregate).IsAssignableFrom(sourceType)
                || typeof(LodgementAggregate).IsAssignableFrom(targetType)
                && typeof(Lodgement).IsAssignableFrom(sourceType);
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return this.CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // Only the target type is tested, so the source must be a Lodgement or the cast
            // throws.
            if (typeof(LodgementAggregate).IsAssignableFrom(targetType))
            {
                var l = (Lodgement)source;

                var la = new LodgementAggregate
                {
                    Lodgement = l,
                    Payment = service.Translate<PaymentData>(l.Payment)
                };

                // When a payment is present, its PaymentMethod must be non-null, since the name is
                // read without a check.
                if (l.Payment != null)
                { 
                    la.PaymentMethodName = l.Payment.PaymentMethod.PaymentMethodName;
                }
                
                // Each employee is translated independently and left null when absent.
                if (l.ReceivedBy != null)
                { 
                    la.ReceivedBy = service.Translate<LANBEREX.WebService.ServiceContracts.DataTypes.EmployeeSimpleAggregate>(l.ReceivedBy);
                }

                if (l.LodgedBy != null)
                {
                    la.LodgedBy = service.Translate<LANBEREX.WebService.ServiceContracts.DataTypes.EmployeeSimpleAggregate>(l.LodgedBy);
                }

                if (l.ProcessedBy != null)
                { 
                    la.ProcessedBy = service.Translate<LANBEREX.WebService.ServiceContracts.DataTypes.EmployeeSimpleAggregate>(l.ProcessedBy);
                }

                return la;
            }
            else if (typeof(Lodgement).IsAssignableFrom(targetType)
                && source is LodgementAggregate)
            {
                var la = (LodgementAggregate)source;
                // Changes are applied to the aggregate's own Lodgement instance, which is the
                // object returned.
                var l = la.Lodgement;

                if (la.Payment != null)
                {
                    l.Payment = service.Translate<Payment>(la.Payment);

                    // The PaymentMethod is rebuilt only when a name is present. Its ID and type
                    // come from the PaymentData, and PaymentMethodType must have a value, because
                    // Nullable.Value throws InvalidOperationException otherwise.
                    if( !String.IsNullOrWhiteSpace(la.PaymentMethodName) )
                    {
                        l.Payment.PaymentMethod = new PaymentMethod
                        {
                            PaymentMethodID = la.Payment.PaymentMethodID,
                            PaymentMethodName = la.PaymentMethodName,
                            PaymentMethodType = la.Payment.PaymentMethodType.Value
                        };
                    }
                }

                if (la.ReceivedBy != null)
                {
                    l.ReceivedBy = service.Translate<Employee>(la.ReceivedBy);
                }

                if (la.LodgedBy != null)
                {
                    l.LodgedBy = service.Translate<Employee>(la.LodgedBy);
                }

                if (la.ProcessedBy != null)
                { 
                    l.ProcessedBy = service.Translate<Employee>(la.ProcessedBy);
                }

                return l;
            }

            // Reached for an unsupported target, or a Lodgement target whose source is not a
            // LodgementAggregate.
            throw new EntityTranslatorException("Translation not supported");
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)this.Translate(service, typeof(TTarget), source);
        }
    }
}
