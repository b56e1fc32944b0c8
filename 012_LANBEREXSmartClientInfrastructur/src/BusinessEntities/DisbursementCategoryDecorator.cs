/*
 * Wraps a DisbursementCategory entity so that each property write goes to the wrapped object with
 * change events raised around it, while every read comes straight from Inner. The decorator holds
 * no copy of the data, so the inner entity always holds the current values. Each setter compares
 * the new value with the current one, raises NotifyPropertyChanging, assigns, then raises
 * NotifyPropertyChanged with the same property name. Scalar properties are marked for
 * data-contract serialization and hidden from XmlSerializer, and the Disbursements collection is
 * hidden from both.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    #region Concrete Decorators

    /// <summary>
    /// Only members marked DataMember take part in data-contract serialization, so the scalar
    /// properties below are written and the Disbursements collection is not. No members for the
    /// notification and editing interfaces are declared in this class, so they come from
    /// Decorator&lt;DisbursementCategory&gt;.
    /// </summary>
    [DataContract]
    public class DisbursementCategoryDecorator : Decorator<DisbursementCategory>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Hands the wrapped entity to the base class, where it becomes Inner. Every property below
        /// reads and writes through it, so changes made directly on that entity show up here but
        /// raise no events from this decorator.
        /// </summary>
        public DisbursementCategoryDecorator(DisbursementCategory inner)
            : base(inner)
        {

        }

        #region Fields

        [DataMember]
        [XmlIgnore]
        public virtual long DisbursementCategoryID
        {
            get { return Inner.DisbursementCategoryID; }

            set
            {
                // The guard skips both events and the write when the value is unchanged, so
                // assigning 5 to an ID that is already 5 produces no notification.
                // NotifyPropertyChanging runs before the write, so its handlers still read the old
                // value through the getter.
                if (Inner.DisbursementCategoryID != value)
                {
                    NotifyPropertyChanging("DisbursementCategoryID");
                    Inner.DisbursementCategoryID = value;
                    NotifyPropertyChanged("DisbursementCategoryID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual string DisbursementCategoryName
        {
            get { return Inner.DisbursementCategoryName; }

            set
            {
                // String != compares contents, so assigning a different string instance with the
                // same text raises nothing and leaves the stored instance in place.
                if (Inner.DisbursementCategoryName != value)
                {
                    NotifyPropertyChanging("DisbursementCategoryName");
                    Inner.DisbursementCategoryName = value;
                    NotifyPropertyChanged("DisbursementCategoryName");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual string DisbursementCategoryCode
        {
            get { return Inner.DisbursementCategoryCode; }

            set
            {
                if (Inner.DisbursementCategoryCode != value)
                {
                    NotifyPropertyChanging("DisbursementCategoryCode");
                    Inner.DisbursementCategoryCode = value;
                    NotifyPropertyChanged("DisbursementCategoryCode");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual string DisbursementCategoryType
        {
            get { return Inner.DisbursementCategoryType; }

            set
            {
                if (Inner.DisbursementCategoryType != value)
                {
                    NotifyPropertyChanging("DisbursementCategoryType");
                    Inner.DisbursementCategoryType = value;
                    NotifyPropertyChanged("DisbursementCategoryType");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual bool IsSystem
        {
            get { return Inner.IsSystem; }

            set
            {
                if (Inner.IsSystem != value)
                {
                    NotifyPropertyChanging("IsSystem");
                    Inner.IsSystem = value;
                    NotifyPropertyChanged("IsSystem");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual string Description
        {
            get { return Inner.Description; }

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
        [XmlIgnore]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }

            set
            {
                // For a byte array != compares references, not contents, so a new array holding
                // the same bytes still raises both events and replaces the stored array.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }

            set
            {
                // DateTime != compares ticks only, so a value that differs from the current one
                // only in its Kind is treated as unchanged and is not written.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual string CreatedBy
        {
            get { return Inner.CreatedBy; }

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
        [XmlIgnore]
        public virtual DateTime LastUpdatedOn
        {
            get { return Inner.LastUpdatedOn; }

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
        [XmlIgnore]
        public virtual string LastUpdatedBy
        {
            get { return Inner.LastUpdatedBy; }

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
        [XmlIgnore]
        public virtual bool IsDeleted
        {
            get { return Inner.IsDeleted; }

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
        [XmlIgnore]
        public virtual Guid UniqueID
        {
            get { return Inner.UniqueID; }

            set
            {
                // Guid != compares by value, so a separately parsed copy of the same Guid raises
                // nothing.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        #endregion

        #region compund properties

        [XmlIgnore]
        public virtual ObservableSet<Disbursement> Disbursements
        {
            get { return Inner.Disbursements; }

            set
            {
                // The set is compared by reference. Assigning another set with the same members
                // raises both events, while adding to or removing from the current set goes
                // through the set itself and never reaches this setter.
                if (!ReferenceEquals(Inner.Disbursements, value))
                {
                    NotifyPropertyChanging("Disbursements");
                    Inner.Disbursements = value;
                    NotifyPropertyChanged("Disbursements");
                }
            }
        }
        #endregion
    }
    #endregion
}
