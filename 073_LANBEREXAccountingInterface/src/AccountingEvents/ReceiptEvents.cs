/*
 * Defines the receipt event base and the data a receipt carries. ReceiptEvent is abstract with a
 * protected constructor, so each concrete receipt, such as TrustReceiptEvent, picks its own
 * AccountingEventType and has ReceiptEventData as its payload. Only the properties marked
 * DataMember are serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    public abstract class ReceiptEvent : AccountingEvent<ReceiptEventData>
    {
        protected ReceiptEvent(AccountingEventType eventType) : base(eventType)
        {            
        }

    }

    [DataContract]
    public class ReceiptEventData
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
        public long? OtherEntityID { get; set; }

        [DataMember]
        public PaymentData PaymentInfo { get; set; }

        /// <summary>
        /// Allocations and PaymentInfo are reference types and stay null unless a caller sets them.
        /// </summary>
        [DataMember]
        public IList<AllocationTarget> Allocations { get; set; }

        [DataMember]
        public bool TaxInclusive { get; set; }

        [DataMember]
        public long? UnallocatedEntryID { get; set; }

        [DataMember]
        public string StorageID { get; set; }

        /// <summary>
        /// A nullable bool has three states, so an unset value can be told apart from false.
        /// </summary>
        [DataMember]
        public bool? ReceiptAtNet { get; set; }
    }


}
