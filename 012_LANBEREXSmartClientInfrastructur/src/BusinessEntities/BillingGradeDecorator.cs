/*
 * Wraps a BillingGrade entity and republishes its scalar fields and its four relationship sets as
 * properties that report changes. No value is stored in this class: each getter reads from Inner,
 * the wrapped entity reached through the Decorator base, and each setter writes back to it. A
 * setter first compares the incoming value with the current one. Only when they differ does it
 * call NotifyPropertyChanging, assign to Inner, then call NotifyPropertyChanged, naming the
 * property by a string. Scalar properties are opted into the data contract and hidden from
 * XmlSerializer, while the relationship sets are kept out of both.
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
    /// Decorator class adding extra properties to the BillingGrade entity
    /// </summary>
    [DataContract]
    public class BillingGradeDecorator : Decorator<BillingGrade>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Passes the entity to the Decorator base; the properties below reach it only through
        /// Inner and keep no fields of their own, so what they return is whatever the inner entity
        /// currently holds.
        /// </summary>
        public BillingGradeDecorator(BillingGrade inner)
            : base(inner)
        {
        }

        /// <summary>
        /// DataMember opts this property into the DataContract, so DataContractSerializer writes
        /// it, while XmlIgnore keeps XmlSerializer from writing it; every scalar property in this
        /// class carries the same pair.
        /// </summary>
        [DataMember]
        [XmlIgnore()]
        public virtual long BillingGradeID
        {
            get
            {
                return Inner.BillingGradeID;
            }
            set
            {
                // Assigning the value already held, say 5 over 5, returns without a write and
                // without either notification, so writing back an unchanged value raises no
                // events.
                if (Inner.BillingGradeID != value)
                {
                    // Changing is called before the write so a listener reading the getter still
                    // sees the old ID; Changed is called after it, when the getter already returns
                    // the new one.
                    NotifyPropertyChanging("BillingGradeID");
                    Inner.BillingGradeID = value;
                    NotifyPropertyChanged("BillingGradeID");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual string BillingGradeName
        {
            get
            {
                return Inner.BillingGradeName;
            }
            set
            {
                // String != compares text, not references, so a new string instance with the same
                // characters is treated as unchanged; null against any non-null string counts as a
                // change.
                if (Inner.BillingGradeName != value)
                {
                    // The property name is a plain string literal, so renaming the property means
                    // editing both literals here, or the notifications will carry a name that
                    // matches no property.
                    NotifyPropertyChanging("BillingGradeName");
                    Inner.BillingGradeName = value;
                    NotifyPropertyChanged("BillingGradeName");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual string BillingGradeDescription
        {
            get
            {
                return Inner.BillingGradeDescription;
            }
            set
            {
                if (Inner.BillingGradeDescription != value)
                {
                    NotifyPropertyChanging("BillingGradeDescription");
                    Inner.BillingGradeDescription = value;
                    NotifyPropertyChanged("BillingGradeDescription");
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
                if (Inner.IsDeleted != value)
                {
                    NotifyPropertyChanging("IsDeleted");
                    Inner.IsDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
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
                // byte[] != compares references, not contents: assigning a fresh array with the
                // same bytes still writes and notifies, while editing bytes inside the current
                // array bypasses this setter and raises nothing.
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
                // DateTime != compares ticks only and ignores Kind, so a value with the same ticks
                // but a different Kind is treated as unchanged and is not written to the entity.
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

        /// <summary>
        /// marked as Xml ignored because the relationship is not needed at the transmitting end
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<BillingPlanStage> BillingPlanStages
        {
            // This set has no DataMember, and a DataContract class serializes only marked members,
            // so DataContractSerializer skips it; with XmlIgnore as well, neither serializer
            // writes it.
            get
            {
                return Inner.BillingPlanStages;
            }
            set
            {
                // Only replacing the whole set comes through here; adding or removing stages in
                // the current set calls no setter in this class, and the BillingGrade setter on
                // BillingPlanStageDecorator touches no set itself.
                if (Inner.BillingPlanStages != value)
                {
                    NotifyPropertyChanging("BillingPlanStages");
                    Inner.BillingPlanStages = value;
                    NotifyPropertyChanged("BillingPlanStages");
                }
            }
        }

        /// <summary>
        /// marked as Xml ignored because the relationship is not needed at the transmitting end
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<EmployeeBillingGrade> EmployeeBillingGrades
        {
            get
            {
                return Inner.EmployeeBillingGrades;
            }
            set
            {
                // The comparison uses ObservableSet's !=, which is reference equality unless that
                // type defines its own operator, so handing in the same set instance again is a
                // no-op.
                if (Inner.EmployeeBillingGrades != value)
                {
                    NotifyPropertyChanging("EmployeeBillingGrades");
                    Inner.EmployeeBillingGrades = value;
                    NotifyPropertyChanged("EmployeeBillingGrades");
                }
            }
        }

        /// <summary>
        /// marked as Xml ignored because the relationship is not needed at the transmitting end
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<MatterBillingStage> MatterBillingStages
        {
            get
            {
                return Inner.MatterBillingStages;
            }
            set
            {
                if (Inner.MatterBillingStages != value)
                {
                    NotifyPropertyChanging("MatterBillingStages");
                    Inner.MatterBillingStages = value;
                    NotifyPropertyChanged("MatterBillingStages");
                }
            }
        }

        /// <summary>
        /// marked as Xml ignored because the relationship is not needed at the transmitting end
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<RateDefinition> RateDefinitions
        {
            get
            {
                return Inner.RateDefinitions;
            }
            set
            {
                if (Inner.RateDefinitions != value)
                {
                    NotifyPropertyChanging("RateDefinitions");
                    Inner.RateDefinitions = value;
                    NotifyPropertyChanged("RateDefinitions");
                }
            }
        }
    }
}
