/*
 * Payload shared by payment events: dates, division, journal, account, amount, other party,
 * payment details, allocations, prepayment schedule and links to disbursements or unallocated
 * entries. The base event serializes the whole object into EventData. No constructor is defined,
 * so the list and object members are null until assigned.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using LANBEREX.Accounting.Interface.DataTypes;

    [DataContract]
    public class PaymentEventData
    {
        [DataMember]
        public DateTime OriginalDate { get; set; }

        [DataMember]
        public long DivisionID { get; set; }

        [DataMember]
        public long JournalID { get; set; }

        [DataMember]
        public long AccountID { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public string OtherParty { get; set; }

        [DataMember]
        public string OtherEntityAddress { get; set; }

        [DataMember]
        public long? EntityID { get; set; }

        [DataMember]
        public PaymentData PaymentInfo { get; set; }

        [DataMember]
        public bool TaxInclusive { get; set; }

        /// <summary>
        /// Null until assigned; nothing creates the list.
        /// </summary>
        [DataMember]
        public IList<AllocationTarget> Allocations { get; set; }

        [DataMember]
        public IList<PrepaymentSchedule> ScheduleLineItems { get; set; }

        [DataMember]
        public long? DisbursementSetID { get; set; }

        /// <summary>
        /// Still a DataMember, so the value is read and written with the record even though it is
        /// obsolete.
        /// </summary>
        [DataMember]
        [Obsolete("Not used any more for unpresented cheques")]
        public bool PairReversal { get; set; }

        [DataMember]
        public string Memo { get; set; }

        /// <summary>
        /// Nullable, so it may be left unset when there is no unallocated entry.
        /// </summary>
        [DataMember]
        public long? UnallocatedEntryID { get; set; }

        [DataMember]
        public string StorageID { get; set; }

        [DataMember]
        public bool ExemptFromRestrictions { get; set; }
    }
}
