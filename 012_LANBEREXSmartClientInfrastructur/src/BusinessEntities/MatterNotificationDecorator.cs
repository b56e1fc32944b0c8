/*
 * Wraps a MatterNotification and forwards each of its columns and its Matter reference to the
 * wrapped entity through Inner, storing nothing itself. The columns are a matter key, four text
 * fields, a byte-array timestamp, audit fields and a Guid. Every setter skips both the write and
 * the calls when the value is unchanged. A real change is bracketed by NotifyPropertyChanging
 * before the write and NotifyPropertyChanged after it, both given the property's name. Only the
 * scalar columns carry DataMember, and XmlIgnore sits on every member. Assigning Matter also
 * rewrites MatterID from the new reference.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    [DataContract]
    public class MatterNotificationDecorator : Decorator<MatterNotification>
    {
        
        /// <summary>
        /// The MatterNotification passed in is given to the base constructor unchanged, and every
        /// property reaches it through Inner.
        /// </summary>
        public MatterNotificationDecorator(MatterNotification inner) : base(inner)
        {
        }

        [DataMember]
        [XmlIgnore]
        public virtual long MatterNotificationID
        {
            get => Inner.MatterNotificationID;
            set
            {
                // The equality guard means assigning 11 to an ID that already holds 11 makes no
                // notify calls and no write.
                if (Inner.MatterNotificationID != value)
                {
                    NotifyPropertyChanging("MatterNotificationID");
                    Inner.MatterNotificationID = value;
                    NotifyPropertyChanged("MatterNotificationID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long MatterID
        {
            // Writing MatterID directly leaves the Matter reference as it was, so the key and the
            // reference can then disagree.
            get => Inner.MatterID;
            set
            {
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
        public virtual string NotificationName
        {
            get => Inner.NotificationName;
            set
            {
                // Strings compare by content, so assigning an equal string from another instance
                // does nothing, while any difference in case or spacing counts as a change.
                if (Inner.NotificationName != value)
                {
                    NotifyPropertyChanging("NotificationName");
                    Inner.NotificationName = value;
                    NotifyPropertyChanged("NotificationName");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string Message
        {
            get => Inner.Message;
            set
            {
                // Null and the empty string are different values under !=, so switching Message
                // from null to an empty string raises both calls and writes.
                if (Inner.Message != value)
                {
                    NotifyPropertyChanging("Message");
                    Inner.Message = value;
                    NotifyPropertyChanged("Message");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string Source
        {
            get => Inner.Source;
            set
            {
                // Source and Cause follow the same guard-and-notify sequence as the other text
                // fields, each passing its own name.
                if (Inner.Source != value)
                {
                    NotifyPropertyChanging("Source");
                    Inner.Source = value;
                    NotifyPropertyChanged("Source");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string Cause
        {
            get => Inner.Cause;
            set
            {
                if (Inner.Cause != value)
                {
                    NotifyPropertyChanging("Cause");
                    Inner.Cause = value;
                    NotifyPropertyChanged("Cause");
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
                // The byte[] comparison is by reference, so a new array holding the same bytes is
                // treated as a change, and bytes changed inside the current array do not pass
                // through here.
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
                // DateTime equality ignores Kind and compares ticks only, so a value that differs
                // only in Kind is not written.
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
        public virtual Guid UniqueID
        {
            get => Inner.UniqueID;
            set
            {
                // Guid compares by value, so assigning a Guid with the same 16 bytes is a no-op.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        [XmlIgnore]
        public virtual Matter Matter
        {
            get => Inner.Matter;
            set
            {
                if (Inner.Matter != value)
                {
                    NotifyPropertyChanging("Matter");
                    Inner.Matter = value;
                    // The key goes straight into Inner.MatterID and skips the MatterID setter, so
                    // only the name Matter is passed to the notify calls. A Matter with MatterID 5
                    // sets MatterID to 5, and null sets it to 0.
                    Inner.MatterID = value == null ? 0 : value.MatterID;
                    NotifyPropertyChanged("Matter");
                }
            }
        }

    }
}
