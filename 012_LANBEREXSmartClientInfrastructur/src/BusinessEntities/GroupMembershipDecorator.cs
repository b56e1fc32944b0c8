/*
 * Wraps a GroupMembership and exposes its fields as pass-through properties on Inner. Each setter
 * skips equal values and otherwise raises the changing notification, writes the value and raises
 * the changed notification. The three object-valued setters for Group, MemberGroup and MemberUser
 * also copy the assigned object's ID into the matching key field on Inner. That keeps key and
 * reference aligned when the reference is set. Setting a key field directly does not touch the
 * matching object.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;


namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    [DataContract]
    public class GroupMembershipDecorator : Decorator<GroupMembership>,
                                              System.ComponentModel.INotifyPropertyChanging,
                                              System.ComponentModel.INotifyPropertyChanged,
                                              System.ComponentModel.IEditableObject
    {

        #region Constructor

        /// <summary>
        /// The GroupMembership given here is stored by the base as Inner; all reads and writes
        /// below go to that instance.
        /// </summary>
        public GroupMembershipDecorator(GroupMembership inner) : base(inner) 
        {
        }

        #endregion


        #region Properties

        [DataMember]
        [XmlIgnore]
        public virtual long GroupMembershipID
        {
            get { return Inner.GroupMembershipID; }
            set
            {
                if (Inner.GroupMembershipID != value)
                {
                    NotifyPropertyChanging("GroupMembershipID");
                    Inner.GroupMembershipID = value;
                    NotifyPropertyChanged("GroupMembershipID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual long? UserID
        {
            get { return Inner.UserID; }
            set
            {
                // UserID is nullable and uses lifted comparison. Going from null to 5 or from 5 to
                // null notifies, while null to null counts as equal and stays silent.
                if (Inner.UserID != value)
                {
                    NotifyPropertyChanging("UserID");
                    Inner.UserID = value;
                    NotifyPropertyChanged("UserID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual long GroupID
        {
            get { return Inner.GroupID; }
            set
            {
                // Writing GroupID directly changes only the key; Inner.Group keeps whatever object
                // it held.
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
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                // Reference comparison applies: a new array with the same bytes triggers
                // notifications, and editing elements in place does not.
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
        public virtual long? MemberGroupID
        {
            get { return Inner.MemberGroupID; }
            set
            {
                // Lifted comparison again: MemberGroupID moving between null and a number
                // notifies, while two nulls are equal.
                if (Inner.MemberGroupID != value)
                {
                    NotifyPropertyChanging("MemberGroupID");
                    Inner.MemberGroupID = value;
                    NotifyPropertyChanged("MemberGroupID");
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

        [XmlIgnore]
        public virtual Group Group
        {
            get { return Inner.Group; }
            set
            {
                // The Group reference is compared, not its contents, so assigning another object
                // with the same GroupID still counts as a change.
                if (Inner.Group != value)
                {
                    NotifyPropertyChanging("Group");
                    Inner.Group = value;
                    // Keeps the key aligned with the reference; a null group stores 0 because
                    // GroupID is not nullable. For example, assigning a Group with GroupID 42 sets
                    // GroupID to 42. The key is written straight to Inner, so the only
                    // notification raised is for Group.
                    Inner.GroupID = value == null ? 0 : value.GroupID;
                    NotifyPropertyChanged("Group");
                }
            }
        }

        [XmlIgnore]
        public virtual Group MemberGroup
        {
            get { return Inner.MemberGroup; }
            set
            {
                if (Inner.MemberGroup != value)
                {
                    NotifyPropertyChanging("MemberGroup");
                    Inner.MemberGroup = value;
                    // Unlike Group, clearing MemberGroup stores null rather than 0, since
                    // MemberGroupID is nullable. Assigning a group with GroupID 7 stores 7. No
                    // separate MemberGroupID notification is raised.
                    Inner.MemberGroupID = value != null ? value.GroupID : null;
                    NotifyPropertyChanged("MemberGroup");
                }
            }
        }

        [XmlIgnore]
        public virtual User MemberUser
        {
            get { return Inner.MemberUser; }
            set
            {
                if (Inner.MemberUser != value)
                {
                    NotifyPropertyChanging("MemberUser");
                    Inner.MemberUser = value;
                    // UserID follows MemberUser: it is copied from the assigned user, or set to
                    // null when the user is cleared. Only the MemberUser notification is raised.
                    Inner.UserID = value != null ? value.UserID : null;
                    NotifyPropertyChanged("MemberUser");
                }
            }
        }
        #endregion
    }
}
