/*
 * Extends CallbackActionTarget<AccountingEvent> with an optional division ID, a matter, a list of
 * invoices, journal, disbursement and cash account entities, an AccountingEvent, an optional
 * unallocated entry ID and a modify flag.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;

namespace LANBEREX.SmartClient.Accounting
{
    public class RecordReceiptActionTarget : CallbackActionTarget<AccountingEvent>
    {
        public long? DivisionID { get; set; }

        public FormattedMatter Matter { get; set; }
        /// <summary>
        /// Null on a new instance, and nothing in this class creates the list.
        /// </summary>
        public IList<FormattedInvoice> Invoices { get; set; }

        public FormattedJournal Journal { get; set; }
        public FormattedDisbursement Disbursement { get; set; }
        public FormattedAccount CashAccount { get; set; }

        public AccountingEvent EventData { get; set; }

        public long? UnallocatedEntryID { get; set; }

        public bool ModifyEvent { get; set; }
    }
}
