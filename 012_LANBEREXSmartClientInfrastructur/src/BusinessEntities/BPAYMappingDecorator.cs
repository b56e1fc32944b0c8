/*
 * Wraps a BPAYMapping and exposes each of its values as a property that reads from and writes to
 * the wrapped object, with no copy kept here. Each setter compares the new value with the inner
 * one and returns quietly when they are equal. Otherwise it calls NotifyPropertyChanging, writes
 * the inner object, then calls NotifyPropertyChanged, passing the property name as a string. Any
 * code that writes the inner BPAYMapping directly changes what these getters return, but without
 * either notification.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.Data;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    using LANBEREX.Infrastructure.Domain;
    
    /// <summary>
    /// Every property here carries DataMember and XmlIgnore, so a DataContractSerializer writes
    /// them and an XmlSerializer skips them.
    /// </summary>
    [DataContractAttribute()]
    public class BPAYMappingDecorator : Decorator<BPAYMapping>
    {
    
        /// <summary>
        /// Constructor for the class.
        /// </summary>		
        /// <param name="inner">The inner BPAYMapping.</param>		
        public BPAYMappingDecorator(BPAYMapping inner) : base(inner)
        {
        }
    
        /// <summary>
        /// This property holds a value for BPAYMappingID.
        /// </summary>		
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.Int64 BPAYMappingID
        {
            // Reads straight through to the inner object, so the value always matches it, even
            // after direct changes to it.
            get
            {
                return base.Inner.BPAYMappingID;
            }
            set
            {
                // Assigning the value already held raises no notifications and leaves the inner
                // object untouched.
                if ((base.Inner.BPAYMappingID != value))
                {
                   		
                    // Changing comes before the write, so a handler that reads the property here
                    // still sees the old value; Changed comes after, so it sees the new one.
                    this.NotifyPropertyChanging("BPAYMappingID");
                    base.Inner.BPAYMappingID = value;
                    // The name passed must match the property name exactly; the string is not
                    // checked against the property.
                    this.NotifyPropertyChanged("BPAYMappingID");
                }
            }
        }
    
        /// <summary>
        /// This property holds a value for CustomerReference.
        /// </summary>		
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual string CustomerReference
        {
            get
            {
                return base.Inner.CustomerReference;
            }
            set
            {
                // String inequality compares content, so a different string instance with the same
                // text counts as no change, while null and an empty string count as different.
                if ((base.Inner.CustomerReference != value))
                {
                   		
                    this.NotifyPropertyChanging("CustomerReference");
                    base.Inner.CustomerReference = value;
                    this.NotifyPropertyChanged("CustomerReference");
                }
            }
        }
    
        /// <summary>
        /// This property holds a value for Identity.
        /// </summary>		
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.Int64 Identity
        {
            get
            {
                return base.Inner.Identity;
            }
            set
            {
                if ((base.Inner.Identity != value))
                {
                   		
                    this.NotifyPropertyChanging("Identity");
                    base.Inner.Identity = value;
                    this.NotifyPropertyChanged("Identity");
                }
            }
        }
    
        /// <summary>
        /// This property holds a value for MappingType.
        /// </summary>		
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual short MappingType
        {
            get
            {
                return base.Inner.MappingType;
            }
            set
            {
                // Plain numeric comparison of the two short values.
                if ((base.Inner.MappingType != value))
                {
                   		
                    this.NotifyPropertyChanging("MappingType");
                    base.Inner.MappingType = value;
                    this.NotifyPropertyChanged("MappingType");
                }
            }
        }
    
        /// <summary>
        /// This property holds a value for Timestamp.
        /// </summary>		
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual byte[] Timestamp
        {
            get
            {
                return base.Inner.Timestamp;
            }
            set
            {
                // Arrays are compared by reference here: a new array holding the same bytes counts
                // as a change and fires both notifications, while changing bytes inside the array
                // already held fires nothing.
                if ((base.Inner.Timestamp != value))
                {
                   		
                    this.NotifyPropertyChanging("Timestamp");
                    base.Inner.Timestamp = value;
                    this.NotifyPropertyChanged("Timestamp");
                }
            }
        }
    
        /// <summary>
        /// This property holds a value for CreatedOn.
        /// </summary>		
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.DateTime CreatedOn
        {
            get
            {
                return base.Inner.CreatedOn;
            }
            set
            {
                // DateTime equality compares ticks and ignores Kind, so assigning the same instant
                // with a different Kind is treated as no change and the inner object keeps its old
                // Kind.
                if ((base.Inner.CreatedOn != value))
                {
                   		
                    this.NotifyPropertyChanging("CreatedOn");
                    base.Inner.CreatedOn = value;
                    this.NotifyPropertyChanged("CreatedOn");
                }
            }
        }
    
        /// <summary>
        /// This property holds a value for CreatedBy.
        /// </summary>		
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual string CreatedBy
        {
            get
            {
                return base.Inner.CreatedBy;
            }
            set
            {
                if ((base.Inner.CreatedBy != value))
                {
                   		
                    this.NotifyPropertyChanging("CreatedBy");
                    base.Inner.CreatedBy = value;
                    this.NotifyPropertyChanged("CreatedBy");
                }
            }
        }
    
        /// <summary>
        /// This property holds a value for LastUpdatedOn.
        /// </summary>		
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.DateTime LastUpdatedOn
        {
            get
            {
                return base.Inner.LastUpdatedOn;
            }
            set
            {
                // Same tick comparison as CreatedOn, with the same effect on Kind.
                if ((base.Inner.LastUpdatedOn != value))
                {
                   		
                    this.NotifyPropertyChanging("LastUpdatedOn");
                    base.Inner.LastUpdatedOn = value;
                    this.NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }
    
        /// <summary>
        /// This property holds a value for LastUpdatedBy.
        /// </summary>		
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual string LastUpdatedBy
        {
            get
            {
                return base.Inner.LastUpdatedBy;
            }
            set
            {
                if ((base.Inner.LastUpdatedBy != value))
                {
                   		
                    this.NotifyPropertyChanging("LastUpdatedBy");
                    base.Inner.LastUpdatedBy = value;
                    this.NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }
    
        /// <summary>
        /// This property holds a value for Memo.
        /// </summary>		
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual string Memo
        {
            get
            {
                return base.Inner.Memo;
            }
            set
            {
                if ((base.Inner.Memo != value))
                {
                   		
                    this.NotifyPropertyChanging("Memo");
                    base.Inner.Memo = value;
                    this.NotifyPropertyChanged("Memo");
                }
            }
        }
    
        /// <summary>
        /// This property holds a value for ExpectedAmount.
        /// </summary>		
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual Nullable<decimal> ExpectedAmount
        {
            get
            {
                return base.Inner.ExpectedAmount;
            }
            set
            {
                // Lifted nullable comparison: going from null to 0 counts as a change and fires
                // both notifications, while going from null to null or from 5 to 5.00 does not,
                // since decimal equality ignores scale.
                if ((base.Inner.ExpectedAmount != value))
                {
                   		
                    this.NotifyPropertyChanging("ExpectedAmount");
                    base.Inner.ExpectedAmount = value;
                    this.NotifyPropertyChanged("ExpectedAmount");
                }
            }
        }
    
        /// <summary>
        /// This property holds a value for UniqueID.
        /// </summary>		
        [DataMemberAttribute()]
        [XmlIgnore()]
        public virtual System.Guid UniqueID
        {
            get
            {
                return base.Inner.UniqueID;
            }
            set
            {
                // Guids are compared by value, so an equal Guid built from another source counts
                // as no change.
                if ((base.Inner.UniqueID != value))
                {
                   		
                    this.NotifyPropertyChanging("UniqueID");
                    base.Inner.UniqueID = value;
                    this.NotifyPropertyChanged("UniqueID");
                }
            }
        }
    }
}
