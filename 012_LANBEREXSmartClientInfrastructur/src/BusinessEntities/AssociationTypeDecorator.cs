/*
 * Wraps an AssociationType entity so bound views can track its edits. Properties read and write
 * the wrapped Inner object, and each setter calls NotifyPropertyChanging, writes the entity and
 * calls NotifyPropertyChanged only when the new value differs from the stored one. Scalar fields
 * travel in data-contract messages but are skipped by XmlSerializer. The five sets
 * ClientAssociates, EmployeeClients, EmployeeMatters, EntityAssociations and MatterAssociates are
 * in neither, so a serialized AssociationType carries none of its related rows. Replacing a set is
 * announced; edits inside a set are not.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Every member is virtual and reads through Inner, which the constructor hands to the base
    /// class. The class keeps no values of its own that would need to stay in step with the entity.
    /// </summary>
    [DataContract]
    public class AssociationTypeDecorator : Decorator<AssociationType>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Constructor for new entity decorator AssociationType
        /// </summary>
        public AssociationTypeDecorator(AssociationType inner)
            : base(inner)
        {
        }

        /// <summary>
        /// The key is freely settable. Changing it does not update the sets below, which keep
        /// whatever rows they already hold.
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public virtual Int64 AssociationTypeID
        {
            get
            {
                return Inner.AssociationTypeID;
            }
            set
            {
                if (Inner.AssociationTypeID != value)
                {
                    NotifyPropertyChanging("AssociationTypeID");
                    Inner.AssociationTypeID = value;
                    NotifyPropertyChanged("AssociationTypeID");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual String ForwardName
        {
            get
            {
                return Inner.ForwardName;
            }
            set
            {
                // ForwardName and ReverseName are stored separately. Setting one raises notices
                // under its own name only and leaves the other untouched, so nothing here keeps
                // the pair consistent.
                if (Inner.ForwardName != value)
                {
                    NotifyPropertyChanging("ForwardName");
                    Inner.ForwardName = value;
                    NotifyPropertyChanged("ForwardName");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual String ReverseName
        {
            get
            {
                return Inner.ReverseName;
            }
            set
            {
                if (Inner.ReverseName != value)
                {
                    NotifyPropertyChanging("ReverseName");
                    Inner.ReverseName = value;
                    NotifyPropertyChanged("ReverseName");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual String Category
        {
            get
            {
                return Inner.Category;
            }
            set
            {
                if (Inner.Category != value)
                {
                    NotifyPropertyChanging("Category");
                    Inner.Category = value;
                    NotifyPropertyChanged("Category");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual String Description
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

        [XmlIgnore]
        [DataMember]
        public virtual Boolean IsInternal
        {
            get
            {
                return Inner.IsInternal;
            }
            set
            {
                // For a Boolean, the guard makes setting true on a true value a no-op, so notices
                // fire only on an actual flip.
                if (Inner.IsInternal != value)
                {
                    NotifyPropertyChanging("IsInternal");
                    Inner.IsInternal = value;
                    NotifyPropertyChanged("IsInternal");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual DateTime CreatedOn
        {
            get
            {
                return Inner.CreatedOn;
            }
            set
            {
                // DateTime compares by ticks regardless of Kind. A UTC value and a local value
                // with the same ticks count as equal and raise no notices.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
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

        [XmlIgnore]
        [DataMember]
        public virtual DateTime LastUpdatedOn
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

        [XmlIgnore]
        [DataMember]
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

        [XmlIgnore]
        [DataMember]
        public virtual Byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
            set
            {
                // Byte[] is compared by reference, so a new array with the same contents is still
                // treated as a change and announced.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        [XmlIgnore]
        [DataMember]
        public virtual Guid UniqueID
        {
            get
            {
                return Inner.UniqueID;
            }
            set
            {
                // Guid compares by value, so assigning a Guid parsed from the same text as the
                // current one is no change and raises nothing.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        /// <summary>
        /// Without DataMember, this set, like the four below, is left out of data-contract
        /// messages. Only assigning a whole set reaches this setter.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<ClientAssociate> ClientAssociates
        {
            get
            {
                return Inner.ClientAssociates;
            }
            set
            {
                if (Inner.ClientAssociates != value)
                {
                    NotifyPropertyChanging("ClientAssociates");
                    Inner.ClientAssociates = value;
                    NotifyPropertyChanged("ClientAssociates");
                }
            }
        }

        [XmlIgnore]
        public virtual ObservableSet<EmployeeClient> EmployeeClients
        {
            get
            {
                return Inner.EmployeeClients;
            }
            set
            {
                // Swapping the set replaces the entity's reference. After that, the old set is no
                // longer reached through this wrapper, and members added to it are not seen here.
                if (Inner.EmployeeClients != value)
                {
                    NotifyPropertyChanging("EmployeeClients");
                    Inner.EmployeeClients = value;
                    NotifyPropertyChanged("EmployeeClients");
                }
            }
        }

        [XmlIgnore]
        public virtual ObservableSet<EmployeeMatter> EmployeeMatters
        {
            get
            {
                return Inner.EmployeeMatters;
            }
            set
            {
                // Both notices use the literal name EmployeeMatters, so renaming the property
                // requires renaming these strings too.
                if (Inner.EmployeeMatters != value)
                {
                    NotifyPropertyChanging("EmployeeMatters");
                    Inner.EmployeeMatters = value;
                    NotifyPropertyChanged("EmployeeMatters");
                }
            }
        }

        [XmlIgnore]
        public virtual ObservableSet<EntityAssociation> EntityAssociations
        {
            get
            {
                return Inner.EntityAssociations;
            }
            set
            {
                // Notices for EntityAssociations fire only when the set is replaced. Adding or
                // removing a single association inside the set raises nothing here.
                if (Inner.EntityAssociations != value)
                {
                    NotifyPropertyChanging("EntityAssociations");
                    Inner.EntityAssociations = value;
                    NotifyPropertyChanged("EntityAssociations");
                }
            }
        }

        [XmlIgnore]
        public virtual ObservableSet<MatterAssociate> MatterAssociates
        {
            get
            {
                return Inner.MatterAssociates;
            }
            set
            {
                // This is the last of the five sets. Like the others, it is announced under its
                // own name when replaced and is skipped by both serializers.
                if (Inner.MatterAssociates != value)
                {
                    NotifyPropertyChanging("MatterAssociates");
                    Inner.MatterAssociates = value;
                    NotifyPropertyChanged("MatterAssociates");
                }
            }
        }

    }
}
