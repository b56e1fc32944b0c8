/*
 * Serializable stage of a billing plan that forms a tree through ParentStageID, ParentStage and
 * ChildStages. Its fee setters keep one rule: a fixed FeesValue and a FeesMinimum or FeesMaximum
 * bound exclude each other, so a non-null value on either side clears the other side and sets
 * FeesFixed to true. The serializer assigns data members through these setters, so incoming data
 * goes through the same rules.
 */
using System;
using System.Runtime.Serialization;

#region Legal.Infrastructure.Domain

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class BillingPlanStage : EntityBase
    {
        /// <summary>
        /// These backing fields are used only inside the fee properties' accessors, so every change
        /// passes through the setter rules.
        /// </summary>
        private decimal? _feesValue;
        private decimal? _feesMinimum;
        private decimal? _feesMaximum;
        private bool _adjustToValue;
        public BillingPlanStage()
        {
            Initialise();
        }

        /// <summary>
        /// Called by WCF Deserialiser when an object is created from data being read from serialised data.
        /// </summary>
        /// <param name="sc">The StreamingContext of the operation.</param>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        /// <summary>
        /// Called from constructor and WCF Deserialisation OnDeserializing method to initialise collection properties and anything else that needs to be set up.
        /// </summary>
        private void Initialise()
        {
            ChildStages = new ObservableSet<BillingPlanStage>();
        }

        #region Properties (29)

        [DataMember]
        public virtual long BillingPlanStageID
        { get; set; }

        [DataMember]
        public virtual long BillingPlanID
        { get; set; }

        [DataMember]
        public virtual long? ParentStageID
        { get; set; }

        [DataMember]
        public virtual long? BillingGradeID
        { get; set; }

        [DataMember]
        public virtual long OrderIndex
        { get; set; }

        [DataMember]
        public virtual string StageName
        { get; set; }

        [DataMember]
        public virtual string JobTitle
        { get; set; }

        [DataMember]
        public virtual decimal EstimatedHours
        { get; set; }

        [DataMember]
        public virtual string Description
        { get; set; }

        [DataMember]
        public virtual string TemplateID
        { get; set; }

        [DataMember]
        public virtual short? ActivityType
        { get; set; }

        [DataMember]
        public virtual long? DisbursementCategoryID
        { get; set; }

        [DataMember]
        public virtual decimal? EstimatedDisbursements
        { get; set; }

        [DataMember]
        public virtual bool FeesFixed
        { get; set; }

        [DataMember]
        public virtual bool AdjustToValue
        {
            get
            {
                return _adjustToValue;
            }
            set
            {
                // The field changes and SendPropertyChanged is called only on a real change, so
                // setting the same value again sends nothing.
                if (_adjustToValue != value)
                {

                    _adjustToValue = value;
                    SendPropertyChanged("AdjustToValue");
                }
            }
        }

        [DataMember]
        public virtual decimal? FeesValue
        {
            get
            {
                return _feesValue;
            }
            set
            {
                // This compares decimal? values: null equals null, so assigning the current value
                // again, null included, triggers no side effects.
                if (_feesValue != value)
                {
                    if (value != null)
                    {
                        // These null assignments go through the bound setters but take their null
                        // branch, so FeesValue is not touched and no loop occurs. Example: with
                        // minimum 200 and maximum 800, setting FeesValue to 500 gives value 500,
                        // both bounds null and FeesFixed true.
                        FeesMinimum = null;
                        FeesMaximum = null;
                        FeesFixed = true;
                    }
                    _feesValue = value;
                }
            }
        }

        [DataMember]
        public virtual decimal? FeesMinimum
        {
            get
            {
                return _feesMinimum;
            }
            set
            {
                if (_feesMinimum != value)
                {
                    if (value != null)
                    {
                        // Unlike FeesValue's setter, this also sets AdjustToValue. Example:
                        // FeesValue 500 followed by FeesMinimum 200 gives value null, minimum 200,
                        // FeesFixed and AdjustToValue true, and leaves FeesMaximum as it was.
                        FeesValue = null;
                        FeesFixed = true;
                        AdjustToValue = true;
                    }

                    _feesMinimum = value;
                }
            }
        }

        [DataMember]
        public virtual decimal? FeesMaximum
        {
            get
            {
                return _feesMaximum;
            }
            set
            {
                if (_feesMaximum != value)
                {

                    if (value != null)
                    {
                        // This has the same side effects as FeesMinimum, and a minimum and a
                        // maximum can both be set without clearing each other.
                        FeesValue = null;
                        FeesFixed = true;
                        AdjustToValue = true;
                    }

                    _feesMaximum = value;
                }
            }

            
        }

        [DataMember]
        public virtual byte[] Timestamp
        { get; set; }

        [DataMember]
        public virtual DateTime CreatedOn
        { get; set; }

        [DataMember]
        public string CreatedBy
        { get; set; }

        [DataMember]
        public virtual DateTime LastUpdatedOn
        { get; set; }

        [DataMember]
        public virtual string LastUpdatedBy
        { get; set; }

        [DataMember]
        public virtual Guid UniqueID
        { get; set; }

        [DataMember]
        public virtual bool IsDeleted
        { get; set; }

        public virtual BillingPlan BillingPlan
        { get; set; }

        public virtual BillingGrade BillingGrade
        { get; set; }

        public virtual BillingPlanStage ParentStage
        { get; set; }

        /// <summary>
        /// ChildStages is a data member but ParentStage is not, so serialized data links a stage to
        /// its parent only through ParentStageID.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<BillingPlanStage> ChildStages
        { get; set; }

        #endregion Properties
    }
}
#endregion Legal.Common.Domain
