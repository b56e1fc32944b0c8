/*
 * A serializable row recording that one transaction, identified by its number as text, was
 * included in a VAT return period. Its key is the UniqueID Guid, and PeriodKey links it to the
 * period's VATReturnHistory.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A transaction included in a submitted VAT return period.
    /// </summary>
    [DataContract]
    public class VATReturnHistoryTransaction : EntityBase
    {
        public VATReturnHistoryTransaction()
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
        [Key]
        public Guid UniqueID { get; set; }

        [DataMember]
        public string PeriodKey { get; set; }

        [DataMember]
        public string TransactionNumber { get; set; }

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
        /// Ties this navigation to PeriodKey, which must hold an existing period's key; the
        /// reference itself is not serialized, so only the key string travels.
        /// </summary>
        [ForeignKey("PeriodKey")]
        public virtual VATReturnHistory VATReturnHistory { get; set; }
    }
}
