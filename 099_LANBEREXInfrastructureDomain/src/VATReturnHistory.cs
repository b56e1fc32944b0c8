/*
 * A serializable record of one VAT return period, keyed by the string PeriodKey rather than a
 * numeric ID, that owns the transactions included in that return. VATReturnHistoryTransaction rows
 * point back to it through their own PeriodKey. This side exposes those rows as a set that
 * Initialise creates on construction and on deserialization.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A VAT return period that has been submitted, with the earliest change date it covers.
    /// </summary>
    [DataContract]
    public class VATReturnHistory : EntityBase
    {
        public VATReturnHistory()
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
            VATReturnHistoryTransactions = new ObservableSet<VATReturnHistoryTransaction>();
        }

        [DataMember]
        [Key]
        public string PeriodKey { get; set; }

        [DataMember]
        public long EarliestChangeDate { get; set; }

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
        /// Not serialized, so a deserialized period has an empty set even when transactions exist
        /// for it.
        /// </summary>
        public virtual ObservableSet<VATReturnHistoryTransaction> VATReturnHistoryTransactions { get; set; }
    }
}
