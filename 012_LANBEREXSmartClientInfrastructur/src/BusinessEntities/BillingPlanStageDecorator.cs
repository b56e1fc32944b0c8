/*
 * Wraps a BillingPlanStage entity so its scheduling, fee, audit and relationship fields can be
 * edited with change notification. Each getter reads Inner, the wrapped entity from the Decorator
 * base. Each setter writes to Inner only when the new value differs, calling
 * NotifyPropertyChanging before the assignment and NotifyPropertyChanged after it. Three reference
 * setters, BillingGrade, BillingPlan and ParentStage, also copy the referenced object's key into
 * the matching ID field on Inner, so the stored key follows the object assigned. Scalar properties
 * are data-contract members hidden from XmlSerializer; the reference and set properties are in
 * neither.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using LANBEREX.Infrastructure.Library;
    using LANBEREX.WebService.ServiceContracts;
    using LANBEREX.Infrastructure.Domain;

    /// <summary>
    /// Decorator class adding extra properties to the BillingPlanStage entity
    /// </summary>
    [DataContract]
    public class BillingPlanStageDecorator : Decorator<BillingPlanStage>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Every property below delegates to the stage given here; no field in this class holds a
        /// value, so reading after a write returns whatever the inner stage holds.
        /// </summary>
        public BillingPlanStageDecorator(BillingPlanStage inner)
            : base(inner)
        {
        }

        /// <summary>
        /// DataMember includes the key in DataContractSerializer output and XmlIgnore keeps it out
        /// of XmlSerializer output; all scalar properties here are marked this way.
        /// </summary>
        [DataMember]
        [XmlIgnore()]
        public virtual long BillingPlanStageID
        {
            get
            {
                return Inner.BillingPlanStageID;
            }
            set
            {
                // The ParentStage setter on a child stage's decorator reads this value once, at
                // the moment the parent is assigned, and stores it as that child's ParentStageID.
                if (Inner.BillingPlanStageID != value)
                {
                    NotifyPropertyChanging("BillingPlanStageID");
                    Inner.BillingPlanStageID = value;
                    NotifyPropertyChanged("BillingPlanStageID");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual long BillingPlanID
        {
            get
            {
                return Inner.BillingPlanID;
            }
            set
            {
                // Writing BillingPlanID here changes only the key; this setter does not touch
                // Inner.BillingPlan, while the BillingPlan setter below writes both the object and
                // this key.
                if (Inner.BillingPlanID != value)
                {
                    NotifyPropertyChanging("BillingPlanID");
                    Inner.BillingPlanID = value;
                    NotifyPropertyChanged("BillingPlanID");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual Nullable<long> ParentStageID
        {
            get
            {
                return Inner.ParentStageID;
            }
            set
            {
                // Nullable != is lifted: null against null counts as equal and returns, null
                // against 3 counts as a change, and 3 against 3 returns without notifying.
                if (Inner.ParentStageID != value)
                {
                    // Only the ParentStageID name is reported; this setter leaves
                    // Inner.ParentStage alone, so code bound to ParentStage hears nothing from it.
                    NotifyPropertyChanging("ParentStageID");
                    Inner.ParentStageID = value;
                    NotifyPropertyChanged("ParentStageID");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual Nullable<long> BillingGradeID
        {
            get
            {
                return Inner.BillingGradeID;
            }
            set
            {
                // As with ParentStageID, setting the key alone does not touch Inner.BillingGrade;
                // going through the BillingGrade setter writes both the object and this key.
                if (Inner.BillingGradeID != value)
                {
                    NotifyPropertyChanging("BillingGradeID");
                    Inner.BillingGradeID = value;
                    NotifyPropertyChanged("BillingGradeID");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual long OrderIndex
        {
            get
            {
                return Inner.OrderIndex;
            }
            set
            {
                // OrderIndex is written as given; this setter does no range check and does not
                // renumber other stages.
                if (Inner.OrderIndex != value)
                {
                    NotifyPropertyChanging("OrderIndex");
                    Inner.OrderIndex = value;
                    NotifyPropertyChanged("OrderIndex");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual string StageName
        {
            get
            {
                return Inner.StageName;
            }
            set
            {
                // Stage names compare by text, so an equal string held in another instance is
                // treated as no change.
                if (Inner.StageName != value)
                {
                    NotifyPropertyChanging("StageName");
                    Inner.StageName = value;
                    NotifyPropertyChanged("StageName");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual string JobTitle
        {
            get
            {
                return Inner.JobTitle;
            }
            set
            {
                // JobTitle is a plain string and, like the other strings here, compares by text;
                // null and a non-null title count as different.
                if (Inner.JobTitle != value)
                {
                    NotifyPropertyChanging("JobTitle");
                    Inner.JobTitle = value;
                    NotifyPropertyChanged("JobTitle");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual decimal EstimatedHours
        {
            get
            {
                return Inner.EstimatedHours;
            }
            set
            {
                // Decimal equality ignores scale: 2.5 and 2.50 compare equal, so assigning 2.50
                // over 2.5 writes nothing and the stored value keeps its original scale.
                if (Inner.EstimatedHours != value)
                {
                    NotifyPropertyChanging("EstimatedHours");
                    Inner.EstimatedHours = value;
                    NotifyPropertyChanged("EstimatedHours");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual string Description
        {
            get
            {
                return Inner.Description;
            }
            set
            {
                if (Inner.Description != value)
                {
                    NotifyPropertyChanging("Description");
                    Inner.Description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual string TemplateID
        {
            get
            {
                return Inner.TemplateID;
            }
            set
            {
                if (Inner.TemplateID != value)
                {
                    NotifyPropertyChanging("TemplateID");
                    Inner.TemplateID = value;
                    NotifyPropertyChanged("TemplateID");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual Nullable<Int16> ActivityType
        {
            get
            {
                return Inner.ActivityType;
            }
            set
            {
                // Nullable Int16 compares by value with lifted semantics; clearing a set activity
                // type to null counts as a change and is written.
                if (Inner.ActivityType != value)
                {
                    NotifyPropertyChanging("ActivityType");
                    Inner.ActivityType = value;
                    NotifyPropertyChanged("ActivityType");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual Nullable<long> DisbursementCategoryID
        {
            get
            {
                return Inner.DisbursementCategoryID;
            }
            set
            {
                if (Inner.DisbursementCategoryID != value)
                {
                    NotifyPropertyChanging("DisbursementCategoryID");
                    Inner.DisbursementCategoryID = value;
                    NotifyPropertyChanged("DisbursementCategoryID");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual Nullable<decimal> EstimatedDisbursements
        {
            get
            {
                return Inner.EstimatedDisbursements;
            }
            set
            {
                // Lifted decimal comparison: null to 0 is a change, while 10.0 to 10.00 is not,
                // because decimal equality ignores trailing zeros.
                if (Inner.EstimatedDisbursements != value)
                {
                    NotifyPropertyChanging("EstimatedDisbursements");
                    Inner.EstimatedDisbursements = value;
                    NotifyPropertyChanged("EstimatedDisbursements");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual bool FeesFixed
        {
            get
            {
                return Inner.FeesFixed;
            }
            set
            {
                // FeesFixed and AdjustToValue are stored independently; neither setter reads or
                // changes FeesValue, FeesMinimum or FeesMaximum.
                if (Inner.FeesFixed != value)
                {
                    NotifyPropertyChanging("FeesFixed");
                    Inner.FeesFixed = value;
                    NotifyPropertyChanged("FeesFixed");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual bool AdjustToValue
        {
            get
            {
                return Inner.AdjustToValue;
            }
            set
            {
                if (Inner.AdjustToValue != value)
                {
                    NotifyPropertyChanging("AdjustToValue");
                    Inner.AdjustToValue = value;
                    NotifyPropertyChanged("AdjustToValue");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual Nullable<decimal> FeesValue
        {
            get
            {
                return Inner.FeesValue;
            }
            set
            {
                if (Inner.FeesValue != value)
                {
                    NotifyPropertyChanging("FeesValue");
                    Inner.FeesValue = value;
                    NotifyPropertyChanged("FeesValue");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual Nullable<decimal> FeesMinimum
        {
            get
            {
                return Inner.FeesMinimum;
            }
            set
            {
                // Each fee bound is written on its own, without reference to the other bound or to
                // FeesValue.
                if (Inner.FeesMinimum != value)
                {
                    NotifyPropertyChanging("FeesMinimum");
                    Inner.FeesMinimum = value;
                    NotifyPropertyChanged("FeesMinimum");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual Nullable<decimal> FeesMaximum
        {
            get
            {
                return Inner.FeesMaximum;
            }
            set
            {
                if (Inner.FeesMaximum != value)
                {
                    NotifyPropertyChanging("FeesMaximum");
                    Inner.FeesMaximum = value;
                    NotifyPropertyChanged("FeesMaximum");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
            set
            {
                // The byte[] is compared by reference, so a new array with identical bytes still
                // counts as a change and replaces the old one.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual DateTime CreatedOn
        {
            get
            {
                return Inner.CreatedOn;
            }
            set
            {
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual string CreatedBy
        {
            get
            {
                return Inner.CreatedBy;
            }
            set
            {
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging("CreatedBy");
                    Inner.CreatedBy = value;
                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual DateTime LastUpdatedOn
        {
            get
            {
                return Inner.LastUpdatedOn;
            }
            set
            {
                // DateTime comparison uses ticks alone, so a change of Kind with the same ticks is
                // not written.
                if (Inner.LastUpdatedOn != value)
                {
                    NotifyPropertyChanging("LastUpdatedOn");
                    Inner.LastUpdatedOn = value;
                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual string LastUpdatedBy
        {
            get
            {
                return Inner.LastUpdatedBy;
            }
            set
            {
                if (Inner.LastUpdatedBy != value)
                {
                    NotifyPropertyChanging("LastUpdatedBy");
                    Inner.LastUpdatedBy = value;
                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual Guid UniqueID
        {
            get
            {
                return Inner.UniqueID;
            }
            set
            {
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual bool IsDeleted
        {
            get
            {
                return Inner.IsDeleted;
            }
            set
            {
                // IsDeleted changes only the flag; this setter removes the stage from no set,
                // including its parent's ChildStages.
                if (Inner.IsDeleted != value)
                {
                    NotifyPropertyChanging("IsDeleted");
                    Inner.IsDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        /// <summary>
        /// marked as Xml ignored because the relationship is not needed at the transmitting end
        /// </summary>
        [XmlIgnore]
        public virtual BillingGrade BillingGrade
        {
            // Without DataMember this reference is left out of DataContractSerializer output, and
            // XmlIgnore drops it from XmlSerializer output; the BillingGradeID key is the member
            // that gets serialized.
            get
            {
                return Inner.BillingGrade;
            }
            set
            {
                if (Inner.BillingGrade != value)
                {
                    // Only BillingGrade is announced; BillingGradeID is written straight to Inner
                    // rather than through its own setter, so this decorator raises no
                    // BillingGradeID notification even though the key changes.
                    NotifyPropertyChanging("BillingGrade");
                    Inner.BillingGrade = value;
                    // Copies the key at assignment time: a grade with BillingGradeID 7 sets the
                    // key to 7, and null clears it to null through default(long?).
                    Inner.BillingGradeID = (value == null) ? default(long?) : value.BillingGradeID;
                    NotifyPropertyChanged("BillingGrade");
                }
            }
        }

        /// <summary>
        /// marked as Xml ignored because the relationship is not needed at the transmitting end
        /// </summary>
        [XmlIgnore]
        public virtual BillingPlan BillingPlan
        {
            get
            {
                return Inner.BillingPlan;
            }
            set
            {
                // Re-assigning the plan already referenced returns here, so BillingPlanID is not
                // refreshed from it either.
                if (Inner.BillingPlan != value)
                {
                    NotifyPropertyChanging("BillingPlan");
                    Inner.BillingPlan = value;
                    // BillingPlanID is a non-nullable long, so clearing the plan stores 0 rather
                    // than null, while a plan with BillingPlanID 12 stores 12; as with the grade,
                    // only the BillingPlan name is notified.
                    Inner.BillingPlanID = (value == null) ? 0 : value.BillingPlanID;
                    NotifyPropertyChanged("BillingPlan");
                }
            }
        }

        /// <summary>
        /// marked as Xml ignored because the relationship is not needed at the transmitting end
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<BillingPlanStage> ChildStages
        {
            get
            {
                return Inner.ChildStages;
            }
            set
            {
                // Only replacing the whole ChildStages set passes here; the ParentStage setter on
                // another stage's decorator does not write to this set.
                if (Inner.ChildStages != value)
                {
                    NotifyPropertyChanging("ChildStages");
                    Inner.ChildStages = value;
                    NotifyPropertyChanged("ChildStages");
                }
            }
        }

        /// <summary>
        /// marked as Xml ignored because the relationship is not needed at the transmitting end
        /// </summary>
        [XmlIgnore]
        public virtual BillingPlanStage ParentStage
        {
            get
            {
                // Returns the parent object held by Inner; writing ParentStageID through its own
                // setter does not change what this returns.
                return Inner.ParentStage;
            }
            set
            {
                if (Inner.ParentStage != value)
                {
                    // Setting ParentStage notifies only under ParentStage; the ParentStageID write
                    // below goes straight to Inner and raises no notification from this decorator.
                    NotifyPropertyChanging("ParentStage");
                    Inner.ParentStage = value;
                    // The parent's BillingPlanStageID becomes this stage's ParentStageID, so a
                    // parent with ID 40 gives 40 and null gives a null key; this decorator does
                    // not add the stage to the parent's ChildStages.
                    Inner.ParentStageID = (value == null) ? default(long?) : value.BillingPlanStageID;
                    NotifyPropertyChanged("ParentStage");
                }
            }
        }
    }
}
