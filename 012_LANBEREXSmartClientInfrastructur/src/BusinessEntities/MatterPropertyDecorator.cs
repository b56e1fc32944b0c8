/*
 * Wraps a MatterProperty and exposes its columns, two nullable keys, six collections and two
 * single references as properties that read and write the wrapped entity through Inner. Each
 * setter compares the incoming value with the current one and, only on a difference, calls
 * NotifyPropertyChanging, writes Inner and calls NotifyPropertyChanged, all with the property's
 * name. The scalar columns carry DataMember, while the collections and references do not, and
 * every member carries XmlIgnore. Assigning ParentProperty or WorkflowDefinition also rewrites the
 * matching nullable key, using null rather than 0 when the reference is cleared. The collection
 * setters replace whole sets; edits inside a set never pass through this class.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    [DataContract]
    public class MatterPropertyDecorator : Decorator<MatterProperty>
    {
        
        /// <summary>
        /// The MatterProperty given here goes to the base constructor as it is, and every property
        /// below reaches it only through Inner.
        /// </summary>
        public MatterPropertyDecorator(MatterProperty inner) : base(inner)
        {
        }

        [DataMember]
        [XmlIgnore]
        public virtual long PropertyID
        {
            get => Inner.PropertyID;
            set
            {
                // An equal value ends the setter with no calls and no write, so setting PropertyID
                // to 4 when it is already 4 is a no-op.
                if (Inner.PropertyID != value)
                {
                    NotifyPropertyChanging("PropertyID");
                    Inner.PropertyID = value;
                    NotifyPropertyChanged("PropertyID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string PropertyName
        {
            get => Inner.PropertyName;
            set
            {
                // String != compares content, so an equal string from another instance is ignored,
                // while null and the empty string count as different.
                if (Inner.PropertyName != value)
                {
                    NotifyPropertyChanging("PropertyName");
                    Inner.PropertyName = value;
                    NotifyPropertyChanged("PropertyName");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual Nullable<long> ParentPropertyID
        {
            get => Inner.ParentPropertyID;
            set
            {
                // Nullable != is lifted. Null against null is equal, so no calls are made, while
                // null against 3, or 3 against 8, is a change and raises both calls.
                if (Inner.ParentPropertyID != value)
                {
                    NotifyPropertyChanging("ParentPropertyID");
                    Inner.ParentPropertyID = value;
                    NotifyPropertyChanged("ParentPropertyID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual Int16 DataType
        {
            // DataType is a 16-bit signed value, so only numbers from -32768 to 32767 can be
            // stored.
            get => Inner.DataType;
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
        [XmlIgnore]
        public virtual Boolean IsLookUp
        {
            get => Inner.IsLookUp;
            set
            {
                // For the Boolean flags, only a flip between true and false gets past the guard;
                // assigning the current value does nothing.
                if (Inner.IsLookUp != value)
                {
                    NotifyPropertyChanging("IsLookUp");
                    Inner.IsLookUp = value;
                    NotifyPropertyChanged("IsLookUp");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string PropertyDisplayName
        {
            get => Inner.PropertyDisplayName;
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
        [XmlIgnore]
        public virtual string Description
        {
            get => Inner.Description;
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
            get => Inner.Timestamp;
            set
            {
                // Array != compares references, so a new array with identical bytes raises both
                // calls, and changes to bytes inside the current array bypass this setter.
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
            get => Inner.CreatedOn;
            set
            {
                // DateTime equality compares ticks and ignores Kind, so a value that differs only
                // in Kind is not written.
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
            get => Inner.CreatedBy;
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
            get => Inner.LastUpdatedOn;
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
            get => Inner.LastUpdatedBy;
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
        public virtual Boolean IsSystem
        {
            get => Inner.IsSystem;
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
        public virtual Boolean IsReadOnly
        {
            get => Inner.IsReadOnly;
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
        
        [DataMember]
        [XmlIgnore]
        public virtual Guid UniqueID
        {
            get => Inner.UniqueID;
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
        [XmlIgnore]
        public virtual Nullable<long> WorkflowDefinitionID
        {
            get => Inner.WorkflowDefinitionID;
            set
            {
                // Assigning WorkflowDefinitionID alone leaves the WorkflowDefinition reference
                // untouched, so the key and the reference can disagree until the reference is set
                // again.
                if (Inner.WorkflowDefinitionID != value)
                {
                    NotifyPropertyChanging("WorkflowDefinitionID");
                    Inner.WorkflowDefinitionID = value;
                    NotifyPropertyChanged("WorkflowDefinitionID");
                }
            }
        }

        /// <summary>
        /// The collection properties have no DataMember, so they stay out of the data contract, and
        /// XmlIgnore keeps them out of XmlSerializer output as well.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<ClientPropertyValue> ClientPropertyValues
        {
            get => Inner.ClientPropertyValues;
            set
            {
                // Only assigning a different set object passes the guard. Adding or removing items
                // in the current set does not go through this setter and makes no call from this
                // class.
                if (Inner.ClientPropertyValues != value)
                {
                    NotifyPropertyChanging("ClientPropertyValues");
                    Inner.ClientPropertyValues = value;
                    NotifyPropertyChanged("ClientPropertyValues");
                }
            }
        }
        
        [XmlIgnore]
        public virtual ObservableSet<EmployeePropertyValue> EmployeePropertyValues
        {
            get => Inner.EmployeePropertyValues;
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
        
        [XmlIgnore]
        public virtual ObservableSet<MatterPropertyValue> MatterPropertyValues
        {
            get => Inner.MatterPropertyValues;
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
        
        [XmlIgnore]
        public virtual Property ParentProperty
        {
            get => Inner.ParentProperty;
            set
            {
                if (Inner.ParentProperty != value)
                {
                    NotifyPropertyChanging("ParentProperty");
                    Inner.ParentProperty = value;
                    // Unlike the non-nullable keys in the other decorators, clearing the reference
                    // stores null, not 0. A parent whose PropertyID is 12 sets ParentPropertyID to
                    // 12, and null sets it to null. The key is written to Inner directly, so no
                    // ParentPropertyID name is passed to the notify calls.
                    Inner.ParentPropertyID = value == null ? null : value.PropertyID;
                    NotifyPropertyChanged("ParentProperty");
                }
            }
        }
        
        [XmlIgnore]
        public virtual ObservableSet<Property> Properties
        {
            get => Inner.Properties;
            set
            {
                // Replacing Properties swaps the whole set in Inner. The guard compares the new
                // set with the current one, so reassigning the same set does nothing.
                if (Inner.Properties != value)
                {
                    NotifyPropertyChanging("Properties");
                    Inner.Properties = value;
                    NotifyPropertyChanged("Properties");
                }
            }
        }
        
        [XmlIgnore]
        public virtual ObservableSet<PropertyValue> PropertyValues
        {
            get => Inner.PropertyValues;
            set
            {
                // PropertyValues and SupplierPropertyValues work like the other collections: a new
                // set object is stored whole, between the two notify calls.
                if (Inner.PropertyValues != value)
                {
                    NotifyPropertyChanging("PropertyValues");
                    Inner.PropertyValues = value;
                    NotifyPropertyChanged("PropertyValues");
                }
            }
        }
        
        [XmlIgnore]
        public virtual ObservableSet<SupplierPropertyValue> SupplierPropertyValues
        {
            get => Inner.SupplierPropertyValues;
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
        
        [XmlIgnore]
        public virtual WorkflowDefinition WorkflowDefinition
        {
            get => Inner.WorkflowDefinition;
            set
            {
                if (Inner.WorkflowDefinition != value)
                {
                    NotifyPropertyChanging("WorkflowDefinition");
                    Inner.WorkflowDefinition = value;
                    // Like ParentProperty, clearing the reference sets WorkflowDefinitionID to
                    // null, and a definition with WorkflowDefinitionID 6 sets it to 6. Only the
                    // name WorkflowDefinition reaches the notify calls.
                    Inner.WorkflowDefinitionID = value == null ? null : value.WorkflowDefinitionID;
                    NotifyPropertyChanged("WorkflowDefinition");
                }
            }
        }

    }
}
