/*
 * Payload of a purchase: supplier, invoice, due date, balance, line items and schedule lines. The
 * base event serializes it into EventData. LineItems is guaranteed to be a list after both
 * construction and deserialization, because the constructor and the OnDeserializing hook share
 * Initialize. ScheduleLineItems has no such guarantee. PurchaseLineItem holds one coded line of
 * the purchase, and ScheduleLineItem holds one dated amount with its account and tax code.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using LANBEREX.Accounting.Interface.Constants;

    [DataContract]
    public class PurchaseEventData
    {
        /// <summary>
        /// Ensures a new payload starts with an empty LineItems list rather than null.
        /// </summary>
        public PurchaseEventData()
        {
            Initialize();
        }

        [DataMember]
        public DateTime OriginalDate { get; set; }

        [DataMember]
        public long DivisionID { get; set; }

        [DataMember]
        public long JournalID { get; set; }

        [DataMember]
        public long SupplierID { get; set; }

        [DataMember]
        public string SupplierName { get; set; }

        [DataMember]
        public string SupplierAddress { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        [DataMember]
        public DateTime? DueDate { get; set; }

        [DataMember]
        public IList<PurchaseLineItem> LineItems { get; set; }

        [DataMember]
        public long? DisbursementSetID { get; set; }

        [DataMember]
        public decimal? Balance { get; set; }

        [DataMember]
        public DateTime? BalanceAsOf { get; set; }

        [DataMember]
        public string StorageId { get; set; }

        /// <summary>
        /// Unlike LineItems, this list is not initialized and stays null unless assigned or
        /// deserialized.
        /// </summary>
        [DataMember]
        public IList<ScheduleLineItem> ScheduleLineItems { get; set; }

        /// <summary>
        /// Deserialization may bypass the constructor. This hook runs before members are filled, so
        /// LineItems is an empty list when the data omits it and is replaced when the data contains
        /// it.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialize();
        }

        /// <summary>
        /// Single place that sets the default for LineItems, so the constructor and the
        /// deserialization path agree.
        /// </summary>
        private void Initialize()
        {
            LineItems = new List<PurchaseLineItem>();
        }
    }

    /// <summary>
    /// One line of a purchase. Its nullable IDs may each be left unset.
    /// </summary>
    [DataContract]
    public class PurchaseLineItem
    {
        [DataMember]
        public long? MatterID { get; set; }

        [DataMember]
        public BillingStatusType BillingStatus { get; set; }

        [DataMember]
        public long? AccountID { get; set; }

        [DataMember]
        public long? CostCentreID { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public decimal Tax { get; set; }

        [DataMember]
        public long TaxCodeID { get; set; }

        [DataMember]
        public long? DisbursementID { get; set; }

        [DataMember]
        public long BillingTaxCodeID { get; set; }

        [DataMember]
        public long? DivisionID { get; set; }

        [DataMember]
        public string Reference { get; set; }

        [DataMember]
        public long? BillingStageID { get; set; }

        [DataMember]
        public long? DisbursementCategoryID { get; set; }
    }

    /// <summary>
    /// One dated amount with its account and tax code. Tax is nullable and may be omitted.
    /// </summary>
    [DataContract]
    public class ScheduleLineItem
    {
        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime EndDate { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public decimal? Tax { get; set; }

        [DataMember]
        public string AllocatedTo { get; set; }

        [DataMember]
        public long AccountId { get; set; }

        [DataMember]
        public long TaxCode { get; set; }
    }
}
