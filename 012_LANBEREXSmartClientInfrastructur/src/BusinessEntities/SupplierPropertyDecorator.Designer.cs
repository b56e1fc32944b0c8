namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{    
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.SmartClient.Infrastructure.Interface;
    

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract]
    public class SupplierPropertyDecorator : Decorator<LANBEREX.Infrastructure.Domain.SupplierProperty>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        #region Constructor        
        /// <summary>
        /// Initializes a new instance of the <see cref="SupplierPropertyDecorator" /> class using the specified inner instance.
        /// </summary>
        /// <param name="inner">The inner <see cref="SupplierProperty" />.</param>
        public SupplierPropertyDecorator(LANBEREX.Infrastructure.Domain.SupplierProperty inner) : base(inner)
        {
        }
        #endregion
    
        #region Scalar Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long PropertyID
        {
            get
            {
                return Inner.PropertyID;
            }
            set
            {
                if (Inner.PropertyID != value)
                {
                    NotifyPropertyChanging("PropertyID");
                    Inner.PropertyID = value;
                    NotifyPropertyChanged("PropertyID");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string PropertyName
        {
            get
            {
                return Inner.PropertyName;
            }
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
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual Nullable<long> ParentPropertyID
        {
            get
            {
                return Inner.ParentPropertyID;
            }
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
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual short DataType
        {
            get
            {
                return Inner.DataType;
            }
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
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool IsLookUp
        {
            get
            {
                return Inner.IsLookUp;
            }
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
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string PropertyDisplayName
        {
            get
            {
                return Inner.PropertyDisplayName;
            }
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
        /// <summary>
        /// No Metadata Documentation available.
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
        /// No Metadata Documentation available.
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
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
        /// <summary>
        /// No Metadata Documentation available.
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
        /// No Metadata Documentation available.
        /// </summary>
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
                if (Inner.LastUpdatedOn != value)
                {
                    NotifyPropertyChanging("LastUpdatedOn");
                    Inner.LastUpdatedOn = value;
                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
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
                if (Inner.LastUpdatedBy != value)
                {
                    NotifyPropertyChanging("LastUpdatedBy");
                    Inner.LastUpdatedBy = value;
                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool IsSystem
        {
            get
            {
                return Inner.IsSystem;
            }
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
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool IsReadOnly
        {
            get
            {
                return Inner.IsReadOnly;
            }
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
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Guid UniqueID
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
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual Nullable<long> WorkflowDefinitionID
        {
            get
            {
                return Inner.WorkflowDefinitionID;
            }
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
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<ClientPropertyValue> ClientPropertyValues
        {
            get
            {
                return Inner.ClientPropertyValues;
            }
            set
            {
                if (Inner.ClientPropertyValues != value)
                {
                    NotifyPropertyChanging("ClientPropertyValues");
                    Inner.ClientPropertyValues = value;
                    NotifyPropertyChanged("ClientPropertyValues");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<EmployeePropertyValue> EmployeePropertyValues
        {
            get
            {
                return Inner.EmployeePropertyValues;
            }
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
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<MatterPropertyValue> MatterPropertyValues
        {
            get
            {
                return Inner.MatterPropertyValues;
            }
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
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        public virtual Property ParentProperty
        {
            get
            {
                return Inner.ParentProperty;
            }
            set
            {
                if (Inner.ParentProperty != value)
                {
                    NotifyPropertyChanging("ParentProperty");
                    Inner.ParentProperty = value;
                    Inner.ParentPropertyID = value == null ? (long?)null : value.PropertyID;
                    NotifyPropertyChanged("ParentProperty");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<Property> Properties
        {
            get
            {
                return Inner.Properties;
            }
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
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<PropertyValue> PropertyValues
        {
            get
            {
                return Inner.PropertyValues;
            }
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
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<SupplierPropertyValue> SupplierPropertyValues
        {
            get
            {
                return Inner.SupplierPropertyValues;
            }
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
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        public virtual WorkflowDefinition WorkflowDefinition
        {
            get
            {
                return Inner.WorkflowDefinition;
            }
            set
            {
                if (Inner.WorkflowDefinition != value)
                {
                    NotifyPropertyChanging("WorkflowDefinition");
                    Inner.WorkflowDefinition = value;
                    Inner.WorkflowDefinitionID = value == null ? (long?)null : value.WorkflowDefinitionID;
                    NotifyPropertyChanged("WorkflowDefinition");
                }
            }
        }

        #endregion
    }
}
