/*
 * Wraps a LocalStorage domain object so that its stored file name, file bytes, audit fields,
 * deletion flag and identifiers are read and written through Inner from the Decorator base class.
 * Every setter compares the incoming value with the stored one. Only on a difference does it call
 * NotifyPropertyChanging, write to Inner and then call NotifyPropertyChanged, each with the
 * property's name. There are no navigation properties, so no key synchronisation takes place.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Every property here carries DataMember, so all of them take part in data-contract
    /// serialization, while XmlIgnore keeps XmlSerializer from writing any of them.
    /// </summary>
    [DataContract]
    public class LocalStorageDecorator : Decorator<LocalStorage>
    {

        /// <summary>
        /// Hands the storage object to the base class. Notifications come only from the setters
        /// below, so writes made on it by other means raise none here.
        /// </summary>
        public LocalStorageDecorator(LocalStorage inner)
            : base(inner)
        {
        }

        #region Properties

        [DataMember]
        [XmlIgnore]
        public virtual long StorageID
        {
            get
            {
                return Inner.StorageID;
            }
            set
            {
                if (Inner.StorageID != value)
                {
                    NotifyPropertyChanging("StorageID");
                    Inner.StorageID = value;
                    NotifyPropertyChanged("StorageID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String FileName
        {
            get
            {
                return Inner.FileName;
            }
            set
            {
                // Strings compare by text. Null and the empty string count as different values, so
                // switching between them raises both notifications.
                if (Inner.FileName != value)
                {
                    NotifyPropertyChanging("FileName");
                    Inner.FileName = value;
                    NotifyPropertyChanged("FileName");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Byte[] File
        {
            get
            {
                return Inner.File;
            }
            set
            {
                // File bytes compare by array reference. Assigning a new array with identical
                // contents counts as a change, while editing the current array in place never
                // reaches this setter.
                if (Inner.File != value)
                {
                    NotifyPropertyChanging("File");
                    Inner.File = value;
                    NotifyPropertyChanged("File");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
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

        [DataMember]
        [XmlIgnore]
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

        [DataMember]
        [XmlIgnore]
        public virtual Boolean IsDeleted
        {
            get
            {
                return Inner.IsDeleted;
            }
            set
            {
                // This setter only flips the flag on the wrapped object. Nothing in this class
                // removes the file or its bytes.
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
        public virtual Guid UniqueID
        {
            get
            {
                return Inner.UniqueID;
            }
            set
            {
                // Guid comparison is by value, so an equal Guid from another source causes no
                // change.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        #endregion Properties
    }
}
