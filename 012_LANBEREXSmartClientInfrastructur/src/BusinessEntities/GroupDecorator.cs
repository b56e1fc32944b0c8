/*
 * Wraps a Group domain object and surfaces each field as a property that delegates reads and
 * writes to Inner. A write that leaves the value unchanged is ignored. Otherwise the setter raises
 * the changing notification, stores the value on Inner and then raises the changed notification.
 * Scalar fields are marked for data-contract serialization and the two membership sets are not.
 * All properties are hidden from XmlSerializer.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;


namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Only members tagged DataMember take part in data-contract serialization, so the MemberOf and
    /// Members sets below are excluded.
    /// </summary>
    [DataContract]
    public class GroupDecorator : Decorator<Group>,
                                              System.ComponentModel.INotifyPropertyChanging,
                                              System.ComponentModel.INotifyPropertyChanged,
                                              System.ComponentModel.IEditableObject
    {

        #region Constructor

        /// <summary>
        /// The Group passed in becomes Inner, and every property works on that one instance rather
        /// than on a copy.
        /// </summary>
        public GroupDecorator(Group inner) : base(inner) 
        {
        }

        #endregion


        #region Properties

        [DataMember]
        [XmlIgnore]
        public virtual long GroupID
        {
            get { return Inner.GroupID; }
            set
            {
                // Plain long comparison: re-assigning the current GroupID is a no-op with no
                // events.
                if (Inner.GroupID != value)
                {
                    NotifyPropertyChanging("GroupID");
                    Inner.GroupID = value;
                    NotifyPropertyChanged("GroupID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual string GroupName
        {
            get { return Inner.GroupName; }
            set
            {
                // Comparison is by string content, so assigning an equal name in a different
                // string instance raises nothing, while null versus "" counts as a change.
                if (Inner.GroupName != value)
                {
                    NotifyPropertyChanging("GroupName");
                    Inner.GroupName = value;
                    NotifyPropertyChanged("GroupName");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Guid SecurityGuid
        {
            get { return Inner.SecurityGuid; }
            set
            {
                // Guids compare by value, so writing back the identical SecurityGuid raises no
                // notification.
                if (Inner.SecurityGuid != value)
                {
                    NotifyPropertyChanging("SecurityGuid");
                    Inner.SecurityGuid = value;
                    NotifyPropertyChanged("SecurityGuid");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual bool IsDeleted
        {
            get { return Inner.IsDeleted; }
            set
            {
                // For a bool the guard means only a real flip from false to true or from true to
                // false produces the changing and changed events.
                if (Inner.IsDeleted != value)
                {
                    NotifyPropertyChanging("IsDeleted");
                    Inner.IsDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                // The timestamp array is compared by reference, not content. Assigning a fresh
                // array with equal bytes still notifies, and mutating the existing array bypasses
                // notification entirely.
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
            get { return Inner.CreatedOn; }
            set
            {
                // DateTime inequality looks at ticks alone, so a value differing only in Kind is
                // ignored and the stored Kind is kept.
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
        [XmlIgnore]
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
        [XmlIgnore]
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
        [XmlIgnore]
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

        [DataMember]
        [XmlIgnore]
        public virtual bool IsSystem
        {
            get { return Inner.IsSystem; }
            set
            {
                // Same guard pattern as IsDeleted; a repeat assignment of the current flag stays
                // silent.
                if (Inner.IsSystem != value)
                {
                    NotifyPropertyChanging("IsSystem");
                    Inner.IsSystem = value;
                    NotifyPropertyChanged("IsSystem");
                }
            }
        }

        /// <summary>
        /// MemberOf carries no DataMember, so data-contract output omits it. Swapping in a
        /// different set instance notifies, but changes made inside the set are not seen by this
        /// property.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<GroupMembership> MemberOf
        {
            get { return Inner.MemberOf; }
            set
            {
                if (Inner.MemberOf != value)
                {
                    NotifyPropertyChanging("MemberOf");
                    Inner.MemberOf = value;
                    NotifyPropertyChanged("MemberOf");
                }
            }
        }

        /// <summary>
        /// Like MemberOf, only replacing the whole Members set goes through this setter and raises
        /// notifications.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<GroupMembership> Members
        {
            get { return Inner.Members; }
            set
            {
                if (Inner.Members != value)
                {
                    NotifyPropertyChanging("Members");
                    Inner.Members = value;
                    NotifyPropertyChanged("Members");
                }
            }
        }
        #endregion
    }
}
