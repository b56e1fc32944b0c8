namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{    
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.SmartClient.Infrastructure.Interface;
    

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract]
    public class SystemInfoDecorator : Decorator<LANBEREX.Infrastructure.Domain.SystemInfo>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        #region Constructor        
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemInfoDecorator" /> class using the specified inner instance.
        /// </summary>
        /// <param name="inner">The inner <see cref="SystemInfo" />.</param>
        public SystemInfoDecorator(LANBEREX.Infrastructure.Domain.SystemInfo inner) : base(inner)
        {
        }
        #endregion
    
        #region Scalar Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long SystemInfoID
        {
            get
            {
                return Inner.SystemInfoID;
            }
            set
            {
                if (Inner.SystemInfoID != value)
                {
                    NotifyPropertyChanging("SystemInfoID");
                    Inner.SystemInfoID = value;
                    NotifyPropertyChanged("SystemInfoID");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string Version
        {
            get
            {
                return Inner.Version;
            }
            set
            {
                if (Inner.Version != value)
                {
                    NotifyPropertyChanging("Version");
                    Inner.Version = value;
                    NotifyPropertyChanged("Version");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string InstallDate
        {
            get
            {
                return Inner.InstallDate;
            }
            set
            {
                if (Inner.InstallDate != value)
                {
                    NotifyPropertyChanging("InstallDate");
                    Inner.InstallDate = value;
                    NotifyPropertyChanged("InstallDate");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string Status
        {
            get
            {
                return Inner.Status;
            }
            set
            {
                if (Inner.Status != value)
                {
                    NotifyPropertyChanging("Status");
                    Inner.Status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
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
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime CreatedOn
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
        /// <summary>
        /// No Metadata Documentation available.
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
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging("CreatedBy");
                    Inner.CreatedBy = value;
                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime LastUpdatedOn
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
        /// No Metadata Documentation available.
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

        #endregion
    }
}
