/*
 * Wraps a MatterAssociate so a client can bind to it and watch it change. Each getter reads the
 * wrapped Inner object. Each setter writes to Inner only when the new value differs, raising a
 * changing notification before the write and a changed notification after it. The class declares
 * no fields of its own, so Inner holds every value. Setting a related object (AssociationType,
 * Entity, Matter) also overwrites the matching key on Inner, which keeps the reference and its ID
 * in step.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Data contract serialization takes only members marked DataMember, so the three related
    /// objects at the end are left out of it. XmlIgnore keeps every property here out of
    /// XmlSerializer output.
    /// </summary>
    [DataContract]
    public class MatterAssociateDecorator : Decorator<MatterAssociate>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// The wrapped instance goes to the base constructor, and the properties below reach it
        /// only through Inner.
        /// </summary>
        public MatterAssociateDecorator(MatterAssociate inner) : base(inner) 
        {
        }
        [DataMember]
        [XmlIgnore]
		public virtual long MatterAssociateID { 
			get { 
			   return Inner.MatterAssociateID;
			}
			// An unchanged value is skipped entirely: assigning 7 when MatterAssociateID is
			// already 7 raises nothing. Listeners of the changing notification still see the old
			// value, because it goes out before the write.
			set {
                if (Inner.MatterAssociateID != value)
                {
                    NotifyPropertyChanging("MatterAssociateID");
			        Inner.MatterAssociateID = value;
			        NotifyPropertyChanged("MatterAssociateID");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual long MatterID { 
			get { 
			   return Inner.MatterID;
			}
			set {
                // Setting the key alone leaves the Matter reference below untouched, so the two
                // can differ until Matter is assigned.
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
		public virtual long? AssociationTypeID { 
			get { 
			   return Inner.AssociationTypeID;
			}
			set {
                if (Inner.AssociationTypeID != value)
                {
                    NotifyPropertyChanging("AssociationTypeID");
			        Inner.AssociationTypeID = value;
			        NotifyPropertyChanged("AssociationTypeID");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual string AssociationName { 
			get { 
			   return Inner.AssociationName;
			}
			set {
                // String != compares contents, so an equal string held in another instance counts
                // as no change, while null against a non-null string counts as a change.
                if (Inner.AssociationName != value)
                {
                    NotifyPropertyChanging("AssociationName");
			        Inner.AssociationName = value;
			        NotifyPropertyChanged("AssociationName");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual long EntityID { 
			get { 
			   return Inner.EntityID;
			}
			set {
                if (Inner.EntityID != value)
                {
                    NotifyPropertyChanging("EntityID");
			        Inner.EntityID = value;
			        NotifyPropertyChanged("EntityID");
                }
        	}
		 }
        [DataMember]
        [XmlIgnore]
		public virtual string Description { 
			get { 
			   return Inner.Description;
			}
			set {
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
		public virtual System.DateTime CreatedOn { 
			get { 
			   return Inner.CreatedOn;
			}
			set {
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
		public virtual string CreatedBy { 
			get { 
			   return Inner.CreatedBy;
			}
			set {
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
		public virtual System.DateTime LastUpdatedOn { 
			get { 
			   return Inner.LastUpdatedOn;
			}
			set {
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
		public virtual string LastUpdatedBy { 
			get { 
			   return Inner.LastUpdatedBy;
			}
			set {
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
		public virtual byte[] Timestamp { 
			get { 
			   return Inner.Timestamp;
			}
			set {
                // On a byte array != compares references, not contents, so a fresh array holding
                // the same bytes still counts as a change and raises both notifications.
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
		public virtual System.Guid UniqueID { 
			get { 
			   return Inner.UniqueID;
			}
			set {
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
			        Inner.UniqueID = value;
			        NotifyPropertyChanged("UniqueID");
                }
        	}
		 }
        /// <summary>
        /// This object has no DataMember, so data contract serialization does not carry it; only
        /// the AssociationTypeID key above is carried.
        /// </summary>
        [XmlIgnore]
		public virtual AssociationType AssociationType { 
			get { 
			   return Inner.AssociationType;
			}
			set {
                if (Inner.AssociationType != value)
                {
                    NotifyPropertyChanging("AssociationType");
			        Inner.AssociationType = value;
			        // The key is written to Inner directly rather than through the
			        // AssociationTypeID property. Listeners therefore get an AssociationType
			        // notification but none for AssociationTypeID. A null type clears the key to
			        // null.
			        Inner.AssociationTypeID = value == null ? null : value.AssociationTypeID;
			        NotifyPropertyChanged("AssociationType");
                }
        	}
		 }
        [XmlIgnore]
		public virtual Entity Entity { 
			get { 
			   return Inner.Entity;
			}
			set {
                if (Inner.Entity != value)
                {
                    NotifyPropertyChanging("Entity");
			        Inner.Entity = value;
			        // EntityID is a non-nullable long, so clearing Entity stores 0. For example,
			        // an Entity whose EntityID is 15 sets EntityID to 15, and assigning null
			        // afterwards sets it to 0.
			        Inner.EntityID = value == null ? 0 : value.EntityID;
			        NotifyPropertyChanged("Entity");
                }
        	}
		 }
        [XmlIgnore]
		public virtual Matter Matter { 
			get { 
			   return Inner.Matter;
			}
			set {
                if (Inner.Matter != value)
                {
                    NotifyPropertyChanging("Matter");
			        Inner.Matter = value;
			        // As with Entity, MatterID follows the new Matter, or becomes 0 for null, with
			        // no separate MatterID notification.
			        Inner.MatterID = value == null ?  0 : value.MatterID;
			        NotifyPropertyChanged("Matter");
                }
        	}
		 }

    }

}
