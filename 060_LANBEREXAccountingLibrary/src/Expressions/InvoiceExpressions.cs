using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.DataTypes;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace LANBEREX.Accounting.Library.Expressions
{
    /// <summary>
    /// <see cref="Expression"/>s associated with Invoices.  These are stored here to provide a set of reusable <see cref="T:System.Func"/>s
    /// that can seperate the calculations from whatever type of object is being passed in and simplify the process of recalculating the amounts on an 
    /// <see cref="Invoice"/> based on changes.
    /// </summary>
    public static class InvoiceExpressions
    {
        /// <summary>
        /// Returns a <see cref="Func&lt;IEnumerable&lt;InvoiceItem&gt;, Amount&gt;"/> that maps the <see cref="InvoiceItem.LineTotal"/> and 
        /// <see cref="InvoiceItem.Tax"/> properties respectively.  If there are no <see cref="InvoiceItem"/> in the given collection then
        /// the returned <see cref="Amount"/> will be <see cref="Amount.ZERO"/>.
        /// </summary>
        public static Expression<Func<IEnumerable<InvoiceItem>, Amount>> InvoiceItemSetTotal() =>
            items =>
                items.Count() == 0 ?
                    new Amount(decimal.Zero, decimal.Zero) :
                    new Amount(items.Sum(ii => ii.LineTotal), items.Sum(ii => ii.Tax));

        /// <summary>
        /// Returns a <see cref="Func&lt;Invoice, InvoiceItemType, bool, decimal&gt;"/> that filters <see cref="Invoice.RootInvoiceItems"/> on 
        /// <see cref="InvoiceItemType"/> and whether there is a <see cref="InvoiceItem.Tax"/> present or not and returns the total of the 
        /// <see cref="InvoiceItem.LineTotal"/> properties respectively.  If nothing is passed into the item then 0 or decimal.Zero will
        /// be returned.
        /// </summary>
        public static Expression<Func<Invoice, InvoiceItemType, bool, decimal>> InvoiceCategorisedTotal() =>
            (iv, itemType, hasTax) =>
            iv.RootInvoiceItems
              .Where(ii => ii.ItemType == (short)itemType &&
                           (hasTax && ii.Tax != decimal.Zero || !hasTax && ii.Tax == decimal.Zero))
              .Sum(ii => (decimal?)ii.LineTotal) ?? decimal.Zero;

        /// <summary>
        /// Returns a <see cref="Func&lt;Invoice, InvoiceItemType, decimal&gt;"/> that filters <see cref="Invoice.RootInvoiceItems"/> on 
        /// <see cref="InvoiceItemType"/> and returns the total of the 
        /// <see cref="InvoiceItem.Tax"/> properties respectively.  If nothing is passed into the item then 0 or decimal.Zero will
        /// be returned.
        /// </summary>
        public static Expression<Func<Invoice, InvoiceItemType, decimal>> InvoiceCategorisedTotalTax() =>
            (iv, itemType) =>
            iv.RootInvoiceItems
              .Where(ii => ii.ItemType == (int)(short)itemType)
              .Sum(ii => (decimal?)ii.Tax) ?? decimal.Zero;

        /// <summary>
        /// Only items with no ParentInvoiceItemID are summed, so tax on child items is left out of
        /// the invoice total.
        /// </summary>
        public static Expression<Func<Invoice, decimal>> InvoiceTaxTotal() =>
            iv => iv.InvoiceItems.Where(ii => ii.ParentInvoiceItemID == null).Sum(ii => (decimal?)ii.Tax) ?? decimal.Zero;

        /// <summary>
        /// Debit entries add their Amount and credit entries subtract it: a debit of 100 and a
        /// credit of 30 give a balance of 70. The nullable cast lets the database return NULL for
        /// an invoice with no ledger entries, which the ?? turns into zero.
        /// </summary>
        public static Expression<Func<Invoice, decimal>> InvoiceBalance() =>
            iv => iv.LedgerEntries.Sum(le => ((decimal?)(le.IsDebit ? 1 : -1) * le.Amount)) ?? decimal.Zero;

        /// <summary>
        /// The summed LineTotal is negated, so line totals of -5 and -10 give 15. All items with
        /// ItemType 3 count here, child items included, and none at all gives zero.
        /// </summary>
        public static Expression<Func<Invoice, decimal>> DiscountGiven() =>
            iv => -(iv.InvoiceItems.Where(ii => ii.ItemType == (short)InvoiceItemType.Discount).Sum(ii => (decimal?)ii.LineTotal) ?? decimal.Zero);

        /// <summary>
        /// This uses the same ItemType filter and sign flip as DiscountGiven, applied to Tax, so
        /// tax of -1.50 on the matching items gives 1.50.
        /// </summary>
        public static Expression<Func<Invoice, decimal>> DiscountGivenTax() =>
            iv => -(iv.InvoiceItems.Where(ii => ii.ItemType == (short)InvoiceItemType.Discount).Sum(ii => (decimal?)ii.Tax) ?? decimal.Zero);
    }
}
