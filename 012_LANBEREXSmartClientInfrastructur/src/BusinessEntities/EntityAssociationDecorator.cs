/*
 * Wraps a domain EntityAssociation and exposes each of its values as a property that reads from
 * and writes to the wrapped Inner object. The class declares no fields, so the wrapped object is
 * the only store and the decorator adds change notification on top. Each setter compares the
 * incoming value with the current one. Only on a difference does it raise PropertyChanging, write
 * through to Inner, and then raise PropertyChanged. The three object-reference setters at the end
 * also copy the referenced object's key into the matching ID on Inner, so setting a reference
 * keeps its ID aligned.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Under DataContractSerializer, only members marked DataMember are serialized. The Entity,
    /// AssociatedWith and AssociationType references below lack that attribute, so a serialized
    /// copy carries the ID values but not the related objects. XmlIgnore on every property keeps
    /// all of them out of XmlSerializer output.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class EntityAssociationDecorator : Decorator<LANBEREX.Infrastructure.Domain.EntityAssociation>, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IEditableObject
    {
        
        /// <summary>
        /// Hands the wrapped domain object to the base class, which exposes it as Inner. Changes
        /// made directly on that object rather than through this decorator raise no notifications
        /// here.
        /// </summary>
        public EntityAssociationDecorator(LANBEREX.Infrastructure.Domain.EntityAssociation inner) : 
                base(inner)
        {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual long EntityAssociationID
        {
            get
            {
                return this.Inner.EntityAssociationID;
            }
            set
            {
                // Skipping equal values means assigning the current value raises no events.
                // Raising Changing before the write lets listeners still read the old value from
                // Inner, and Changed after the write lets them read the new one.
                if ((this.Inner.EntityAssociationID != value))
                {
                    this.NotifyPropertyChanging("EntityAssociationID");
                    this.Inner.EntityAssociationID = value;
                    this.NotifyPropertyChanged("EntityAssociationID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual long EntityID
        {
            get
            {
                return this.Inner.EntityID;
            }
            set
            {
                if ((this.Inner.EntityID != value))
                {
                    this.NotifyPropertyChanging("EntityID");
                    this.Inner.EntityID = value;
                    this.NotifyPropertyChanged("EntityID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual long AssociateEntityID
        {
            get
            {
                return this.Inner.AssociateEntityID;
            }
            set
            {
                if ((this.Inner.AssociateEntityID != value))
                {
                    this.NotifyPropertyChanging("AssociateEntityID");
                    this.Inner.AssociateEntityID = value;
                    this.NotifyPropertyChanged("AssociateEntityID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual long AssociationTypeID
        {
            get
            {
                return this.Inner.AssociationTypeID;
            }
            set
            {
                if ((this.Inner.AssociationTypeID != value))
                {
                    this.NotifyPropertyChanging("AssociationTypeID");
                    this.Inner.AssociationTypeID = value;
                    this.NotifyPropertyChanged("AssociationTypeID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string Description
        {
            get
            {
                return this.Inner.Description;
            }
            set
            {
                // For string, != compares contents, so an equal string held in a different
                // instance raises no events. Null versus empty string counts as a difference and
                // does notify.
                if ((this.Inner.Description != value))
                {
                    this.NotifyPropertyChanging("Description");
                    this.Inner.Description = value;
                    this.NotifyPropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.DateTime CreatedOn
        {
            get
            {
                return this.Inner.CreatedOn;
            }
            set
            {
                // DateTime equality compares ticks only and ignores Kind, so a value with the same
                // ticks but a different Kind is treated as unchanged and not written.
                if ((this.Inner.CreatedOn != value))
                {
                    this.NotifyPropertyChanging("CreatedOn");
                    this.Inner.CreatedOn = value;
                    this.NotifyPropertyChanged("CreatedOn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string CreatedBy
        {
            get
            {
                return this.Inner.CreatedBy;
            }
            set
            {
                if ((this.Inner.CreatedBy != value))
                {
                    this.NotifyPropertyChanging("CreatedBy");
                    this.Inner.CreatedBy = value;
                    this.NotifyPropertyChanged("CreatedBy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.DateTime LastUpdatedOn
        {
            get
            {
                return this.Inner.LastUpdatedOn;
            }
            set
            {
                if ((this.Inner.LastUpdatedOn != value))
                {
                    this.NotifyPropertyChanging("LastUpdatedOn");
                    this.Inner.LastUpdatedOn = value;
                    this.NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string LastUpdatedBy
        {
            get
            {
                return this.Inner.LastUpdatedBy;
            }
            set
            {
                if ((this.Inner.LastUpdatedBy != value))
                {
                    this.NotifyPropertyChanging("LastUpdatedBy");
                    this.Inner.LastUpdatedBy = value;
                    this.NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual byte[] Timestamp
        {
            get
            {
                return this.Inner.Timestamp;
            }
            set
            {
                // For byte[], != compares array references, not contents. A new array with
                // identical bytes still notifies and replaces the stored array, while bytes
                // changed inside the same array never pass through this setter.
                if ((this.Inner.Timestamp != value))
                {
                    this.NotifyPropertyChanging("Timestamp");
                    this.Inner.Timestamp = value;
                    this.NotifyPropertyChanged("Timestamp");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.Guid UniqueID
        {
            get
            {
                return this.Inner.UniqueID;
            }
            set
            {
                if ((this.Inner.UniqueID != value))
                {
                    this.NotifyPropertyChanging("UniqueID");
                    this.Inner.UniqueID = value;
                    this.NotifyPropertyChanged("UniqueID");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.Entity AssociatedWith
        {
            get
            {
                return this.Inner.AssociatedWith;
            }
            set
            {
                // Compares object references, so a different instance carrying the same EntityID
                // still counts as a change.
                if ((this.Inner.AssociatedWith != value))
                {
                    this.NotifyPropertyChanging("AssociatedWith");
                    this.Inner.AssociatedWith = value;
                    // Keeps the key in step by writing straight to Inner rather than through the
                    // AssociateEntityID property. As a result, listeners get events for
                    // AssociatedWith only, not for AssociateEntityID. For example, assigning an
                    // entity whose EntityID is 42 stores 42, and assigning null stores 0.
                    this.Inner.AssociateEntityID = (value == null ? default(long) : value.EntityID);
                    this.NotifyPropertyChanged("AssociatedWith");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.AssociationType AssociationType
        {
            get
            {
                return this.Inner.AssociationType;
            }
            set
            {
                if ((this.Inner.AssociationType != value))
                {
                    this.NotifyPropertyChanging("AssociationType");
                    this.Inner.AssociationType = value;
                    // Same alignment for the type key: null stores 0, otherwise the assigned
                    // object's AssociationTypeID, with no separate AssociationTypeID notification.
                    this.Inner.AssociationTypeID = (value == null ? default(long) : value.AssociationTypeID);
                    this.NotifyPropertyChanged("AssociationType");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.Entity Entity
        {
            get
            {
                return this.Inner.Entity;
            }
            set
            {
                if ((this.Inner.Entity != value))
                {
                    this.NotifyPropertyChanging("Entity");
                    this.Inner.Entity = value;
                    // Null stores 0 in EntityID. The sync runs one way only: setting EntityID
                    // directly leaves Entity untouched, so the two can differ until Entity is
                    // assigned.
                    this.Inner.EntityID = (value == null ? default(long) : value.EntityID);
                    this.NotifyPropertyChanged("Entity");
                }
            }
        }
    }
}
