/*
 * Serializable record of one bank-feed transaction, holding account references, amount, date,
 * payment details, a bank transaction identifier, a matched journal entry and audit fields. Every
 * member is a plain auto-property. Initialise is empty but is still called from the constructor
 * and before deserialization, so any set-up placed there applies to both constructed and
 * deserialized instances.
 */
using System;
using System.Runtime.Serialization;

#region Legal.Infrastructure.Domain

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class BankFeedUnmatched : EntityBase
    {
        public BankFeedUnmatched()
        {
            Initialise();
        }

        /// <summary>
        /// Called by WCF Deserialiser when an object is created from data being read from serialised data.
        /// </summary>
        /// <param name="sc">The StreamingContext of the operation.</param>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            // DataContractSerializer builds instances without running the constructor, so on
            // deserialized objects only this hook runs Initialise.
            Initialise();
        }

        /// <summary>
        /// Called from constructor and WCF Deserialisation OnDeserializing method to initialise collection properties and anything else that needs to be set up.
        /// </summary>
        private void Initialise()
        {

        }

        #region Properties (27) 

        [DataMember]
        public long BankFeedUnmatchedID
        { get; set; }

        /// <summary>
        /// This is nullable, unlike BankFeedUnmatchedID, so a record can carry no account
        /// reference; AllocationAccountID and MatchedJournalEntry work the same way.
        /// </summary>
        [DataMember]
        public long? AccountID
        { get; set; }

        [DataMember]
        public string AccountNumber
        { get; set; }

        [DataMember]
        public long? AllocationAccountID
        { get; set; }

        /// <summary>
        /// This is not nullable, so an instance that is never given an amount holds 0.
        /// </summary>
        [DataMember]
        public decimal Amount
        { get; set; }

        [DataMember]
        public string BankCode
        { get; set; }

        /// <summary>
        /// A Guid that is never set is Guid.Empty, not null.
        /// </summary>
        [DataMember]
        public Guid BankTransactionID
        { get; set; }

        [DataMember]
        public string BankTransactionType
        { get; set; }

        [DataMember]
        public int ClearsInDays
        { get; set; }

        /// <summary>
        /// A nullable bool has three states, so code reading it must treat null apart from false;
        /// PostAsNew behaves the same way.
        /// </summary>
        [DataMember]
        public bool? CompareDate
        { get; set; }

        [DataMember]
        public DateTime Date
        { get; set; }

        [DataMember]
        public string Description
        { get; set; }

        [DataMember]
        public string LabelIds
        { get; set; }

        [DataMember]
        public string OtherEntityName
        { get; set; }

        [DataMember]
        public string PaymentMethodType
        { get; set; }

        [DataMember]
        public string PaymentReference
        { get; set; }

        [DataMember]
        public bool? PostAsNew
        { get; set; }

        [DataMember]
        public string Reference
        { get; set; }

        [DataMember]
        public string Type
        { get; set; }

        [DataMember]
        public byte[] Timestamp
        { get; set; }

        [DataMember]
        public DateTime CreatedOn
        { get; set; }

        [DataMember]
        public string CreatedBy
        { get; set; }

        [DataMember]
        public DateTime LastUpdatedOn
        { get; set; }

        [DataMember]
        public string LastUpdatedBy
        { get; set; }

        [DataMember]
        public Guid UniqueID
        { get; set; }

        [DataMember]
        public bool Deleted
        { get; set; }

        [DataMember]
        public long? MatchedJournalEntry
        { get; set; }

        #endregion Properties 
    }
}

#endregion Legal.Common.Domain
