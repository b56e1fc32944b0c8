/*
 * Converts a ChequeRequisition to and from two aggregate shapes. The simple aggregate carries the
 * matter, target disbursement and payment. The full aggregate also carries the requester,
 * approver, supplier and division. Nested entities are converted through the translator service
 * for the matter, disbursement, employee and supplier types. Going to an aggregate, the payment
 * method is flattened to a name and a missing payment becomes an empty Payment; going back, the
 * requisition stored in the aggregate is updated in place and returned.
 */
using System;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class ChequeRequisitionTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            // Four directed pairs, one in each direction for each aggregate shape.
            return (typeof(ChequeRequisition).IsAssignableFrom(targetType)
                    && typeof(ChequeRequisitionAggregate).IsAssignableFrom(sourceType)) ||
                   (typeof(ChequeRequisitionAggregate).IsAssignableFrom(targetType)
                    && typeof(ChequeRequisition).IsAssignableFrom(sourceType)) ||
                   (typeof(ChequeRequisition).IsAssignableFrom(targetType)
                    && typeof(ChequeRequisitionSimpleAggregate).IsAssignableFrom(sourceType)) ||
                    (typeof(ChequeRequisitionSimpleAggregate).IsAssignableFrom(targetType)
                     && typeof(ChequeRequisition).IsAssignableFrom(sourceType));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof (TTarget), typeof (TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // The two aggregate branches test only the target type and cast the source directly.
            // The simple aggregate is tried first, so a target type assignable to both would be
            // built in the simple form.
            if (typeof(ChequeRequisitionSimpleAggregate).IsAssignableFrom(targetType))
            {
                var s = (ChequeRequisition) source;
                var val = new ChequeRequisitionSimpleAggregate { ChequeRequisition = s };
                if (s.AccountingMatter != null)
                {
                    val.AccountingMatter = service.Translate<AccountingMatterAggregate>(s.AccountingMatter);
                }
                if (s.TargetDisbursement != null)
                {
                    val.TargetDisbursement = service.Translate<DisbursementAggregate>(s.TargetDisbursement);
                }
                // A non-null payment is shared with the aggregate, and its method name is copied
                // out by reading PaymentMethod, which therefore must be loaded. With no payment,
                // the aggregate gets a new empty Payment, so this branch never leaves Payment
                // null.
                if (s.Payment != null)
                {
                    val.Payment = s.Payment;
                    val.PaymentMethodName = s.Payment.PaymentMethod.PaymentMethodName;
                }
                else
                {
                    val.Payment = new Infrastructure.Domain.Payment();
                }
                return val;
            }

            if (typeof(ChequeRequisitionAggregate).IsAssignableFrom(targetType))
            {
                var s = (ChequeRequisition)source;
                // Requester is translated without a null check, while approver, supplier and
                // target disbursement become null when absent. The division is passed through
                // unchanged.
                var val = new ChequeRequisitionAggregate
                              {
                                  ChequeRequisition = s,
                                  Requester = service.Translate<EmployeeSimpleAggregate>(s.Requester),
                                  Approver = s.Approver != null ? service.Translate<EmployeeSimpleAggregate>(s.Approver) : null,
                                  TargetDivision = s.TargetDivision,
                                  Supplier = s.Supplier != null ? service.Translate<SupplierSimpleAggregate>(s.Supplier) : null,
                                  TargetDisbursement = s.TargetDisbursement != null ? service.Translate<DisbursementAggregate>(s.TargetDisbursement) : null                                  
                              };

                if (s.AccountingMatter != null)
                {
                    val.AccountingMatter = service.Translate<AccountingMatterAggregate>(s.AccountingMatter);
                }
                if (s.Payment != null)
                {
                    val.Payment = s.Payment;
                    val.PaymentMethodName = s.Payment.PaymentMethod.PaymentMethodName;
                }
                else
                {
                    val.Payment = new Infrastructure.Domain.Payment();
                }

                return val;
            }
            // Here both the target type and the source's runtime type are checked. The requisition
            // inside the aggregate is changed and returned rather than a new one being built.
            if (typeof (ChequeRequisition).IsAssignableFrom(targetType) && source is ChequeRequisitionSimpleAggregate)
            {
                var src = (ChequeRequisitionSimpleAggregate) source;
                var chequeRequisition = src.ChequeRequisition;

                // Members that are null in the aggregate leave the requisition's existing
                // references untouched instead of clearing them.
                if (src.AccountingMatter != null)
                {
                    chequeRequisition.AccountingMatter = service.Translate<AccountingMatter>(src.AccountingMatter);
                }
                if (src.TargetDisbursement != null)
                {
                    chequeRequisition.TargetDisbursement = service.Translate<Disbursement>(src.TargetDisbursement);
                }
                if (src.Payment != null)
                {
                    chequeRequisition.Payment = src.Payment;
                    // A blank name keeps whatever PaymentMethod the payment already has. Otherwise
                    // a new PaymentMethod is built from the payment's PaymentMethodID and the
                    // flattened name; for example ID 4 with a non-blank name gives a method object
                    // holding exactly those two values.
                    if (!string.IsNullOrWhiteSpace(src.PaymentMethodName))
                    {
                        chequeRequisition.Payment.PaymentMethod = new Infrastructure.Domain.PaymentMethod()
                        {
                            PaymentMethodID = src.Payment.PaymentMethodID,
                            PaymentMethodName = src.PaymentMethodName
                        };
                    }
                }
                return chequeRequisition;

            }
            if (typeof(ChequeRequisition).IsAssignableFrom(targetType) && source is ChequeRequisitionAggregate)
            {
                var src = (ChequeRequisitionAggregate)source;
                var chequeRequisition = src.ChequeRequisition;
                
                if (src.AccountingMatter != null)
                {
                    chequeRequisition.AccountingMatter = service.Translate<AccountingMatter>(src.AccountingMatter);
                }
                if (src.Requester != null)
                {
                    chequeRequisition.Requester = service.Translate<Employee>(src.Requester);
                }
                if (src.Approver != null)
                {
                    chequeRequisition.Approver = service.Translate<Employee>(src.Approver);
                }
                if (src.Supplier != null)
                {
                    chequeRequisition.Supplier = service.Translate<Supplier>(src.Supplier);
                }
                if (src.TargetDisbursement != null)
                {
                    chequeRequisition.TargetDisbursement = service.Translate<Disbursement>(src.TargetDisbursement);
                }
                if (src.Payment != null)
                {
                    chequeRequisition.Payment = src.Payment;
                    if (!string.IsNullOrWhiteSpace(src.PaymentMethodName))
                    {
                        chequeRequisition.Payment.PaymentMethod = new Infrastructure.Domain.PaymentMethod()
                                                                      {
                                                                          PaymentMethodID = src.Payment.PaymentMethodID,
                                                                          PaymentMethodName = src.PaymentMethodName
                                                                      };
                    }
                }
                // Unlike the other members, the division is copied even when null, so a null in
                // the aggregate clears it on the requisition.
                chequeRequisition.TargetDivision = src.TargetDivision;
                return chequeRequisition;
            }

            // Reached when the target is ChequeRequisition but the source is neither aggregate, or
            // for any other target type.
            throw new EntityTranslatorException("Translation not supported");
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget) Translate(service, typeof (TTarget), source);
        }
    }
}
