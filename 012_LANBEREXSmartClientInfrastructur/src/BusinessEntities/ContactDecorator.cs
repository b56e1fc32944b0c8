/*
 * Wraps a Contact so that each of its values can be read and written through notifying properties.
 * Every getter returns the wrapped Contact's value, and every setter writes back through Inner. A
 * setter acts only when the new value differs: it calls NotifyPropertyChanging, stores the value,
 * then calls NotifyPropertyChanged with the same property name. Assigning Entity also rewrites
 * EntityID from it, which keeps the reference and its key consistent.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// The data-contract serializer leaves out members without DataMemberAttribute, so Entity below
    /// is not written while EntityID is. Each property also carries XmlIgnoreAttribute, so the
    /// XmlSerializer writes none of this class's properties.
    /// </summary>
    [DataContractAttribute]
    public class ContactDecorator : Decorator<LANBEREX.Infrastructure.Domain.Contact>
    {
        /// <summary>
        /// Every property below works on this inner Contact, so a change made through the decorator
        /// is visible to anything else holding that Contact.
        /// </summary>
        public ContactDecorator(LANBEREX.Infrastructure.Domain.Contact inner) : base(inner) {}

        #region DataMembers

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual long ContactID
        {
            get { return Inner.ContactID; }
            set
            {
                // Order matters to listeners: during the changing call Inner still holds the old
                // ContactID, and during the changed call it holds the new one. An equal value
                // skips all three steps.
                if (Inner.ContactID != value)
                {
                    NotifyPropertyChanging("ContactID");
                    Inner.ContactID = value;
                    NotifyPropertyChanged("ContactID");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual long EntityID
        {
            get { return Inner.EntityID; }
            set
            {
                if (Inner.EntityID != value)
                {
                    NotifyPropertyChanging("EntityID");
                    Inner.EntityID = value;
                    NotifyPropertyChanged("EntityID");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual string ContactType
        {
            get { return Inner.ContactType; }
            set
            {
                if (Inner.ContactType != value)
                {
                    NotifyPropertyChanging("ContactType");
                    Inner.ContactType = value;
                    NotifyPropertyChanged("ContactType");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual string Value
        {
            get { return Inner.Value; }
            set
            {
                // String != compares characters, so assigning a string equal to the stored Value
                // raises nothing. Null and an empty string count as different.
                if (Inner.Value != value)
                {
                    NotifyPropertyChanging("Value");
                    Inner.Value = value;
                    NotifyPropertyChanged("Value");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual bool IsPrimary
        {
            get { return Inner.IsPrimary; }
            set
            {
                // Only a real flip notifies, so setting IsPrimary to true twice in a row raises
                // one pair of notifications, not two.
                if (Inner.IsPrimary != value)
                {
                    NotifyPropertyChanging("IsPrimary");
                    Inner.IsPrimary = value;
                    NotifyPropertyChanged("IsPrimary");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual System.DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }
            set
            {
                // DateTime equality compares ticks only; a value differing just in Kind is treated
                // as unchanged and is not stored.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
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

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual System.DateTime LastUpdatedOn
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

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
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

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                // Byte arrays compare by reference here: a new array with identical bytes counts
                // as a change, replaces the stored array and notifies.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual System.Guid UniqueID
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
        #region ParentDataMembers

        /// <summary>
        /// This property has no DataMemberAttribute, so the data-contract serializer sends the
        /// EntityID key but not the Entity object.
        /// </summary>
        [XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.Entity Entity
        {
            get { return Inner.Entity; }
            set
            {
                if (Inner.Entity != value)
                {
                    NotifyPropertyChanging("Entity");
                    Inner.Entity = value;
                    // A null Entity sets EntityID to 0, since the key is a non-nullable long; a
                    // non-null entity copies its EntityID, so an entity with ID 42 leaves EntityID
                    // at 42. This write bypasses the EntityID property, so only the Entity
                    // notifications are raised.
                    Inner.EntityID = (value == null) ? 0 : value.EntityID;
                    NotifyPropertyChanged("Entity");
                }
            }
        }

        #endregion
    }
}
