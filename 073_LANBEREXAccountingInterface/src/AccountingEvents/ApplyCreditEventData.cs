/*
 * Payload of an applied credit, which the base event writes into and reads from the record's
 * EventData. The nullable IDs may be left unset.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using System.Runtime.Serialization;

    using LANBEREX.Accounting.Interface.Constants;

    [DataContract]
    public class ApplyCreditEventData
    {
        /// <summary>
        /// Null when the credit is not tied to an invoice.
        /// </summary>
        [DataMember]
        public long? InvoiceID { get; set; }

        [DataMember]
        public InvoiceItemType? InvoiceItemType { get; set; }

        [DataMember]
        public long? DisbursementID { get; set; }

        [DataMember]
        public bool FromCreditFunds { get; set; }

        [DataMember]
        public decimal Amount { get; set; }
    }
}
