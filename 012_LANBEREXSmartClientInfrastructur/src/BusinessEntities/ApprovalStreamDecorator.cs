/*
 * Wraps an ApprovalStream entity so that bound views can track its edits. Each property reads from
 * and writes to the wrapped Inner object, which keeps every value, while this class adds the
 * change notices and the serialization rules. All setters take the same path: compare the new
 * value with the stored one and, only on a difference, call NotifyPropertyChanging, write Inner,
 * then call NotifyPropertyChanged under the same name. Scalar fields are data-contract members
 * kept out of XmlSerializer output, and the Jobs and Steps sets are in neither.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Every property is virtual, so a subclass can override how a field is read, stored or
    /// announced. The constructor only passes the entity to the base class, and every member here
    /// then reaches it through Inner.
    /// </summary>
    [DataContract]
    public class ApprovalStreamDecorator : Decorator<ApprovalStream>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Constructor for new entity decorator ApprovalStream
        /// </summary>
        public ApprovalStreamDecorator(ApprovalStream inner)
            : base(inner)
        {
        }

        /// <summary>
        /// XmlIgnore together with DataMember means a DataContractSerializer writes the key but an
        /// XmlSerializer skips it. The same pair sits on every scalar property below.
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public virtual Int64 ApprovalStreamID
        {
            get
            {
                return Inner.ApprovalStreamID;
            }
            set
            {
                // The guard makes repeat assignments silent: setting ApprovalStreamID from 7 to 7
                // skips both notices and the write, so bound controls are not told of a change
                // that did not happen.
                if (Inner.ApprovalStreamID != value)
                {
                    // The changing notice comes before Inner is written, so a listener reached
                    // through it still reads the old value. The changed notice follows the write
                    // and sees the new one.
                    NotifyPropertyChanging("ApprovalStreamID");
                    Inner.ApprovalStreamID = value;
                    NotifyPropertyChanged("ApprovalStreamID");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual Boolean Enabled
        {
            get
            {
                return Inner.Enabled;
            }
            set
            {
                if (Inner.Enabled != value)
                {
                    NotifyPropertyChanging("Enabled");
                    Inner.Enabled = value;
                    NotifyPropertyChanged("Enabled");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual String StreamType
        {
            get
            {
                return Inner.StreamType;
            }
            set
            {
                // For strings, != compares content, so an equal string built elsewhere raises
                // nothing. Null and an empty string count as different values and do raise both
                // notices.
                if (Inner.StreamType != value)
                {
                    NotifyPropertyChanging("StreamType");
                    Inner.StreamType = value;
                    NotifyPropertyChanged("StreamType");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual String Name
        {
            get
            {
                return Inner.Name;
            }
            set
            {
                if (Inner.Name != value)
                {
                    NotifyPropertyChanging("Name");
                    Inner.Name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual String Description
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

        [XmlIgnore]
        [DataMember]
        public virtual String Condition
        {
            get
            {
                return Inner.Condition;
            }
            set
            {
                if (Inner.Condition != value)
                {
                    NotifyPropertyChanging("Condition");
                    Inner.Condition = value;
                    NotifyPropertyChanged("Condition");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual String RawCondition
        {
            get
            {
                return Inner.RawCondition;
            }
            set
            {
                if (Inner.RawCondition != value)
                {
                    NotifyPropertyChanging("RawCondition");
                    Inner.RawCondition = value;
                    NotifyPropertyChanged("RawCondition");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual Int64 OrderIndex
        {
            get
            {
                return Inner.OrderIndex;
            }
            set
            {
                if (Inner.OrderIndex != value)
                {
                    NotifyPropertyChanging("OrderIndex");
                    Inner.OrderIndex = value;
                    NotifyPropertyChanged("OrderIndex");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual DateTime? EffectiveDate
        {
            get
            {
                return Inner.EffectiveDate;
            }
            set
            {
                // The lifted comparison on DateTime? treats null to null as no change and null to
                // a date, or a date to null, as a change. Two dates count as equal when their
                // ticks match, regardless of Kind.
                if (Inner.EffectiveDate != value)
                {
                    NotifyPropertyChanging("EffectiveDate");
                    Inner.EffectiveDate = value;
                    NotifyPropertyChanged("EffectiveDate");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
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

        [XmlIgnore]
        [DataMember]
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

        [XmlIgnore]
        [DataMember]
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

        [XmlIgnore]
        [DataMember]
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

        [XmlIgnore]
        [DataMember]
        public virtual Byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
            set
            {
                // Byte[] is compared by reference. A fresh array holding the same bytes still
                // counts as a change and raises both notices, while editing bytes inside the
                // current array goes through no setter and raises none.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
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

        [XmlIgnore]
        [DataMember]
        public virtual Boolean IsDeleted
        {
            get
            {
                return Inner.IsDeleted;
            }
            set
            {
                // IsDeleted is only a flag passed to the entity. Setting it here raises the usual
                // notices and removes nothing.
                if (Inner.IsDeleted != value)
                {
                    NotifyPropertyChanging("IsDeleted");
                    Inner.IsDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        /// <summary>
        /// Without DataMember, the set is left out of data-contract messages as well as XML. The
        /// setter only sees whole-set replacement; adding or removing jobs in the current set never
        /// passes through here.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<ApprovalJob> Jobs
        {
            get
            {
                return Inner.Jobs;
            }
            set
            {
                if (Inner.Jobs != value)
                {
                    NotifyPropertyChanging("Jobs");
                    Inner.Jobs = value;
                    NotifyPropertyChanged("Jobs");
                }
            }
        }

        /// <summary>
        /// As with Jobs, the notice is named Steps and fires for a replaced set, not for changes to
        /// its members.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<ApprovalStep> Steps
        {
            get
            {
                return Inner.Steps;
            }
            set
            {
                if (Inner.Steps != value)
                {
                    NotifyPropertyChanging("Steps");
                    Inner.Steps = value;
                    NotifyPropertyChanged("Steps");
                }
            }
        }

    }
}
