/*
 * Extends CallbackActionTarget<AccountingEvent> with an AccountingEvent, a FormattedSupplier,
 * optional division and journal IDs and an optional scheduled job Guid, and holds data only.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;

namespace LANBEREX.SmartClient.Accounting
{
    public class RecordSupplierCreditActionTarget : CallbackActionTarget<AccountingEvent>
    {
        public AccountingEvent EventData { get; set; }
        public FormattedSupplier Supplier { get; set; }
        public long? DivisionID { get; set; }
        public long? JournalID { get; set; }
        public Guid? ScheduledJobID { get; set; }
    }
}
