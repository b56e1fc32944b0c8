/*
 * Carries the values for a print pre-bill search as a serializable data contract; every property
 * is a DataMember, and all but one are nullable so a caller can leave them unset.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    using System;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Library.DataTypes;
    using LANBEREX.SmartClient.Infrastructure.Interface;

    /// <summary>
    /// Search criteria for print pre-bill views.
    /// </summary>
    [DataContract]
    public class PrintPreBillFilterCriteria : SearchCriteria
    {
        /// <summary>
        /// The IDs are nullable, so an ID that was never given is null rather than zero.
        /// </summary>
        [DataMember]
        public long? DivisionID { get; set; }

        [DataMember]
        public long? ResponsiblePersonID { get; set; }

        [DataMember]
        public long? ActingPersonID { get; set; }

        [DataMember]
        public long? ClientID { get; set; }

        [DataMember]
        public DateTime? StartDate { get; set; }

        [DataMember]
        public DateTime? EndDate { get; set; }

        [DataMember]
        public long? MatterID { get; set; }

        /// <summary>
        /// The nullable minimums keep a zero minimum distinct from one that was never supplied.
        /// </summary>
        [DataMember]
        public decimal? MinWip { get; set; }

        [DataMember]
        public decimal? MinDisbursement { get; set; }

        [DataMember]
        public decimal? MinAnticipatedDisbursement { get; set; }

        [DataMember]
        public decimal? MinCost { get; set; }

        /// <summary>
        /// This is a plain bool, so it cannot be unset and reads false unless a caller sets it.
        /// </summary>
        [DataMember]
        public bool IncludeNonBillable { get; set; }

        /// <summary>
        /// Nullable&lt;T&gt; requires a value type, so Range&lt;DateTime&gt; must be a struct here.
        /// </summary>
        [DataMember]
        public Range<DateTime>? BillingPeriod { get; set; }
    }
}
