/*
 * Describes one billing stage of a matter, which can sit under a parent stage and own child
 * stages. It carries estimates, fee limits, progress dates and audit columns. The fee setters keep
 * a stage on either a single fee value or a minimum/maximum range, never both, because each setter
 * clears the other side. Once MatterBillingStageID is non-zero, it decides Equals and GetHashCode.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Linq.Expressions;

namespace LANBEREX.Infrastructure.Domain
{
	[DataContract]
	public class MatterBillingStage : EntityBase
	{
        /// <summary>
        /// Backing fields for the three fee properties. Assign through the properties, so that the
        /// mutual-clearing rules below apply.
        /// </summary>
        private decimal? _feesValue;
        private decimal? _feesMinimum;
        private decimal? _feesMaximum;

		public MatterBillingStage()
		{
			Initialise();
		}

		/// <summary>
		/// Runs before members are read, because the serializer skips the constructor. ChildStages
		/// starts empty and is replaced only if the stream carries a value for it.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext sc)
		{
			Initialise();
		}

		private void Initialise()
		{
			ChildStages = new ObservableSet<MatterBillingStage>();
		}

        [DataMember]
        public virtual long MatterBillingStageID { get; set; }

        [DataMember]
        public virtual long MatterID { get; set; }

        [DataMember]
        public virtual long? BillingPlanID { get; set; }

        [DataMember]
        public virtual long? BillingGradeID { get; set; }

        [DataMember]
        public virtual long? ParentStageID { get; set; }

        [DataMember]
        public virtual long OrderIndex { get; set; }

        [DataMember]
        public virtual string StageName { get; set; }

        [DataMember]
        public virtual string Description { get; set; }

        [DataMember]
        public virtual string JobTitle { get; set; }

        [DataMember]
        public virtual decimal EstimatedHours { get; set; }

        [DataMember]
        public virtual short? ActivityType { get; set; }

        [DataMember]
        public virtual long? DisbursementCategoryID { get; set; }

        [DataMember]
        public virtual decimal? EstimatedDisbursements { get; set; }

        [DataMember]
        public virtual string TemplateID { get; set; }

        [DataMember]
        public virtual bool FeesFixed { get; set; }

        [DataMember]
        public virtual bool AdjustToValue { get; set; }

        [DataMember]
        public virtual decimal? FeesValue
        {
            get { return _feesValue; }
            // Example: with FeesMinimum 50 and FeesMaximum 200, setting FeesValue to 100 first
            // assigns null to both limits, and each of those setters also sets AdjustToValue to
            // true. It then stores 100. Assigning null, or the current value, leaves the limits
            // untouched.
            set
            {
                if (_feesValue != value)
                {
                    if (value != null)
                    {
                        FeesMinimum = null;
                        FeesMaximum = null;
                    }
                    _feesValue = value;
                }
            }
        }

        [DataMember]
        public virtual decimal? FeesMinimum
        {
            get { return _feesMinimum; }
            // A non-null minimum clears FeesValue. That nested call passes null, so it does not
            // recurse back here. AdjustToValue becomes true on any real change, including clearing
            // the minimum to null.
            set
            {
                if (_feesMinimum != value)
                {
                    if (value != null)
                    {
                        FeesValue = null;
                    }
                    _feesMinimum = value;
                    AdjustToValue = true;
                }
            }
        }

        [DataMember]
        public virtual decimal? FeesMaximum
        {
            get { return _feesMaximum; }
            // Mirrors FeesMinimum: a non-null maximum clears FeesValue, and any change sets
            // AdjustToValue to true. Assigning the same value again does nothing.
            set
            {
                if (_feesMaximum != value)
                {
                    if (value != null)
                    {
                        FeesValue = null;
                    }
                    _feesMaximum = value;
                    AdjustToValue = true;
                }
            }
        }

        [DataMember]
        public virtual string ProgressMemo { get; set; }

        [DataMember]
        public virtual bool ExcludeFromInvoicing { get; set; }

        [DataMember]
        public virtual long? InvoiceID { get; set; }

        [DataMember]
        public virtual DateTime? CommencedOn { get; set; }

        [DataMember]
        public virtual long? CommencedBy { get; set; }

        [DataMember]
        public virtual DateTime? CompletedOn { get; set; }

        [DataMember]
        public virtual long? CompletedBy { get; set; }

        [DataMember]
        public virtual bool IsDeleted { get; set; }

        [DataMember]
        public virtual byte[] Timestamp { get; set; }

        [DataMember]
        public virtual DateTime CreatedOn { get; set; }

        [DataMember]
        public virtual string CreatedBy { get; set; }

        [DataMember]
        public virtual DateTime LastUpdatedOn { get; set; }

        [DataMember]
        public virtual string LastUpdatedBy { get; set; }

        [DataMember]
        public virtual Guid UniqueID { get; set; }

        public virtual Matter Matter { get; set; }

        public virtual BillingPlan BillingPlan { get; set; }

        public virtual BillingGrade BillingGrade { get; set; }

        public virtual MatterBillingStage ParentStage { get; set; }

        public virtual Invoice Invoice { get; set; }

        public virtual ObservableSet<WorkItemEntry> WorkItemEntries { get; set; }

        public virtual ObservableSet<Disbursement> Disbursements { get; set; }

        public virtual ObservableSet<InvoiceItem> InvoiceItems { get; set; }

        /// <summary>
        /// Object will be lazy loaded. Referenced to enable databinding
        /// </summary>
        [DataMember]
        public virtual ObservableSet<MatterBillingStage> ChildStages { get; set; }

        public virtual ObservableSet<WorkItemEntry> TaskWorkItemEntries { get; set; }

		/// <summary>
		/// Returns "[New]" for a stage that has no name yet, so display code always gets some text.
		/// </summary>
		public override string ToString()
		{
			return StageName ?? "[New]";
		}

		/// <summary>
		/// Two distinct instances with the same non-zero ID are equal. When this stage's ID is 0,
		/// it falls back to base equality. A stage with ID 5 never equals one with ID 0.
		/// </summary>
		public override bool Equals(object obj)
		{
			if ((MatterBillingStageID != 0) && (obj is MatterBillingStage))
			{
				return MatterBillingStageID == ((MatterBillingStage)obj).MatterBillingStageID;
			}
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			// Hashes by ID only once the ID is non-zero, to match Equals. As a result, the hash
			// changes when a new stage receives its ID.
			if (MatterBillingStageID != 0)
			{
				return MatterBillingStageID.GetHashCode();
			}
			return base.GetHashCode();
		}
	}
}
