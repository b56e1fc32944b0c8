/*
 * Extends CallbackActionTarget<AccountingEvent> with an AccountingEvent, an optional scheduled job
 * Guid, a matter, and optional division and journal IDs, holding data only.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;

namespace LANBEREX.SmartClient.Accounting
{
    public class RecordPurchaseActionTarget : CallbackActionTarget<AccountingEvent>
    {
        public AccountingEvent EventData { get; set; }
        public Guid? ScheduledJobID { get; set; }
        public FormattedMatter Matter { get; set; }
        /// <summary>
        /// This ID and the journal ID below both start as null.
        /// </summary>
        public long? DivisionID { get; set; }
        public long? JournalID { get; set; }
    }
}
