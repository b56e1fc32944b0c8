/*
 * Payload of a controlled-money transaction: the ledger, the transaction type, the date, the
 * amount, the other party, the authoriser, the payment details and the labels. The base event
 * serializes it into the record's EventData. Its reference and array members stay null until
 * assigned, because it has no constructor.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using System;
    using System.Runtime.Serialization;

    using LANBEREX.Accounting.Interface.Constants;
    using LANBEREX.Accounting.Interface.DataTypes;

    public class ControlledMoneyTransactionEventData
    {
        [DataMember]
        public long ControlledMoneyLedgerID { get; set; }

        [DataMember]
        public ControlledMoneyTransactionType TransactionType { get; set; }

        [DataMember]
        public DateTime EntryDate { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public string OtherEntity { get; set; }

        [DataMember]
        public string OtherEntityAddress { get; set; }

        [DataMember]
        public string AuthorisedBy { get; set; }

        [DataMember]
        public PaymentData PaymentInfo { get; set; }

        /// <summary>
        /// Nullable, so the trust cash account may be absent.
        /// </summary>
        [DataMember]
        public long? TrustCashAccountID { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        /// <summary>
        /// Null until assigned; nothing initializes the array.
        /// </summary>
        [DataMember]
        public long[] LabelIDs { get; set; }

        [DataMember]
        public string StorageID { get; set; }
    }
}
