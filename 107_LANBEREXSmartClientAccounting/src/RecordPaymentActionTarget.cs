/*
 * Extends CallbackActionTarget<AccountingEvent> with division, matter, journal, disbursement and
 * cash account entities, an optional unallocated entry ID, an AccountingEvent, an optional
 * scheduled job Guid, a list of disbursement set IDs and a modify flag. It holds data only and
 * checks no combination of these values.
 */
using System;
using System.Collections.Generic;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;

namespace LANBEREX.SmartClient.Accounting
{
    public class RecordPaymentActionTarget : CallbackActionTarget<AccountingEvent>
    {
        public FormattedAccountingDivision Division { get; set; }
        public FormattedMatter Matter { get; set; }

        public FormattedJournal Journal { get; set; }
        public FormattedDisbursement Disbursement { get; set; }
        public FormattedAccount CashAccount { get; set; }

        public long? UnallocatedEntryID { get; set; }

        public AccountingEvent EventData { get; set; }

        public Guid? ScheduledJobID { get; set; }

        public IList<long> DisbursementSetIDs { get; set; }

        /// <summary>
        /// A new instance starts as false.
        /// </summary>
        public bool ModifyEvent { get; set; }
    }
}
