/*
 * Extends CallbackActionTarget<AccountingEvent> with a non-nullable journal ID, allocation
 * targets, a description, an optional entry date and payment method, an internal flag, a
 * transaction type, an optional division ID, an AccountingEvent and an optional scheduled job
 * Guid.
 */
using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;

namespace LANBEREX.SmartClient.Accounting
{
    public class RecordTransactionActionTarget : CallbackActionTarget<AccountingEvent>
    {
        /// <summary>
        /// Not nullable, so an unset journal reads as 0 rather than null.
        /// </summary>
        public long JournalID { get; set; }
        public IList<FormattedAllocationTarget> Allocations { get; set; }
        public string Description { get; set; }
        public DateTime? EntryDate { get; set; }
        public PaymentMethodType? PaymentMethodType { get; set; }
        public bool IsInternal { get; set; }
        public TransactionType TransactionType { get; set; }
        public long? DivisionID { get; set; }
        public AccountingEvent EventData { get; set; }
        public Guid? ScheduledJobID { get; set; }
    }
}
