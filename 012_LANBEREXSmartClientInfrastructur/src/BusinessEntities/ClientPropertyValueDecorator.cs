/*
 * Wraps a domain ClientPropertyValue, which ties a ClientID and a PropertyID to a SqlVariant
 * value, and forwards each read and write to it. Scalar setters return early on equal values;
 * otherwise they call NotifyPropertyChanging, write Inner, and call NotifyPropertyChanged in that
 * order. Assigning Client or Property also copies that object's ID into the matching key on Inner,
 * using 0 when the object is null. Keys and audit fields are marked for data-contract
 * serialization, while PropertyValue and the navigation members are not.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    //Decorator class for Entity "IClientPropertyValue"
    [DataContract]
    public class ClientPropertyValueDecorator : Decorator<LANBEREX.Infrastructure.Domain.ClientPropertyValue>,
        System.ComponentModel.IEditableObject,
        System.ComponentModel.INotifyPropertyChanging
    {
        #region Constructors

        /// <summary>
        /// Passes the wrapped entity to the base Decorator. No state is kept here, and each
        /// property goes through Inner.
        /// </summary>
        public ClientPropertyValueDecorator(LANBEREX.Infrastructure.Domain.ClientPropertyValue inner)
            : base(inner) { }

        #endregion

        #region Domain Property Decoration Methods

        #region Normal Properties

        /// <summary>
        /// DataMember includes the value in data-contract serialization, and XmlIgnore hides it
        /// from XmlSerializer.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual long ClientPropertyValueID
        {
            get { return Inner.ClientPropertyValueID; }
            set
            {
                // An unchanged value leaves the method without events. Changing fires while the
                // getter still reports the old ID, and Changed fires once Inner has the new one.
                if (Inner.ClientPropertyValueID != value)
                {
                    NotifyPropertyChanging("ClientPropertyValueID");
                    Inner.ClientPropertyValueID = value;
                    NotifyPropertyChanged("ClientPropertyValueID");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual long ClientID
        {
            get { return Inner.ClientID; }
            set
            {
                if (Inner.ClientID != value)
                {
                    NotifyPropertyChanging("ClientID");
                    Inner.ClientID = value;
                    NotifyPropertyChanged("ClientID");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual long PropertyID
        {
            get { return Inner.PropertyID; }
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
        /// Unlike the other scalars it has no DataMember, so data-contract serialization leaves the
        /// value itself out. It also lacks XmlIgnore.
        /// </summary>
        public virtual LANBEREX.Infrastructure.Domain.SqlVariant PropertyValue
        {
            get { return Inner.PropertyValue; }
            set
            {
                // Whether two SqlVariant values count as equal depends on SqlVariant's !=
                // operator. Without an overload this is a reference check, so a new instance
                // holding the same data is still treated as a change.
                if (Inner.PropertyValue != value)
                {
                    NotifyPropertyChanging("PropertyValue");
                    Inner.PropertyValue = value;
                    NotifyPropertyChanged("PropertyValue");
                }
            }
        }

        /// <summary>
        /// Because byte[] is compared by reference, any new array is written and announced, even
        /// one with identical bytes.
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
        /// DateTime equality ignores Kind, so a value with the same ticks but a different Kind is
        /// not written.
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

		#endregion

		#region Navigation Properties

        /// <summary>
        /// Not serialized as a data member; only ClientID carries the link.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.Client Client
        {
            get { return Inner.Client; }
            set
            {
                if (Inner.Client != value)
                {
                    NotifyPropertyChanging("Client");
                    Inner.Client = value;
                    // A Client with ClientID 42 writes 42 to the key, and null writes 0. The key
                    // change is covered only by the Client notifications, with no ClientID event
                    // of its own.
                    Inner.ClientID = (value == null ? 0 : value.ClientID);
                    NotifyPropertyChanged("Client");
                }
            }
        }

        /// <summary>
        /// Like Client, this is left out of data-contract serialization, and only PropertyID
        /// carries the link.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.Property Property
        {
            get { return Inner.Property; }
            set
            {
                if (Inner.Property != value)
                {
                    NotifyPropertyChanging("Property");
                    Inner.Property = value;
                    // Null resets PropertyID to 0; otherwise value.PropertyID is copied. The write
                    // sits between the Property notifications and is not announced under
                    // PropertyID.
                    Inner.PropertyID = (value == null ? 0 : value.PropertyID);
                    NotifyPropertyChanged("Property");
                }
            }
        }

		#endregion

		#endregion
	}
}
