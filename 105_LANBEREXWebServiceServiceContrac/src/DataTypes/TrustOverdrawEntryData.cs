/*
 * Represents one row of a trust overdraw report. It ties a client and matter to a ledger entry and
 * its transaction, with the other party, payment details, amount, running balance and creator.
 * Names and references are plain strings, not linked records.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class TrustOverdrawEntryData
    {
        [DataMember]
        public long ClientID { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public long MatterID { get; set; }

        [DataMember]
        public string MatterNumber { get; set; }

        [DataMember]
        public string MatterTitle { get; set; }

        /// <summary>
        /// ResponsiblePerson is a display string, unlike ClientID and MatterID, which are numeric
        /// IDs.
        /// </summary>
        [DataMember]
        public string ResponsiblePerson { get; set; }

        [DataMember]
        public long LedgerEntryID { get; set; }

        [DataMember]
        public long TransactionID { get; set; }

        [DataMember]
        public string TransactionType { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public DateTime TransactionDate { get; set; }

        [DataMember]
        public string OtherPartyName { get; set; }

        [DataMember]
        public string OtherPartyAddress { get; set; }

        [DataMember]
        public string PaymentMethod { get; set; }

        [DataMember]
        public string PaymentDetails { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        /// <summary>
        /// Whoever builds the row sets this stored figure. This type does not derive it from Amount
        /// or from other entries.
        /// </summary>
        [DataMember]
        public decimal RunningBalance { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }
    }
}
