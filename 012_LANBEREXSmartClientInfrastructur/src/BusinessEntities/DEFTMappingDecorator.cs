/*
 * Wraps a DEFTMapping entity so each of its scalar columns can be read and written through a
 * property that reports its changes. Every getter returns the value held by Inner. Every setter
 * first compares the new value with Inner. Only when they differ does it call
 * NotifyPropertyChanging, write the value into Inner, then call NotifyPropertyChanged with the
 * property's name. The wrapped entity is the only store of these values, so a write made straight
 * to it skips both notifications.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// The class is a data contract, so the data contract serializer writes only members marked
    /// DataMember. XmlIgnore on each of them keeps XmlSerializer from emitting the same properties.
    /// </summary>
    [DataContract]
    public class DEFTMappingDecorator : Decorator<DEFTMapping>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// The entity is handed to the base constructor. The properties below read and write
        /// through Inner on every call.
        /// </summary>
        public DEFTMappingDecorator(DEFTMapping inner)
            : base(inner)
        {
        }

        // long
        [DataMember]
        [XmlIgnore]
        public virtual Int64 DEFTMappingID
        {
            get
            {
                // Nothing is cached here: the value is read from Inner on each call. An edit made
                // on the wrapped entity directly shows up at once, but without any change notice.
                return Inner.DEFTMappingID;
            }
            set
            {
                // The equality guard keeps a repeated assignment silent: setting 5 when Inner
                // already holds 5 raises neither notification and writes nothing.
                if (Inner.DEFTMappingID != value)
                {
                    // Changing is called before the write, so handlers still see the old value
                    // through the getter, and Changed is called after it, so they see the new one.
                    // Keep that order. The names are string literals, so renaming the property
                    // means updating them too.
                    NotifyPropertyChanging("DEFTMappingID");
                    Inner.DEFTMappingID = value;
                    NotifyPropertyChanged("DEFTMappingID");
                }
            }
        }

        // string
        [DataMember]
        [XmlIgnore]
        public virtual String AccountNumber
        {
            get
            {
                return Inner.AccountNumber;
            }
            set
            {
                // For strings, != compares text, not instances, so an equal string built elsewhere
                // counts as no change. Null and an empty string do count as different.
                if (Inner.AccountNumber != value)
                {
                    NotifyPropertyChanging("AccountNumber");
                    Inner.AccountNumber = value;
                    NotifyPropertyChanged("AccountNumber");
                }
            }
        }

        // string
        [DataMember]
        [XmlIgnore]
        public virtual String ReferenceNumber
        {
            get
            {
                return Inner.ReferenceNumber;
            }
            set
            {
                if (Inner.ReferenceNumber != value)
                {
                    NotifyPropertyChanging("ReferenceNumber");
                    Inner.ReferenceNumber = value;
                    NotifyPropertyChanged("ReferenceNumber");
                }
            }
        }

        // short
        [DataMember]
        [XmlIgnore]
        public virtual Int16 CheckDigit
        {
            get
            {
                return Inner.CheckDigit;
            }
            set
            {
                // Int16 is compared by value, and the setter does no range or digit check, so any
                // short, including a negative one, is stored as given.
                if (Inner.CheckDigit != value)
                {
                    NotifyPropertyChanging("CheckDigit");
                    Inner.CheckDigit = value;
                    NotifyPropertyChanged("CheckDigit");
                }
            }
        }

        // long
        [DataMember]
        [XmlIgnore]
        public virtual Int64 SubjectID
        {
            get
            {
                return Inner.SubjectID;
            }
            set
            {
                if (Inner.SubjectID != value)
                {
                    NotifyPropertyChanging("SubjectID");
                    Inner.SubjectID = value;
                    NotifyPropertyChanged("SubjectID");
                }
            }
        }

        // short
        [DataMember]
        [XmlIgnore]
        public virtual Int16 SubjectType
        {
            get
            {
                return Inner.SubjectType;
            }
            set
            {
                if (Inner.SubjectType != value)
                {
                    NotifyPropertyChanging("SubjectType");
                    Inner.SubjectType = value;
                    NotifyPropertyChanged("SubjectType");
                }
            }
        }

        // byte[]
        [DataMember]
        [XmlIgnore]
        public virtual Byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
            set
            {
                // Byte arrays are compared by reference. A new array holding the same bytes still
                // triggers both notifications, while changing bytes inside the current array never
                // reaches this setter.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        // System.DateTime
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
                // DateTime equality looks only at ticks and ignores Kind. A value with the same
                // ticks but a different Kind is therefore treated as no change and is not written.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        // string
        [DataMember]
        [XmlIgnore]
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

        // System.DateTime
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

        // string
        [DataMember]
        [XmlIgnore]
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

        // System.Guid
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
                // Guid compares by value, so reassigning a copy of the current identifier is
                // ignored.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

    }
}
