/*
 * Holds a list of invoices, an optional split parent invoice ID and an in-place edit flag.
 */
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.Accounting
{
    public class OpenInvoiceTarget
    {
        public long? SplitParentInvoiceID { get; set; }
        public IList<FormattedInvoice> Invoices { get; set; }
        public bool InPlaceEdit { get; set; }
    }
}
