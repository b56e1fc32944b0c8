/*
 * Wraps a DebtorPlanStage entity behind properties that report their changes. It covers scalar
 * values such as the stage name, the overdue day count and two flags, plus one reference to the
 * owning DebtorPlan. Scalar setters compare with Inner and, only when the value differs, call
 * NotifyPropertyChanging, write Inner, then call NotifyPropertyChanged. The DebtorPlan setter
 * instead compares by reference. Besides storing the object, it copies the object's identifier
 * into Inner.DebtorPlanID, so assigning the reference keeps the ID in step.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Only the scalar members carry DataMember. The DebtorPlan reference has none, so the data
    /// contract serializer sends DebtorPlanID but not the plan object.
    /// </summary>
    [DataContract]
    public class DebtorPlanStageDecorator : Decorator<DebtorPlanStage>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// The entity is passed to the base, and every property here goes through Inner for both
        /// reads and writes.
        /// </summary>
        public DebtorPlanStageDecorator(DebtorPlanStage inner)
            : base(inner)
        {
        }

        // long
        [DataMember]
        [XmlIgnore]
        public virtual Int64 DebtorPlanStageID
        {
            get
            {
                return Inner.DebtorPlanStageID;
            }
            set
            {
                // Setting DebtorPlanID directly changes only the number; the DebtorPlan reference
                // is left as it was. Until DebtorPlan is assigned again, the two may name
                // different plans.
                if (Inner.DebtorPlanStageID != value)
                {
                    NotifyPropertyChanging("DebtorPlanStageID");
                    Inner.DebtorPlanStageID = value;
                    NotifyPropertyChanged("DebtorPlanStageID");
                }
            }
        }

        // long
        [DataMember]
        [XmlIgnore]
        public virtual Int64 DebtorPlanID
        {
            get
            {
                return Inner.DebtorPlanID;
            }
            set
            {
                if (Inner.DebtorPlanID != value)
                {
                    NotifyPropertyChanging("DebtorPlanID");
                    Inner.DebtorPlanID = value;
                    NotifyPropertyChanged("DebtorPlanID");
                }
            }
        }

        // string
        [DataMember]
        [XmlIgnore]
        public virtual String StageName
        {
            get
            {
                return Inner.StageName;
            }
            set
            {
                if (Inner.StageName != value)
                {
                    // Changing is raised while the old name is still in Inner and Changed once the
                    // new one is stored. Swapping the calls would show handlers the wrong value.
                    NotifyPropertyChanging("StageName");
                    Inner.StageName = value;
                    NotifyPropertyChanged("StageName");
                }
            }
        }

        // int
        [DataMember]
        [XmlIgnore]
        public virtual Int32 OverdueDays
        {
            get
            {
                return Inner.OverdueDays;
            }
            set
            {
                // No bound is enforced on the day count: zero or a negative number is stored and
                // reported like any other.
                if (Inner.OverdueDays != value)
                {
                    NotifyPropertyChanging("OverdueDays");
                    Inner.OverdueDays = value;
                    NotifyPropertyChanged("OverdueDays");
                }
            }
        }

        // string
        [DataMember]
        [XmlIgnore]
        public virtual String TemplateID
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

        // bool
        [DataMember]
        [XmlIgnore]
        public virtual Boolean GenerateNotice
        {
            get
            {
                return Inner.GenerateNotice;
            }
            set
            {
                // A bool assignment only notifies when it flips. Setting true on a stage that is
                // already true writes nothing and stays silent.
                if (Inner.GenerateNotice != value)
                {
                    NotifyPropertyChanging("GenerateNotice");
                    Inner.GenerateNotice = value;
                    NotifyPropertyChanged("GenerateNotice");
                }
            }
        }

        // byte[]
        [DataMember]
        [XmlIgnore]
        public virtual Byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
            set
            {
                // The array is compared by reference, so handing in a fresh array with identical
                // bytes is still treated as a change.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        // System.DateTime
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime CreatedOn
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

        // string
        [DataMember]
        [XmlIgnore]
        public virtual String CreatedBy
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

        // System.DateTime
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime LastUpdatedOn
        {
            get
            {
                return Inner.LastUpdatedOn;
            }
            set
            {
                // DateTime comparison uses ticks only. A value that differs from the stored one in
                // Kind alone is not written.
                if (Inner.LastUpdatedOn != value)
                {
                    NotifyPropertyChanging("LastUpdatedOn");
                    Inner.LastUpdatedOn = value;
                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }

        // string
        [DataMember]
        [XmlIgnore]
        public virtual String LastUpdatedBy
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

        // System.Guid
        [DataMember]
        [XmlIgnore]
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

        // bool
        [DataMember]
        [XmlIgnore]
        public virtual Boolean BasedOnSentDate
        {
            get
            {
                return Inner.BasedOnSentDate;
            }
            set
            {
                if (Inner.BasedOnSentDate != value)
                {
                    NotifyPropertyChanging("BasedOnSentDate");
                    Inner.BasedOnSentDate = value;
                    NotifyPropertyChanged("BasedOnSentDate");
                }
            }
        }

        // LANBEREX.Infrastructure.Domain.DebtorPlan
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.DebtorPlan DebtorPlan
        {
            get
            {
                return Inner.DebtorPlan;
            }
            set
            {
                // Reference equality is used rather than Equals. A different object that the
                // domain type might consider equal is still stored and reported, while reassigning
                // the same instance is ignored.
                if (!ReferenceEquals(Inner.DebtorPlan, value))
                {
                    NotifyPropertyChanging("DebtorPlan");
                    Inner.DebtorPlan = value;
                    // The key is derived from the new reference. A plan whose DebtorPlanID is 42
                    // sets Inner.DebtorPlanID to 42, and null sets it to 0. The write goes
                    // straight to Inner, not through the DebtorPlanID property, so only the
                    // DebtorPlan name is reported.
                    Inner.DebtorPlanID = (ReferenceEquals(value, null) ? 0 : value.DebtorPlanID);
                    NotifyPropertyChanged("DebtorPlan");
                }
            }
        }

    }
}
