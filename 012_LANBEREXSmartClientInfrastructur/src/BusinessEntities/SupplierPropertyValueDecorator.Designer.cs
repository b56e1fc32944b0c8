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
    public class SupplierPropertyValueDecorator : Decorator<LANBEREX.Infrastructure.Domain.SupplierPropertyValue>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        #region Constructor        
        /// <summary>
        /// Initializes a new instance of the <see cref="SupplierPropertyValueDecorator" /> class using the specified inner instance.
        /// </summary>
        /// <param name="inner">The inner <see cref="SupplierPropertyValue" />.</param>
        public SupplierPropertyValueDecorator(LANBEREX.Infrastructure.Domain.SupplierPropertyValue inner) : base(inner)
        {
        }
        #endregion
    
        #region Scalar Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long SupplierPropertyValueID
        {
            get
            {
                return Inner.SupplierPropertyValueID;
            }
            set
            {
                if (Inner.SupplierPropertyValueID != value)
                {
                    NotifyPropertyChanging("SupplierPropertyValueID");
                    Inner.SupplierPropertyValueID = value;
                    NotifyPropertyChanged("SupplierPropertyValueID");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long SupplierID
        {
            get
            {
                return Inner.SupplierID;
            }
            set
            {
                if (Inner.SupplierID != value)
                {
                    NotifyPropertyChanging("SupplierID");
                    Inner.SupplierID = value;
                    NotifyPropertyChanged("SupplierID");
                }
            }
        }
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
        public virtual SqlVariant PropertyValue
        {
            get
            {
                return Inner.PropertyValue;
            }
            set
            {
                if (Inner.PropertyValue != value)
                {
                    NotifyPropertyChanging("PropertyValue");
                    Inner.PropertyValue = value;
                    NotifyPropertyChanged("PropertyValue");
                }
            }
        }

        #endregion
    
        #region Navigation Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        public virtual Property Property
        {
            get
            {
                return Inner.Property;
            }
            set
            {
                if (Inner.Property != value)
                {
                    NotifyPropertyChanging("Property");
                    Inner.Property = value;
                    Inner.PropertyID = value == null ? (long)default(long) : value.PropertyID;
                    NotifyPropertyChanged("Property");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        public virtual Supplier Supplier
        {
            get
            {
                return Inner.Supplier;
            }
            set
            {
                if (Inner.Supplier != value)
                {
                    NotifyPropertyChanging("Supplier");
                    Inner.Supplier = value;
                    Inner.SupplierID = value == null ? (long)default(long) : value.SupplierID;
                    NotifyPropertyChanged("Supplier");
                }
            }
        }

        #endregion
    }
}
