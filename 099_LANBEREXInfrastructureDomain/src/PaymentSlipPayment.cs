/*
 * Links one payment to one payment slip as a row of its own, with a surrogate key, audit stamps
 * and a unique Guid. This turns the slip-to-payment relation into an explicit entity.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Join row that puts one payment on one payment slip.
    /// </summary>
    [DataContract]
    public class PaymentSlipPayment : EntityBase
    {
        public PaymentSlipPayment()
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
        public long PaymentSlipPaymentID { get; set; }

        /// <summary>
        /// Both ids are required. Nothing in this class stops the same PaymentID from appearing
        /// twice on one slip or on several slips.
        /// </summary>
        [DataMember]
        public long PaymentSlipID { get; set; }

        [DataMember]
        public long PaymentID { get; set; }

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

        /// <summary>
        /// The navigations are not [DataMember]s, so a deserialized row carries only the two ids.
        /// </summary>
        public virtual Payment Payment { get; set; }

        public virtual PaymentSlip PaymentSlip { get; set; }
    }
}
