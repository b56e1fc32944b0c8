/*
 * Translates invoice data between service contracts and formatted client entities. InvoiceSummary
 * becomes a FormattedInvoice or FormattedInvoiceSummary, InvoiceAggregate becomes a
 * FormattedInvoice with tax expressions and item details, and FormattedInvoiceItem becomes a
 * SaleLineItem. The aggregate path walks the invoice item tree recursively, pairing UI items with
 * aggregate items by position and resolving source matters through BusinessClientService. The sale
 * line path walks the item tree breadth-first with a queue to copy source matter and invoice IDs.
 * Both services are injected by the container and are needed before Translate runs.
 */
using System;
using System.Linq;

using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;

using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting.EntityTranslators
{
    public class FormattedInvoiceTranslator : IEntityTranslator
    {
        [ServiceDependency]
        public IAccountingClientService AccountingClientService
        {
            get;
            set;
        }

        [ServiceDependency]
        public IBusinessCoreClientService BusinessClientService
        {
            get;
            set;
        }

        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return (targetType == typeof(FormattedInvoice) && sourceType == typeof(InvoiceSummary))
                   || (targetType == typeof(FormattedInvoice) && sourceType == typeof(InvoiceAggregate))
                   || (targetType == typeof(FormattedInvoiceSummary) && sourceType == typeof(InvoiceSummary))
                   || (targetType == typeof(SaleLineItem) && sourceType == typeof(FormattedInvoiceItem));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return this.CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // Fetched on every call, including branches that never read it, so each translation
            // costs one config request. An unsupported pair still makes this call before it
            // throws.
            var accountingConfig = this.AccountingClientService.GetAccountingConfig();

            if (targetType == typeof(FormattedInvoice) && source is InvoiceSummary)
            {
                var invSummary = (InvoiceSummary)source;
                // The whole summary is passed to the translator service, while Balance and
                // AmountPaid are read from its nested Invoice, which must therefore be non-null.
                var formattedInvoice = new FormattedInvoice(service.Translate<Invoice>(source))
                                        {
                                            Balance = invSummary.Invoice.Balance,
                                            AmountPaid = invSummary.Invoice.AmountPaid
                                        };
                formattedInvoice.InvoiceNotes = invSummary.InvoiceNotes;

                return formattedInvoice;
            }
            else if (targetType == typeof(FormattedInvoiceSummary) && source is InvoiceSummary)
            {
                var invSummary = (InvoiceSummary)source;
                var uiInvoiceSummary = new FormattedInvoiceSummary(invSummary)
                                           {
                                               Matter = new FormattedMatter(service.Translate<Matter>(invSummary.Matter))
                                           };

                return uiInvoiceSummary;
            }
            else if (targetType == typeof(FormattedInvoice) && source is InvoiceAggregate)
            {
                var ag = (InvoiceAggregate)source;
                var invoice = service.Translate<Invoice>(source);

                // get appropriate tax expressions
                var taxDefs = this.AccountingClientService.FindTaxCodeDefinitions();
                // Both expressions are built once from the same tax code definitions and the
                // CalculateTaxOnTotal setting. They are then shared by the parent invoice and
                // every child invoice.
                var taxExpr = LANBEREX.Accounting.Library.Expressions.AccountingExpressions.Tax(
                    taxDefs,
                    accountingConfig.CalculateTaxOnTotal);
                var taxComponentExpr = LANBEREX.Accounting.Library.Expressions.AccountingExpressions.TaxComponent(
                    taxDefs,
                    accountingConfig.CalculateTaxOnTotal);

                // invoice.ChildInvoices must be non-null because Select is applied to it directly.
                // Each child becomes its own FormattedInvoice that reuses the two tax expressions.
                var uiInvoice =
                    new FormattedInvoice(invoice)
                        {
                            MatterAccountSummary =
                                ag.AccountSummary != null ? new UIMatterAccountSummary(ag.AccountSummary) : null,
                            AmountPaid = ag.AmountPaid,
                            Balance = ag.Balance,
                            TaxExpression = taxExpr,
                            TaxComponentExpression = taxComponentExpr,
                            ChildInvoices = invoice.ChildInvoices
                                .Select(civ => new FormattedInvoice(civ) { TaxExpression = taxExpr, TaxComponentExpression = taxComponentExpr })
                                .ToArray(),
                            PendingFees = ag.PendingFees
                        };

                // Copies per-item data from the aggregate onto the already-built RootInvoiceItems,
                // matched by position.
                SetPropsForListOfInvoiceItemAggregate(uiInvoice.RootInvoiceItems, ag.InvoiceItems);
                return uiInvoice;
            }
            else if (targetType == typeof(SaleLineItem) && source is FormattedInvoiceItem)
            {
                var formattedInvoiceItem = (FormattedInvoiceItem)source;
                // Only the inner item goes through the translator service. The display name and
                // source IDs come from the formatted wrapper.
                var saleLineItem = service.Translate<SaleLineItem>(formattedInvoiceItem.Inner);
                saleLineItem.WorkItemTypeName = formattedInvoiceItem.ItemTypeDisplayName;
                // Each queued pair holds a formatted item and its matching sale line item. The
                // loop copies SourceMatterID and SourceInvoiceID one tree level at a time.
                var queue = new System.Collections.Generic.Queue<Tuple<FormattedInvoiceItem, SaleLineItem>>();
                queue.Enqueue(Tuple.Create(formattedInvoiceItem, saleLineItem));
                while (queue.Count > 0)
                {
                    var tup = queue.Dequeue();
                    tup.Item2.SourceMatterID = tup.Item1.SourceMatterID;
                    tup.Item2.SourceInvoiceID = tup.Item1.SourceInvoiceID;
                    if (null != tup.Item2.SubItems)
                    {
                        // Children are descended into only when both sides have the same number of
                        // sub-items, and they are then paired by position. For example, 2 invoice
                        // items against 2 sub-items enqueues both pairs, while 2 against 3
                        // enqueues neither. In the mismatched case, that subtree keeps whatever
                        // IDs the service translation gave it.
                        if (tup.Item1.InvoiceItems.Count == tup.Item2.SubItems.Count)
                        {
                            foreach (var i in tup.Item2.SubItems.Zip(tup.Item1.InvoiceItems, (sli, ii) => Tuple.Create(ii, sli)))
                            {
                                queue.Enqueue(i);
                            }
                        }
                    }
                }

                return saleLineItem;
            }

            // Any other target and source combination ends here, for example a
            // FormattedInvoiceSummary requested from an InvoiceAggregate.
            throw new EntityTranslatorException();
        }

        /// <summary>
        /// Zip pairs items by index and stops at the shorter list, so extra items on either side
        /// are skipped. dataItems must not be null, because Zip rejects a null sequence. ToArray
        /// forces the lazy Zip to run, and the selector returns null only because Zip needs a
        /// result. Recursion through SetInvoiceItemAggregateProps covers the whole tree.
        /// </summary>
        private void SetPropsForListOfInvoiceItemAggregate(
            InvoiceItemBindingList uiItems,
            InvoiceItemAggregate[] dataItems)
        {
            uiItems.Zip(
                dataItems,
                (a, b) =>
                    {
                        SetInvoiceItemAggregateProps(a, b);
                        return (object)null;
                    }).ToArray();
        }

        /// <summary>
        /// Makes one GetMatterByID call for each item that has a SourceMatterID. SourceInvoiceID is
        /// copied only when present, so an existing value is not overwritten with null. The method
        /// then recurses into the child items.
        /// </summary>
        private void SetInvoiceItemAggregateProps(FormattedInvoiceItem fii, InvoiceItemAggregate ag)
        {
            if (ag.SourceMatterID.HasValue)
            {
                var matter = this.BusinessClientService.GetMatterByID(ag.SourceMatterID.Value);
                fii.SourceMatter = matter;
            }

            if (ag.SourceInvoiceID.HasValue)
            {
                fii.SourceInvoiceID = ag.SourceInvoiceID;
            }

            SetPropsForListOfInvoiceItemAggregate(fii.InvoiceItems, ag.ChildItems);
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
