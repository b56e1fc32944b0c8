/*
 * Wraps a domain ClientProperty and forwards every property to it, adding change notifications
 * around real changes. Scalar setters skip equal values; otherwise they call
 * NotifyPropertyChanging, write Inner, then call NotifyPropertyChanged, so listeners see the old
 * value first and the new one after. The two single-reference navigation properties,
 * ParentProperty and WorkflowDefinition, also write their nullable foreign keys on Inner. The
 * ObservableSet properties only swap the whole collection reference. Scalars are marked for
 * data-contract serialization and navigation members are not, so a serialized copy carries IDs but
 * no related objects or collections.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    //Decorator class for Entity "IClientProperty"
    [DataContract]
    public class ClientPropertyDecorator : Decorator<LANBEREX.Infrastructure.Domain.ClientProperty>,
        System.ComponentModel.IEditableObject,
        System.ComponentModel.INotifyPropertyChanging
    {
        #region Constructors

        /// <summary>
        /// All values live in the ClientProperty handed to the base class. The properties here read
        /// and write through Inner and keep nothing of their own.
        /// </summary>
        public ClientPropertyDecorator(LANBEREX.Infrastructure.Domain.ClientProperty inner)
            : base(inner) { }

        #endregion

        #region Domain Property Decoration Methods

        #region Normal Properties

        /// <summary>
        /// DataMember puts the scalar into data-contract serialization, while XmlIgnore keeps
        /// XmlSerializer from writing it.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual long PropertyID
        {
            get { return Inner.PropertyID; }
            set
            {
                // When PropertyID already equals the value nothing happens, so assigning the same
                // key repeatedly raises no events.
                if (Inner.PropertyID != value)
                {
                    NotifyPropertyChanging("PropertyID");
                    Inner.PropertyID = value;
                    NotifyPropertyChanged("PropertyID");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual string PropertyName
        {
            get { return Inner.PropertyName; }
            set
            {
                if (Inner.PropertyName != value)
                {
                    NotifyPropertyChanging("PropertyName");
                    Inner.PropertyName = value;
                    NotifyPropertyChanged("PropertyName");
                }
            }
        }

        /// <summary>
        /// This is a nullable key. The lifted != treats null and 0 as different and two nulls as
        /// equal. Clearing a key that holds 5 gives one Changing/Changed pair, and clearing it
        /// again gives none.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual long? ParentPropertyID
        {
            get { return Inner.ParentPropertyID; }
            set
            {
                if (Inner.ParentPropertyID != value)
                {
                    NotifyPropertyChanging("ParentPropertyID");
                    Inner.ParentPropertyID = value;
                    NotifyPropertyChanged("ParentPropertyID");
                }
            }
        }

        /// <summary>
        /// Any short is passed to Inner unchanged; no range or set of allowed codes is checked
        /// here.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual short DataType
        {
            get { return Inner.DataType; }
            set
            {
                if (Inner.DataType != value)
                {
                    NotifyPropertyChanging("DataType");
                    Inner.DataType = value;
                    NotifyPropertyChanged("DataType");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual bool IsLookUp
        {
            get { return Inner.IsLookUp; }
            set
            {
                if (Inner.IsLookUp != value)
                {
                    NotifyPropertyChanging("IsLookUp");
                    Inner.IsLookUp = value;
                    NotifyPropertyChanged("IsLookUp");
                }
            }
        }

        /// <summary>
        /// Like PropertyName, this is compared by string value, so an equal text is ignored.
        /// Replacing an empty string with null, or the reverse, is a change.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual string PropertyDisplayName
        {
            get { return Inner.PropertyDisplayName; }
            set
            {
                if (Inner.PropertyDisplayName != value)
                {
                    NotifyPropertyChanging("PropertyDisplayName");
                    Inner.PropertyDisplayName = value;
                    NotifyPropertyChanged("PropertyDisplayName");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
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

        /// <summary>
        /// Arrays are compared by reference, so a fresh byte[] is always written and announced,
        /// even when its bytes match the stored ones.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        /// <summary>
        /// DateTime != looks only at ticks, so a value that differs just in Kind is not written and
        /// raises no events.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }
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
        [System.Xml.Serialization.XmlIgnore]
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
        [System.Xml.Serialization.XmlIgnore]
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
        [System.Xml.Serialization.XmlIgnore]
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

        /// <summary>
        /// Only stores the flag. No setter in this class consults IsSystem or IsReadOnly, so both
        /// flags can be changed and the other properties still accept writes whatever they hold.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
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
        [System.Xml.Serialization.XmlIgnore]
        public virtual bool IsReadOnly
        {
            get { return Inner.IsReadOnly; }
            set
            {
                if (Inner.IsReadOnly != value)
                {
                    NotifyPropertyChanging("IsReadOnly");
                    Inner.IsReadOnly = value;
                    NotifyPropertyChanged("IsReadOnly");
                }
            }
        }

        /// <summary>
        /// Guid comparison is by value, so assigning an equal Guid is ignored.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual Guid UniqueID
        {
            get { return Inner.UniqueID; }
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
        /// Holds the same key that the WorkflowDefinition setter writes directly on Inner. Setting
        /// this ID alone does not touch the WorkflowDefinition reference.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual long? WorkflowDefinitionID
        {
            get { return Inner.WorkflowDefinitionID; }
            set
            {
                if (Inner.WorkflowDefinitionID != value)
                {
                    NotifyPropertyChanging("WorkflowDefinitionID");
                    Inner.WorkflowDefinitionID = value;
                    NotifyPropertyChanged("WorkflowDefinitionID");
                }
            }
        }

		#endregion

		#region Navigation Properties

        /// <summary>
        /// This is a collection-valued navigation without DataMember, so data-contract
        /// serialization omits it. The setter only replaces the set reference, and adding or
        /// removing items in the set raises nothing through this class.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.ClientPropertyValue> ClientPropertyValues
        {
            get { return Inner.ClientPropertyValues; }
            set
            {
                // Assigning the set instance already held is a no-op and raises no events.
                if (Inner.ClientPropertyValues != value)
                {
                    NotifyPropertyChanging("ClientPropertyValues");
                    Inner.ClientPropertyValues = value;
                    NotifyPropertyChanged("ClientPropertyValues");
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.EmployeePropertyValue> EmployeePropertyValues
        {
            get { return Inner.EmployeePropertyValues; }
            set
            {
                if (Inner.EmployeePropertyValues != value)
                {
                    NotifyPropertyChanging("EmployeePropertyValues");
                    Inner.EmployeePropertyValues = value;
                    NotifyPropertyChanged("EmployeePropertyValues");
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.MatterPropertyValue> MatterPropertyValues
        {
            get { return Inner.MatterPropertyValues; }
            set
            {
                if (Inner.MatterPropertyValues != value)
                {
                    NotifyPropertyChanging("MatterPropertyValues");
                    Inner.MatterPropertyValues = value;
                    NotifyPropertyChanged("MatterPropertyValues");
                }
            }
        }

        /// <summary>
        /// Typed as Property rather than ClientProperty; the setter keeps ParentPropertyID matched
        /// to whatever is assigned.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.Property ParentProperty
        {
            get { return Inner.ParentProperty; }
            set
            {
                if (Inner.ParentProperty != value)
                {
                    NotifyPropertyChanging("ParentProperty");
                    Inner.ParentProperty = value;
                    // Clearing the parent sets ParentPropertyID to null rather than 0; a parent
                    // with PropertyID 7 writes 7. Only the ParentProperty name is announced, never
                    // ParentPropertyID.
                    Inner.ParentPropertyID = (value == null ? null : value.PropertyID);
                    NotifyPropertyChanged("ParentProperty");
                }
            }
        }

        /// <summary>
        /// Replaces the whole set. No foreign key is written, unlike the ParentProperty and
        /// WorkflowDefinition setters.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Property> Properties
        {
            get { return Inner.Properties; }
            set
            {
                if (Inner.Properties != value)
                {
                    NotifyPropertyChanging("Properties");
                    Inner.Properties = value;
                    NotifyPropertyChanged("Properties");
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.PropertyValue> PropertyValues
        {
            get { return Inner.PropertyValues; }
            set
            {
                if (Inner.PropertyValues != value)
                {
                    NotifyPropertyChanging("PropertyValues");
                    Inner.PropertyValues = value;
                    NotifyPropertyChanged("PropertyValues");
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the other set-valued navigations: the reference is swapped
        /// and announced, and nothing else on Inner changes.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.SupplierPropertyValue> SupplierPropertyValues
        {
            get { return Inner.SupplierPropertyValues; }
            set
            {
                if (Inner.SupplierPropertyValues != value)
                {
                    NotifyPropertyChanging("SupplierPropertyValues");
                    Inner.SupplierPropertyValues = value;
                    NotifyPropertyChanged("SupplierPropertyValues");
                }
            }
        }

        /// <summary>
        /// Excluded from data-contract serialization like the other navigation members, so only
        /// WorkflowDefinitionID is sent.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.WorkflowDefinition WorkflowDefinition
        {
            get { return Inner.WorkflowDefinition; }
            set
            {
                if (Inner.WorkflowDefinition != value)
                {
                    NotifyPropertyChanging("WorkflowDefinition");
                    Inner.WorkflowDefinition = value;
                    // Null clears the nullable key to null; otherwise value.WorkflowDefinitionID
                    // is copied. This happens between the two WorkflowDefinition notifications and
                    // raises no separate WorkflowDefinitionID event.
                    Inner.WorkflowDefinitionID = (value == null ? null : value.WorkflowDefinitionID);
                    NotifyPropertyChanged("WorkflowDefinition");
                }
            }
        }

		#endregion

		#endregion
	}
}
