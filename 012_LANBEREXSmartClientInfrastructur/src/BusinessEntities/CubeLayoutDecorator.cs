/*
 * Exposes a CubeLayout domain entity to frontend binding by forwarding each property to the
 * wrapped Inner object. Every setter follows one pattern: compare with the stored value and, only
 * on a difference, call NotifyPropertyChanging, write to Inner, then call NotifyPropertyChanged.
 * Scalar members are data-contract members, including the binary LayoutData and the nullable
 * ACLGuid. The ResourceACL reference is not, and setting it also rewrites Inner.ACLGuid. No
 * property is serialized by XmlSerializer.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using LANBEREX.Infrastructure.Domain;

    /// <summary>
    /// Decorator to Entity CubeLayout for Frontend Services.
    /// </summary>
    [DataContract]
    public class CubeLayoutDecorator : Decorator<CubeLayout>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CubeLayoutDecorator"/> class.
        /// </summary>
        /// <param name="inner">The inner entity.</param>
        public CubeLayoutDecorator(CubeLayout inner)
            : base(inner)
        {
        }

        /// <summary>
        /// Gets or sets CubeLayoutID
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long CubeLayoutID
        {
            // Getters add no logic. They return whatever the wrapped CubeLayout holds at that
            // moment, including changes made on it outside this decorator.
            get
            {
                return Inner.CubeLayoutID;
            }

            set
            {
                // Skipping equal values keeps bound views from getting events for assignments that
                // change nothing, such as writing back the key that was just read.
                if (Inner.CubeLayoutID != value)
                {
                    NotifyPropertyChanging("CubeLayoutID");

                    Inner.CubeLayoutID = value;

                    NotifyPropertyChanged("CubeLayoutID");
                }
            }
        }

        /// <summary>
        /// Gets or sets CubeName
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string CubeName
        {
            get
            {
                return Inner.CubeName;
            }

            set
            {
                // Strings compare by content here. Going from null to an empty name is a change,
                // but re-assigning equal text is not.
                if (Inner.CubeName != value)
                {
                    NotifyPropertyChanging("CubeName");

                    Inner.CubeName = value;

                    NotifyPropertyChanged("CubeName");
                }
            }
        }

        /// <summary>
        /// Gets or sets Name
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string Name
        {
            get
            {
                return Inner.Name;
            }

            set
            {
                if (Inner.Name != value)
                {
                    // NotifyPropertyChanging must run before Inner.Name is written. Calling it
                    // after the write would let changing handlers see only the new name.
                    NotifyPropertyChanging("Name");

                    Inner.Name = value;

                    NotifyPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Gets or sets Description
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string Description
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

        /// <summary>
        /// Gets or sets CreatedOn
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime CreatedOn
        {
            get
            {
                return Inner.CreatedOn;
            }

            set
            {
                // Two DateTime values with equal ticks but different Kind compare equal, so such
                // an assignment leaves Inner unchanged and silent.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");

                    Inner.CreatedOn = value;

                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        /// <summary>
        /// Gets or sets CreatedBy
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string CreatedBy
        {
            get
            {
                return Inner.CreatedBy;
            }

            set
            {
                // A creator name equal to the stored one, even from another string instance,
                // raises nothing.
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging("CreatedBy");

                    Inner.CreatedBy = value;

                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }

        /// <summary>
        /// Gets or sets LastUpdatedOn
        /// </summary>
        [DataMember]
        [XmlIgnore]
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

        /// <summary>
        /// Gets or sets LastUpdatedBy
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string LastUpdatedBy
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

        /// <summary>
        /// Gets or sets Timestamp
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }

            set
            {
                // Array comparison is by reference. Even a byte-for-byte identical array replaces
                // the stored one and raises both notifications.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");

                    Inner.Timestamp = value;

                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        /// <summary>
        /// Gets or sets ACLGuid
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual Guid? ACLGuid
        {
            get
            {
                return Inner.ACLGuid;
            }

            set
            {
                // The lifted Guid? comparison treats two nulls as equal and null against any Guid
                // as different, so clearing a set value fires both events. Setting ACLGuid alone
                // leaves Inner.ACL as it is, so the two can disagree until the ACL setter runs
                // again.
                if (Inner.ACLGuid != value)
                {
                    NotifyPropertyChanging("ACLGuid");

                    Inner.ACLGuid = value;

                    NotifyPropertyChanged("ACLGuid");
                }
            }
        }

        /// <summary>
        /// Gets or sets IsDeleted
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool IsDeleted
        {
            get
            {
                return Inner.IsDeleted;
            }

            set
            {
                // The setter only flips the flag on Inner and raises the two notifications.
                // Nothing else in this class reacts to a layout being marked deleted.
                if (Inner.IsDeleted != value)
                {
                    NotifyPropertyChanging("IsDeleted");

                    Inner.IsDeleted = value;

                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        /// <summary>
        /// Gets or sets UniqueID
        /// </summary>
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
                // Guids compare by value, so only a different identifier gets past the guard.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");

                    Inner.UniqueID = value;

                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        /// <summary>
        /// Gets or sets LayoutData
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual byte[] LayoutData
        {
            get
            {
                return Inner.LayoutData;
            }

            set
            {
                // Like Timestamp, LayoutData is a byte array compared by reference. Editing the
                // stored array's bytes in place and assigning the same instance back raises no
                // events. Only assigning a different array instance is seen as a change.
                if (Inner.LayoutData != value)
                {
                    NotifyPropertyChanging("LayoutData");

                    Inner.LayoutData = value;

                    NotifyPropertyChanged("LayoutData");
                }
            }
        }

        /// <summary>
        /// Gets or sets ACL
        /// </summary>
        [XmlIgnore]
        public virtual ResourceACL ACL
        {
            // ACL has no DataMember, so data-contract serialization carries only ACLGuid and not
            // the list itself.
            get
            {
                return Inner.ACL;
            }

            set
            {
                // The ACL and its key are written together so that Inner.ACLGuid matches the
                // assigned list. A ResourceACL whose ACLGuid is G leaves Inner.ACLGuid at G. Null
                // clears it to null rather than to a Guid value, because the property is nullable.
                // Only ACL notifications are raised for both writes.
                if (Inner.ACL != value)
                {
                    NotifyPropertyChanging("ACL");

                    Inner.ACL = value;
                    Inner.ACLGuid = value == null ? default(Guid?) : value.ACLGuid;

                    NotifyPropertyChanged("ACL");
                }
            }
        }
    }
}
