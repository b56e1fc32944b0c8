/*
 * Exposes each field of a JalravelMap through the Decorator base, reading from and writing to
 * Inner with no fields of its own. All of its properties are scalar and carry DataMember together
 * with XmlIgnore, so the whole record goes through data-contract serialization and none of it
 * through XmlSerializer. Unlike the Document and DocumentPacket wrappers, it holds no object
 * references, so no setter has to keep one field in step with another.
 */
#region
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using LANBEREX.Infrastructure.Domain;

using Microsoft.Practices.CompositeUI;

#endregion

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Wraps a JalravelMap so that each field can be bound in the UI. Every setter raises a
    /// changing notice before the write and a changed notice after it, and raises neither when the
    /// value is unchanged.
    /// </summary>
    [DataContract]
    public class JalravelMapDecorator : Decorator<JalravelMap>
    {
        #region Constructors

        /// <summary>
        /// The given JalravelMap becomes Inner, which every property below reads and writes.
        /// Changes made to it directly are visible here but raise no notices.
        /// </summary>
        public JalravelMapDecorator(JalravelMap inner)
            : base(inner)
        { }

        #endregion

        #region Properties

        [DataMember, XmlIgnore]
        public virtual long ID
        {
            get { return Inner.ID; }
            set
            {
                // Long comparison by value: writing the current ID again is ignored, while writing
                // any other value raises the changing notice, stores the value, then raises the
                // changed notice.
                if (Inner.ID != value)
                {
                    NotifyPropertyChanging("ID");
                    Inner.ID = value;
                    NotifyPropertyChanged("ID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual int? JalravelID
        {
            get { return Inner.JalravelID; }
            set
            {
                // A nullable int uses the lifted != operator. Null over null is equal and skipped,
                // while 3 over null, or null over 3, counts as a change.
                if (Inner.JalravelID != value)
                {
                    NotifyPropertyChanging("JalravelID");
                    Inner.JalravelID = value;
                    NotifyPropertyChanged("JalravelID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual long? EvlaLinID
        {
            get { return Inner.EvlaLinID; }
            set
            {
                if (Inner.EvlaLinID != value)
                {
                    NotifyPropertyChanging("EvlaLinID");
                    Inner.EvlaLinID = value;
                    NotifyPropertyChanged("EvlaLinID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string EntityType
        {
            get { return Inner.EntityType; }
            set
            {
                // EntityType is compared by string contents, ordinally and case-sensitively, so
                // only a real difference in text raises notices.
                if (Inner.EntityType != value)
                {
                    NotifyPropertyChanging("EntityType");
                    Inner.EntityType = value;
                    NotifyPropertyChanged("EntityType");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual Byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                // The byte arrays here and in EvlaLinTimestamp are compared by reference. A new
                // array holding the same bytes is still treated as a change.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }
            set
            {
                // DateTime equality checks ticks only. A value with the same ticks but a different
                // Kind is skipped and never reaches Inner.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        [DataMember, XmlIgnore]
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

        [DataMember, XmlIgnore]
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

        [DataMember, XmlIgnore]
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

        [DataMember, XmlIgnore]
        public virtual long JalravelTimestamp
        {
            get { return Inner.JalravelTimestamp; }
            set
            {
                // Unlike the byte-array Timestamp and EvlaLinTimestamp, this timestamp is a long
                // and is compared by value. Re-sending the same number is ignored.
                if (Inner.JalravelTimestamp != value)
                {
                    NotifyPropertyChanging("JalravelTimestamp");
                    Inner.JalravelTimestamp = value;
                    NotifyPropertyChanged("JalravelTimestamp");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual Byte[] EvlaLinTimestamp
        {
            get { return Inner.EvlaLinTimestamp; }
            set
            {
                if (Inner.EvlaLinTimestamp != value)
                {
                    NotifyPropertyChanging("EvlaLinTimestamp");
                    Inner.EvlaLinTimestamp = value;
                    NotifyPropertyChanged("EvlaLinTimestamp");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual DateTime? CloudTimestamp
        {
            get { return Inner.CloudTimestamp; }
            set
            {
                // Lifted comparison on DateTime?: null over null is equal, and otherwise ticks are
                // compared, with Kind ignored as for CreatedOn.
                if (Inner.CloudTimestamp != value)
                {
                    NotifyPropertyChanging("CloudTimestamp");
                    Inner.CloudTimestamp = value;
                    NotifyPropertyChanged("CloudTimestamp");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual Guid? EvlaLinGuid
        {
            get { return Inner.EvlaLinGuid; }
            set
            {
                // Lifted comparison on Guid?: clearing a value that is already null raises no
                // notices, while setting any Guid over null does.
                if (Inner.EvlaLinGuid != value)
                {
                    NotifyPropertyChanging("EvlaLinGuid");
                    Inner.EvlaLinGuid = value;
                    NotifyPropertyChanged("EvlaLinGuid");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual Guid UniqueID
        {
            get { return Inner.UniqueID; }
            set
            {
                // Guid equality is by value, so assigning an equal Guid parsed from another source
                // is treated as unchanged.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        #endregion
    }
}
