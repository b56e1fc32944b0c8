/*
 * Describes an invoice request with a matter, three flags and a list of invoices to merge, and
 * holds data only.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting
{
    public class IssueInvoiceActionTarget
    {
        public FormattedMatter Matter { get; set; }
        public bool IsComposite { get; set; }
        public bool IsBlank { get; set; }
        public bool isDisbursementOnly { get; set; }
        /// <summary>
        /// Starts as null, and nothing in this class creates the list.
        /// </summary>
        public IList<FormattedInvoice> MergeInvoices { get; set; }
    }
}
