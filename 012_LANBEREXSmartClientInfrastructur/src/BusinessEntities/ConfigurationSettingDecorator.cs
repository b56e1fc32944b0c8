/*
 * Wraps a ConfigurationSetting and exposes each of its values as a property that reads straight
 * from the wrapped object and writes back into it. A setter stores a new value only when it
 * differs from the current one. Such a write sits between NotifyPropertyChanging, called before
 * the store, and NotifyPropertyChanged, called after it, both with the property's own name, so
 * listeners see the old value and then the new one. The User setter also rewrites UserID from the
 * assigned User, which keeps the reference and its key consistent. The decorator holds no values
 * of its own: every read and write goes through Inner, so two decorators over one setting share
 * all values.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// With DataContractAttribute on the class, the data-contract serializer writes only members
    /// marked DataMemberAttribute, so the scalar properties below are sent and the User reference
    /// is not. XmlIgnoreAttribute on each property keeps the XmlSerializer from writing any of this
    /// class's properties.
    /// </summary>
    [DataContractAttribute]
    public class ConfigurationSettingDecorator : Decorator<ConfigurationSetting>
    {
        /// <summary>
        /// Hands the wrapped setting to the base class; every property below reads and writes it
        /// through Inner rather than keeping a copy.
        /// </summary>
        public ConfigurationSettingDecorator(ConfigurationSetting inner) : base(inner) {}

        #region DataMembers

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual long ConfigSettingID
        {
            get { return Inner.ConfigSettingID; }
            set
            {
                // An equal value skips the notifications and the store, so assigning 7 when
                // ConfigSettingID is already 7 does nothing.
                if (Inner.ConfigSettingID != value)
                {
                    NotifyPropertyChanging("ConfigSettingID");
                    Inner.ConfigSettingID = value;
                    NotifyPropertyChanged("ConfigSettingID");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual System.Nullable<long> UserID
        {
            get { return Inner.UserID; }
            set
            {
                // This is a lifted comparison of nullable longs: null against null counts as equal
                // and does nothing, while null against 5 counts as a change and notifies.
                if (Inner.UserID != value)
                {
                    NotifyPropertyChanging("UserID");
                    Inner.UserID = value;
                    NotifyPropertyChanged("UserID");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual string ConfigName
        {
            get { return Inner.ConfigName; }
            set
            {
                // String != compares contents, so a different string object with the same
                // characters raises no notifications; null and an empty string count as different.
                if (Inner.ConfigName != value)
                {
                    NotifyPropertyChanging("ConfigName");
                    Inner.ConfigName = value;
                    NotifyPropertyChanged("ConfigName");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual string Context
        {
            get { return Inner.Context; }
            set
            {
                if (Inner.Context != value)
                {
                    NotifyPropertyChanging("Context");
                    Inner.Context = value;
                    NotifyPropertyChanged("Context");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual short Scope
        {
            get { return Inner.Scope; }
            set
            {
                if (Inner.Scope != value)
                {
                    NotifyPropertyChanging("Scope");
                    Inner.Scope = value;
                    NotifyPropertyChanged("Scope");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual string ConfigSchema
        {
            get { return Inner.ConfigSchema; }
            set
            {
                if (Inner.ConfigSchema != value)
                {
                    NotifyPropertyChanging("ConfigSchema");
                    Inner.ConfigSchema = value;
                    NotifyPropertyChanged("ConfigSchema");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual string ConfigData
        {
            get { return Inner.ConfigData; }
            set
            {
                if (Inner.ConfigData != value)
                {
                    NotifyPropertyChanging("ConfigData");
                    Inner.ConfigData = value;
                    NotifyPropertyChanged("ConfigData");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual System.DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }
            set
            {
                // DateTime equality compares ticks only, so a value that differs from the stored
                // one only in Kind is treated as unchanged and is not stored.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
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

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual System.DateTime LastUpdatedOn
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

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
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

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                // For a byte array, != compares references, not contents: a new array holding the
                // same bytes still counts as a change, replaces the stored array and raises both
                // notifications.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual System.Guid UniqueID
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

        #endregion
        #region ParentDataMembers

        /// <summary>
        /// This property has no DataMemberAttribute, so the data-contract serializer leaves the
        /// related User out and sends only UserID.
        /// </summary>
        [XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.User User
        {
            get { return Inner.User; }
            set
            {
                if (Inner.User != value)
                {
                    NotifyPropertyChanging("User");
                    Inner.User = value;
                    // A null User clears UserID to null, and any other User copies its UserID. The
                    // key is written straight into Inner, so no UserID notifications are raised,
                    // only the User ones around it.
                    Inner.UserID = (value == null) ? null : value.UserID;
                    NotifyPropertyChanged("User");
                }
            }
        }

        #endregion
    }
}
