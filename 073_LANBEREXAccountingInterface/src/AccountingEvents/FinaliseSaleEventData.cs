/*
 * Payload for finalising a sale: the invoice and its optional dates.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class FinaliseSaleEventData
    {
        [DataMember]
        public long InvoiceID { get; set; }

        /// <summary>
        /// Nullable, so either date may be left unset.
        /// </summary>
        [DataMember]
        public DateTime? InvoiceDate { get; set; }

        [DataMember]
        public DateTime? DueDate { get; set; }
    }
}
