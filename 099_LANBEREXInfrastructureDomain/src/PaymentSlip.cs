/*
 * Groups payments from one account under a payment number and date. The slip reaches its payments
 * only through PaymentSlipPayment join rows, so putting a payment on a slip means adding a join
 * row to PaymentSlipPayments.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A payment slip: payments from one account grouped under one payment number and date.
    /// </summary>
    [DataContract]
    public class PaymentSlip : EntityBase
    {
        public PaymentSlip()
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
            PaymentSlipPayments = new ObservableSet<PaymentSlipPayment>();
        }

        [DataMember]
        public long PaymentSlipID { get; set; }

        /// <summary>
        /// AccountID is non-nullable, so a slip always belongs to one account. Account below is the
        /// matching navigation.
        /// </summary>
        [DataMember]
        public long AccountID { get; set; }

        /// <summary>
        /// PaymentNumber is a string, so it can hold non-numeric text. Nothing in this class makes
        /// it unique.
        /// </summary>
        [DataMember]
        public string PaymentNumber { get; set; }

        [DataMember]
        public string Memo { get; set; }

        [DataMember]
        public DateTime PaymentDate { get; set; }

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

        public virtual Account Account { get; set; }

        public virtual ObservableSet<PaymentSlipPayment> PaymentSlipPayments { get; set; }
    }
}
