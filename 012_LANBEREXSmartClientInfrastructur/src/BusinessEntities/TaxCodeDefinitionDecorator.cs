/*
 * Wraps a TaxCodeDefinition domain entity and exposes its fields as properties that read and write
 * the inherited Inner object. Every setter compares the new value with the current one and, only
 * if they differ, raises a changing notification, writes through, then raises a changed
 * notification. The scalar fields are data members. The JournalAccounts and TaskTypes collections
 * are not, and replacing them follows the same guard-and-notify sequence with no extra fields
 * touched.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.Xml.Serialization;
using LANBEREX.WebService.ServiceContracts;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Decorator class for TaxCodeDefinition
    /// </summary>
    [DataContract]
    public class TaxCodeDefinitionDecorator : LANBEREX.SmartClient.Infrastructure.Interface.Decorator<LANBEREX.Infrastructure.Domain.TaxCodeDefinition>, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// All state lives in the entity passed here, so reading any property right after
        /// construction returns that entity's current values.
        /// </summary>
        public TaxCodeDefinitionDecorator(LANBEREX.Infrastructure.Domain.TaxCodeDefinition inner) : base(inner)
        {
        }

		#region /// <summary> TaxCodeDefinitionDecorator related property changes  ///

        /// <summary>
        /// TaxCodeDefinitionID
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long TaxCodeDefinitionID
        {
            get
            {
                return Inner.TaxCodeDefinitionID;
            }
            set
            {
                // Guard against equal values so repeated assignments, such as a binding writing
                // back an unchanged value, raise no events.
                if (Inner.TaxCodeDefinitionID != value)
                {
                    // Firing before the write lets a changing handler still read the old value
                    // through the getter.
                    NotifyPropertyChanging("TaxCodeDefinitionID");
                    Inner.TaxCodeDefinitionID = value;
                    // Raised after the write so handlers observe the value now held by Inner.
                    NotifyPropertyChanged("TaxCodeDefinitionID");
                }
            }
        }

        /// <summary>
        /// CodeName
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string CodeName
        {
            get
            {
                return Inner.CodeName;
            }
            set
            {
                // String inequality compares text, so the same name in a new string instance is
                // not a change. Null versus an empty string is a change.
                if (Inner.CodeName != value)
                {
                    NotifyPropertyChanging("CodeName");
                    Inner.CodeName = value;
                    NotifyPropertyChanged("CodeName");
                }
            }
        }

        /// <summary>
        /// TaxRate
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal TaxRate
        {
            get
            {
                return Inner.TaxRate;
            }
            set
            {
                // Decimal equality is numeric and ignores scale: 0.5 and 0.50 compare equal, so
                // changing one to the other writes nothing and keeps the stored scale.
                if (Inner.TaxRate != value)
                {
                    NotifyPropertyChanging("TaxRate");
                    Inner.TaxRate = value;
                    NotifyPropertyChanged("TaxRate");
                }
            }
        }

        /// <summary>
        /// DisplayName
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string DisplayName
        {
            get
            {
                return Inner.DisplayName;
            }
            set
            {
                // Each text property is guarded independently, so changing DisplayName leaves
                // CodeName and Description as they were.
                if (Inner.DisplayName != value)
                {
                    NotifyPropertyChanging("DisplayName");
                    Inner.DisplayName = value;
                    NotifyPropertyChanged("DisplayName");
                }
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember]
        [XmlIgnore]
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

        /// <summary>
        /// Expression
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string Expression
        {
            get
            {
                return Inner.Expression;
            }
            set
            {
                // Expression and InverseExpression are separate strings. Setting one never touches
                // the other, so a caller changing one must set the other itself if they are meant
                // to correspond.
                if (Inner.Expression != value)
                {
                    NotifyPropertyChanging("Expression");
                    Inner.Expression = value;
                    NotifyPropertyChanged("Expression");
                }
            }
        }

        /// <summary>
        /// InverseExpression
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string InverseExpression
        {
            get
            {
                return Inner.InverseExpression;
            }
            set
            {
                if (Inner.InverseExpression != value)
                {
                    NotifyPropertyChanging("InverseExpression");
                    Inner.InverseExpression = value;
                    NotifyPropertyChanged("InverseExpression");
                }
            }
        }

        /// <summary>
        /// Timestamp
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
            set
            {
                // Byte arrays compare by reference here. Any newly assigned array notifies even
                // with identical bytes, and in-place edits to the current array bypass this setter
                // entirely.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        /// <summary>
        /// CreatedOn
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime CreatedOn
        {
            get
            {
                return Inner.CreatedOn;
            }
            set
            {
                // DateTime equality looks at ticks only, so a value differing solely in Kind
                // counts as unchanged and is not written.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        /// <summary>
        /// CreatedBy
        /// </summary>
        [DataMember]
        [XmlIgnore]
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

        /// <summary>
        /// LastUpdatedOn
        /// </summary>
        [DataMember]
        [XmlIgnore]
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

        /// <summary>
        /// LastUpdatedBy
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string LastUpdatedBy
        {
            get
            {
                return Inner.LastUpdatedBy;
            }
            set
            {
                // Like CreatedBy, this is a plain pass-through. Nothing here stamps LastUpdatedOn
                // when this field changes.
                if (Inner.LastUpdatedBy != value)
                {
                    NotifyPropertyChanging("LastUpdatedBy");
                    Inner.LastUpdatedBy = value;
                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }

        /// <summary>
        /// UniqueID
        /// </summary>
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
                // Guids compare by value, so assigning an equal Guid is a no-op.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        /// <summary>
        /// JournalAccounts
        /// </summary>
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.JournalAccount> JournalAccounts
        {
            // Lacking DataMember, this collection is excluded from the data contract. Callers get
            // the inner set itself, so adds and removes made through it never pass through this
            // setter.
            get
            {
                return Inner.JournalAccounts;
            }
            set
            {
                // Notifications fire only when a different set is assigned as a whole, not when
                // items inside the set change.
                if (Inner.JournalAccounts != value)
                {
                    NotifyPropertyChanging("JournalAccounts");
                    Inner.JournalAccounts = value;
                    NotifyPropertyChanged("JournalAccounts");
                }
            }
        }

        /// <summary>
        /// TaskTypes
        /// </summary>
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.TaskType> TaskTypes
        {
            get
            {
                return Inner.TaskTypes;
            }
            set
            {
                // Unlike the single-reference setters in TaskTypeFeeScaleDecorator, replacing this
                // collection syncs no ID field. Only "TaskTypes" is announced.
                if (Inner.TaskTypes != value)
                {
                    NotifyPropertyChanging("TaskTypes");
                    Inner.TaskTypes = value;
                    NotifyPropertyChanged("TaskTypes");
                }
            }
        }

		#endregion
    }
}
