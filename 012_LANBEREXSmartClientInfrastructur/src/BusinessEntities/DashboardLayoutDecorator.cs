/*
 * Lets frontend code bind to a DashboardLayout entity. The class stores nothing itself and routes
 * every get and set to the wrapped Inner instance. Setters call NotifyPropertyChanging, write the
 * value, then call NotifyPropertyChanged, in that order, and do all three only when the value
 * differs from what Inner holds. Scalar fields are data-contract members, and here that includes
 * LayoutData as a string. The ResourceACL reference is left out of the contract, and assigning it
 * keeps Inner.ACLGuid consistent with it.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using LANBEREX.Infrastructure.Domain;

    /// <summary>
    /// Decorator to Entity DashboardLayout for Frontend Services.
    /// </summary>
    [DataContract]
    public class DashboardLayoutDecorator : Decorator<DashboardLayout>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardLayoutDecorator"/> class.
        /// </summary>
        /// <param name="inner">The inner entity.</param>
        public DashboardLayoutDecorator(DashboardLayout inner)
            : base(inner)
        {
        }

        /// <summary>
        /// Gets or sets LayoutID
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long LayoutID
        {
            // Each getter is a plain pass-through, so reading any property never raises an event.
            get
            {
                return Inner.LayoutID;
            }

            set
            {
                // A long key compares by value, so setting LayoutID to the number it already has
                // does nothing at all.
                if (Inner.LayoutID != value)
                {
                    NotifyPropertyChanging("LayoutID");

                    Inner.LayoutID = value;

                    NotifyPropertyChanged("LayoutID");
                }
            }
        }

        /// <summary>
        /// Gets or sets DashboardName
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string DashboardName
        {
            get
            {
                return Inner.DashboardName;
            }

            set
            {
                // Assigning null where a name is stored, or the reverse, counts as a change and
                // raises both events. Two equal strings do not.
                if (Inner.DashboardName != value)
                {
                    NotifyPropertyChanging("DashboardName");

                    Inner.DashboardName = value;

                    NotifyPropertyChanged("DashboardName");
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
                    NotifyPropertyChanging("Name");

                    Inner.Name = value;

                    NotifyPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Gets or sets Subtitle
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string Subtitle
        {
            get
            {
                return Inner.Subtitle;
            }

            set
            {
                // The property is virtual. A subclass that overrides it must raise the two
                // notifications itself, in the same order, to keep bindings informed.
                if (Inner.Subtitle != value)
                {
                    NotifyPropertyChanging("Subtitle");

                    Inner.Subtitle = value;

                    NotifyPropertyChanged("Subtitle");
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
                // DateTime equality looks at ticks and not at Kind. Replacing a UTC value with a
                // local value that has the same ticks is therefore ignored.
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
                // A changed creator name is written between the two notifications, and an equal
                // one is dropped silently.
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
                // The byte[] guard compares references. A freshly built array counts as a change
                // even when its bytes match the stored ones.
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
                // Writing ACLGuid directly leaves Inner.ACL untouched, so the reference and this
                // key can differ until the ACL setter runs again. Null to null is no change; null
                // to any Guid is.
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
                // Flipping the flag fires the pair of notifications, and repeating the current
                // value fires none.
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
                // Guid values compare by content, so only a different identifier passes the guard.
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
        public virtual string LayoutData
        {
            get
            {
                return Inner.LayoutData;
            }

            set
            {
                // LayoutData here is a string, so the guard compares text. A newly built string
                // with the same layout text raises nothing and is not stored.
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
            // ACL has no DataMember, so data-contract serialization drops it and only ACLGuid
            // travels.
            get
            {
                return Inner.ACL;
            }

            set
            {
                // Both writes happen between one pair of ACL notifications, and ACLGuid gets none
                // of its own. A ResourceACL whose ACLGuid is G sets Inner.ACLGuid to G. Null sets
                // it to null via default(Guid?). The null test comes first because reading ACLGuid
                // from a null ACL would throw.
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
