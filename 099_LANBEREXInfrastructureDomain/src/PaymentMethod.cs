/*
 * Defines one payment method with its type code, name, banking flag and optional clearance period,
 * and keeps the payments that use it. Initialise creates the Payments set, so it is not null right
 * after construction or deserialization. The set is not a [DataMember], though, so it is never
 * serialized.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A way of paying (cheque, EFT ...), with its clearance days and whether it must be banked.
    /// </summary>
    [DataContract]
    public class PaymentMethod : EntityBase
    {
        public PaymentMethod()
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
            Payments = new ObservableSet<Payment>();
        }

        [DataMember]
        public long PaymentMethodID { get; set; }

        [DataMember]
        public short PaymentMethodType { get; set; }

        [DataMember]
        public string PaymentMethodName { get; set; }

        [DataMember]
        public bool RequiresBanking { get; set; }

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

        /// <summary>
        /// ClearanceDays is nullable. A null means no value is set, which is not the same as zero
        /// days.
        /// </summary>
        [DataMember]
        public int? ClearanceDays { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        public virtual ObservableSet<Payment> Payments { get; set; }
    }
}
