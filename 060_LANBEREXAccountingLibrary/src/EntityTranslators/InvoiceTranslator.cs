/*
 * Converts invoices in both directions between the domain Invoice and the InvoiceAggregate and
 * InvoiceSummary contract shapes. CanTranslate accepts four type pairs, and Translate chooses a
 * branch from the runtime source and the requested target. Matters, contacts, approvers, items and
 * child invoices are converted by calling back into the supplied IEntityTranslatorService. The
 * branches that build an Invoice fill in and return the Invoice already held by the source object.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.Accounting.Library.EntityTranslators {
    public class InvoiceTranslator : IEntityTranslator {
        public bool CanTranslate( Type targetType, Type sourceType ) {

            // Each pair is tested with IsAssignableFrom, so subclasses on either side also match.
            if( typeof( Invoice ).IsAssignableFrom( targetType ) &&
                typeof( InvoiceAggregate ).IsAssignableFrom( sourceType ) )
                return true;
            else if( typeof( InvoiceAggregate ).IsAssignableFrom( targetType ) &&
                typeof( Invoice ).IsAssignableFrom( sourceType ) )
                return true;
            else if( typeof( InvoiceSummary ).IsAssignableFrom( targetType ) &&
                typeof( Invoice ).IsAssignableFrom( sourceType ) )
                return true;
            else if( typeof( Invoice ).IsAssignableFrom( targetType ) &&
                typeof( InvoiceSummary ).IsAssignableFrom( sourceType ) )
                return true;
            else
                return false;
        }

        public bool CanTranslate<TTarget, TSource>() {
            return this.CanTranslate( typeof( TTarget ), typeof( TSource ) );
        }

        /// <summary>
        /// Branch order matters: the last branch checks only the target type, so any source that
        /// reaches it is cast directly to Invoice.
        /// </summary>
        public object Translate( IEntityTranslatorService service, Type targetType, object source ) {

            if( source is InvoiceAggregate && typeof( Invoice ).IsAssignableFrom( targetType ) ) {
                InvoiceAggregate ia = ( InvoiceAggregate )source;
                // The returned Invoice is the same instance the aggregate holds, so the aggregate
                // also sees every assignment below.
                Invoice iv = ia.Invoice;
                iv.Balance = ia.Balance;
                iv.AmountPaid = ia.AmountPaid;
                iv.UnpaidDisbursements = ia.UnpaidDisbursements;
                iv.UnpaidAnticipatedDisbursements = ia.UnpaidAnticipatedDisbursements;

                if( ia.Matter != null )
                    iv.Matter = service.Translate<Matter>( ia.Matter );

                if( ia.BillingContact != null )
                    iv.BillingEntity = service.Translate<Entity>( ia.BillingContact );

                if( ia.DraftApprover != null )
                    iv.DraftApprover = service.Translate<Employee>( ia.DraftApprover );

                if( ia.FinalApprover != null )
                    iv.FinalApprover = service.Translate<Employee>( ia.FinalApprover );

                if( ia.InvoiceItems != null ) {
                    // Assign fills the list with the top-level items only; their nested children
                    // are still inside each item's own InvoiceItems.
                    iv.InvoiceItems.Assign( ia.InvoiceItems.Select<InvoiceItemAggregate, InvoiceItem>( iag => service.Translate<InvoiceItem>( iag ) ) );
                    // Breadth-first flattening: the queue starts from a copy, so appending to
                    // iv.InvoiceItems during the walk is safe. Each child gets its
                    // ParentInvoiceItem and joins both the list and the queue, so a root R with
                    // child C and grandchild G ends up as R, C, G.
                    Queue<InvoiceItem> invQ = new Queue<InvoiceItem>( iv.InvoiceItems );

                    while( invQ.Count > 0 ) {
                        InvoiceItem ii = invQ.Dequeue();
                        foreach( InvoiceItem iinv in ii.InvoiceItems ) {
                            iinv.ParentInvoiceItem = ii;
                            iv.InvoiceItems.Add( iinv );
                            invQ.Enqueue( iinv );
                        }
                    }
                }

                if( ia.Billers != null ) {
                    // This runs after flattening, so nested items also get a FeeEarner.
                    // ToDictionary throws on duplicate EmployeeIDs, and the indexer throws
                    // KeyNotFoundException when a FeeEarnerID has no matching biller.
                    Dictionary<long, Employee> billers = ia.Billers.Select<EmployeeSimpleAggregate, Employee>( ea => service.Translate<Employee>( ea ) ).ToDictionary<Employee, long>( em => em.EmployeeID );

                    foreach( InvoiceItem ii in iv.InvoiceItems ) {
                        if( ii.FeeEarnerID.HasValue )
                            ii.FeeEarner = billers[ii.FeeEarnerID.Value];
                    }
                }

                if( ia.ChildInvoices != null )
                    iv.ChildInvoices.Assign( ia.ChildInvoices.Select<InvoiceSummary, Invoice>( ci => service.Translate<Invoice>( ci ) ) );

                return iv;

            } else if( source is InvoiceSummary && typeof( Invoice ).IsAssignableFrom( targetType ) ) {
                InvoiceSummary isum = ( InvoiceSummary )source;
                // As above, the summary's own Invoice instance is updated and returned.
                Invoice iv = isum.Invoice;

                if( isum.BillingEntity != null )
                    iv.BillingEntity = service.Translate<Entity>( isum.BillingEntity );

                if( isum.Approver != null )
                    iv.DraftApprover = service.Translate<Employee>( isum.Approver );

                if( isum.FinalApprover != null )
                    iv.FinalApprover = service.Translate<Employee>( isum.FinalApprover );

                // Unlike the other references in this branch, Matter is translated without a null
                // check.
                iv.Matter = service.Translate<Matter>( isum.Matter );
                iv.InvoiceNotes = isum.InvoiceNotes;

                return iv;

            } else if( source is Invoice && typeof( InvoiceAggregate ).IsAssignableFrom( targetType ) ) {
                Invoice iv = ( Invoice )source;

                // This runs on the caller's Invoice before cloning, so whatever it updates is also
                // carried into the aggregate's copy.
                iv.UpdateTotalAmount();

                // Only items with no ParentInvoiceItemID are listed, in OrderIndex order.
                // DebtorStageName is the name of the first plan stage whose OverdueDays equals
                // DebtorStageDays, or null when no stage matches. Null Balance and AmountPaid
                // become zero. Billers collects fee earners from every item, flattened or not, and
                // removes duplicates with Distinct.
                return new InvoiceAggregate {
                    Invoice = iv.Clone<Invoice>(),
                    BillingContact = iv.BillingEntity == null ? null : service.Translate<EntitySimpleAggregate>( iv.BillingEntity ),
                    DraftApprover = iv.DraftApprover == null ? null : service.Translate<EmployeeSimpleAggregate>( iv.DraftApprover ),
                    FinalApprover = iv.FinalApprover == null ? null : service.Translate<EmployeeSimpleAggregate>( iv.FinalApprover ),
                    DebtorPlanName = iv.DebtorPlan == null ? null : iv.DebtorPlan.PlanName,
                    DebtorStageName = iv.DebtorPlan == null ? null : iv.DebtorPlan.DebtorPlanStages.Where( st => st.OverdueDays == iv.DebtorStageDays ).Select( st => st.StageName ).FirstOrDefault(),
                    Matter = service.Translate<MatterAggregate>( iv.Matter ),
                    InvoiceItems = iv.InvoiceItems.Where( ii => !ii.ParentInvoiceItemID.HasValue ).OrderBy( ii => ii.OrderIndex ).Select( ii => service.Translate<InvoiceItemAggregate>( ii ) ).ToArray(),
                    Balance = iv.Balance.GetValueOrDefault(),
                    AmountPaid = iv.AmountPaid.GetValueOrDefault(),
                    UnpaidDisbursements = iv.UnpaidDisbursements,
                    UnpaidAnticipatedDisbursements = iv.UnpaidAnticipatedDisbursements,
                    Billers = iv.InvoiceItems.Where( ii => ii.FeeEarner != null ).Select( ii => ii.FeeEarner ).Distinct().Select( em => service.Translate<EmployeeSimpleAggregate>( em ) ).ToArray(),
                    ChildInvoices = iv.ChildInvoices.Select( civ => service.Translate<InvoiceSummary>( civ ) ).ToArray(),
                    DisbursementsPaid = iv.DisbursementsPaid
                };

            } else if( typeof( InvoiceSummary ).IsAssignableFrom( targetType ) ) {
                // This branch handles an InvoiceSummary target paired with any source not matched
                // above. Unlike the aggregate branch, the Invoice is placed in the summary
                // uncloned.
                Invoice iv = ( Invoice )source;

                return new InvoiceSummary {
                    Invoice = iv,
                    DebtorPlanName = iv.DebtorPlan == null ? null : iv.DebtorPlan.PlanName,
                    DebtorStageName = iv.DebtorPlan == null ? null : iv.DebtorPlan.DebtorPlanStages.Where( st => st.OverdueDays == iv.DebtorStageDays ).Select( st => st.StageName ).FirstOrDefault(),
                    Matter = service.Translate<MatterAggregate>( iv.Matter ),
                    BillingEntity = iv.BillingEntity == null ? null : service.Translate<EntitySimpleAggregate>( iv.BillingEntity ),
                    Approver = iv.DraftApprover == null ? null : service.Translate<EmployeeSimpleAggregate>( iv.DraftApprover ),
                    FinalApprover = iv.FinalApprover == null ? null : service.Translate<EmployeeSimpleAggregate>( iv.FinalApprover ),
                    InvoiceNotes = iv.InvoiceNotes
                };

            } else
                throw new EntityTranslatorException( "Entity type not supported" );
        }

        /// <summary>
        /// The cast throws InvalidCastException if the object returned by the untyped overload is
        /// not a TTarget.
        /// </summary>
        public TTarget Translate<TTarget>( IEntityTranslatorService service, object source ) {
            return ( TTarget )this.Translate( service, typeof( TTarget ), source );
        }
    }
}
