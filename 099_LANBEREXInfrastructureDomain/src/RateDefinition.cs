/*
 * Holds one charge-out rate: an Amount and a default flag. The rate can be scoped to a matter,
 * employee, client, task type, billing grade, matter category or job title, within an optional
 * rate set and date range. Its key is RateTypeID, marked with [Key] because the name does not fit
 * the <Type>ID convention Entity Framework uses to find keys. The class only stores these fields
 * and does not pick a rate among matching definitions.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A charge-out rate, for a task type, employee, client, matter or billing grade, within a rate set and a period.
    /// </summary>
    [DataContract]
    public class RateDefinition : EntityBase
    {
        public RateDefinition()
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

        /// <summary>
        /// The rate's own id (the key).
        /// </summary>
        [Key]
        [DataMember]
        public long RateTypeID { get; set; }

        [DataMember]
        public long? MatterID { get; set; }

        [DataMember]
        public long? EmployeeID { get; set; }

        [DataMember]
        public long? ClientID { get; set; }

        /// <summary>
        /// Entity Framework's default mapping for a decimal is decimal(18,2), unless a
        /// configuration sets a different precision.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }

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
        public bool IsDefault { get; set; }

        [DataMember]
        public long? TaskTypeID { get; set; }

        [DataMember]
        public long? BillingGradeID { get; set; }

        [DataMember]
        public string RateName { get; set; }

        [DataMember]
        public string JobTitle { get; set; }

        /// <summary>
        /// EffectiveFrom and EffectiveTo are both nullable, and they are not checked against each
        /// other here.
        /// </summary>
        [DataMember]
        public DateTime? EffectiveFrom { get; set; }

        [DataMember]
        public DateTime? EffectiveTo { get; set; }

        [DataMember]
        public string Memo { get; set; }

        [DataMember]
        public string MatterCategory { get; set; }

        [DataMember]
        public bool BillAsItemised { get; set; }

        /// <summary>
        /// RateSetID is nullable, so a rate can exist outside any rate set.
        /// </summary>
        [DataMember]
        public long? RateSetID { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        public virtual BillingGrade BillingGrade { get; set; }

        public virtual Client Client { get; set; }

        public virtual Employee Employee { get; set; }

        public virtual Matter Matter { get; set; }

        public virtual RateSet RateSet { get; set; }

        public virtual TaskType TaskType { get; set; }
    }
}
