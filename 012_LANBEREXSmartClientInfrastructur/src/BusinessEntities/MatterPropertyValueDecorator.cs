/*
 * Wraps a MatterPropertyValue so that every read and write goes to the wrapped instance through
 * Inner, with change-notification events raised around each write. Each setter first compares the
 * new value with the inner object's current value. Only when they differ does it raise
 * PropertyChanging, assign to the inner object and then raise PropertyChanged, so listeners
 * handling the first event still see the old value. The two navigation setters also copy the
 * related entity's key into the matching ID field, which keeps the reference and its foreign key
 * in step.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using LANBEREX.Infrastructure.Domain;

    /// <summary>
    /// Members marked DataMember take part in data contract serialization. XmlIgnore keeps each
    /// marked member out of XML serialization. PropertyValue and both navigation properties carry
    /// no DataMember, so data contract serialization skips them.
    /// </summary>
    [DataContract]
    public class MatterPropertyValueDecorator : Decorator<MatterPropertyValue>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// The decorator keeps no field values of its own, so changes made directly to the inner
        /// object show up here without raising any events.
        /// </summary>
        public MatterPropertyValueDecorator(MatterPropertyValue inner) : base(inner){}
    
    
    	#region Primitive Properties
    
    
        [DataMember]
        [XmlIgnore]
        public virtual  System.Int64 MatterPropertyValueID
        {
            get
            {
                return Inner.MatterPropertyValueID;
            }
            set
            {
                // Assigning the value already held does nothing. For example, setting
                // MatterPropertyValueID to 7 when it is already 7 raises no events.
                if (Inner.MatterPropertyValueID != value)
                {
                    // PropertyChanging is raised before the assignment and PropertyChanged after
                    // it, so the inner value is still the old one while the first event is
                    // handled.
                    NotifyPropertyChanging("MatterPropertyValueID");
                    Inner.MatterPropertyValueID = value;
                    NotifyPropertyChanged("MatterPropertyValueID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual  System.Int64 MatterID
        {
            get
            {
                return Inner.MatterID;
            }
            set
            {
                // Setting MatterID directly does not touch Matter, so the reference can end up
                // pointing at an entity whose key differs from MatterID.
                if (Inner.MatterID != value)
                {
                    NotifyPropertyChanging("MatterID");
                    Inner.MatterID = value;
                    NotifyPropertyChanged("MatterID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual  System.Int64 PropertyID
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
        
        [DataMember]
        [XmlIgnore]
        public virtual  byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
            set
            {
                // For byte arrays, != compares references, not contents. A new array holding the
                // same bytes still counts as a change and raises both events.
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
        public virtual  System.DateTime CreatedOn
        {
            get
            {
                return Inner.CreatedOn;
            }
            set
            {
                // DateTime equality compares ticks only, so two values that differ only in Kind
                // count as equal and raise no events.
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
        public virtual  System.String CreatedBy
        {
            get
            {
                return Inner.CreatedBy;
            }
            set
            {
                // String != compares the text, so a different instance with the same characters is
                // not a change. Null and an empty string do count as different.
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
        public virtual  System.DateTime LastUpdatedOn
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
        [XmlIgnore]
        public virtual  System.String LastUpdatedBy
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
        [XmlIgnore]
        public virtual  System.Guid UniqueID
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
        
        public virtual  SqlVariant PropertyValue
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
        /// This property has XmlIgnore but no DataMember, so neither XML nor data contract
        /// serialization carries the related Matter. Only MatterID travels.
        /// </summary>
        [XmlIgnore]
    	public virtual  Matter Matter
        {
    		get
            {
                return Inner.Matter;
            }
            set
            {
                if (Inner.Matter != value)
                {
                    NotifyPropertyChanging("Matter");
    				Inner.Matter = value;
    				// The key is written to Inner directly, so no MatterID events are raised, only
    				// the Matter ones. Assigning a Matter whose MatterID is 42 sets MatterID to
    				// 42, and assigning null resets it to 0.
    				Inner.MatterID = value == null ? default : value.MatterID;
                    NotifyPropertyChanged("Matter");
                }
            }
        }
    	[XmlIgnore]
    	public virtual  Property Property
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
    				// As with Matter, the key is written straight to Inner without PropertyID
    				// events. Null makes PropertyID 0, and otherwise PropertyID takes the assigned
    				// Property's PropertyID.
    				Inner.PropertyID = value == null ? default : value.PropertyID;
                    NotifyPropertyChanged("Property");
                }
            }
        }

        #endregion

    }
}
