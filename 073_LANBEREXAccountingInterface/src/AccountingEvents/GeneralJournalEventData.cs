/*
 * Payload of a general journal event: journal, division, amount, tax report type, other party,
 * payment details and journal entry lines. The base event serializes it as a whole into EventData.
 * Because there is no constructor, the JournalEntries list and the Payment object are null until
 * the caller assigns them.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using LANBEREX.Accounting.Interface.Constants;
    using LANBEREX.Accounting.Interface.DataTypes;

    [DataContract]
    public class GeneralJournalEventData
    {
        [DataMember]
        public long JournalID { get; set; }

        [DataMember]
        public long? DivisionID { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public TaxReportType TaxReportType { get; set; }

        [DataMember]
        public string Memo { get; set; }

        [DataMember]
        public string OtherEntityName { get; set; }

        [DataMember]
        public long? OtherEntityID { get; set; }

        [DataMember]
        public PaymentData Payment { get; set; }

        /// <summary>
        /// Null until assigned; no constructor creates the list.
        /// </summary>
        [DataMember]
        public IList<JournalEntryData> JournalEntries { get; set; }

        /// <summary>
        /// Nullable, so the transaction type may be left unset.
        /// </summary>
        [DataMember]
        public TransactionType? TransactionType { get; set; }

        [DataMember]
        public bool TaxInclusive { get; set; }

        [DataMember]
        public string OtherEntityAddress { get; set; }

        [DataMember]
        public DateTime OriginalDate { get; set; }
    }
}
