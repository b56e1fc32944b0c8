/*
 * Links a disbursement to the transaction that prepaid it, as a row with its own key, audit stamps
 * and a unique Guid. Both ids are non-nullable, so each prepayment names exactly one of each. The
 * navigations below are not serialized.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A prepayment made for a purchase (disbursement) by a transaction.
    /// </summary>
    [DataContract]
    public class PurchasePrepayment : EntityBase
    {
        public PurchasePrepayment()
        {
            Initialise();
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }

        [DataMember]
        public long PurchasePrepaymentID { get; set; }

        /// <summary>
        /// Nothing in this class stops one disbursement from having several prepayment rows, each
        /// for a different transaction.
        /// </summary>
        [DataMember]
        public long DisbursementID { get; set; }

        [DataMember]
        public long TransactionID { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public DateTime LastUpdatedOn { get; set; }

        [DataMember]
        public string LastUpdatedBy { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        public virtual Disbursement Disbursement { get; set; }

        public virtual Transaction Transaction { get; set; }
    }
}
