/*
 * Wraps a BankFeedSite domain entity and routes every read and write of its fields through Inner.
 * Each real change is surrounded by a NotifyPropertyChanging call before the write and a
 * NotifyPropertyChanged call after it. Setters skip all three steps when the new value equals the
 * current one. The scalar fields carry DataMember and take part in data contract serialization,
 * while the BankFeedAccounts collection has only XmlIgnore and is left out of it. Every property
 * is hidden from XmlSerializer.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using System.Xml.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    #region Imports

    using System;

    #endregion
    
    /// <summary>
    /// Describes a decorator for the LANBEREX.Infrastructure.Domain.BankFeedSite entity
    /// </summary>
    [DataContract]
    public class BankFeedSiteDecorator : Decorator<LANBEREX.Infrastructure.Domain.BankFeedSite>
    {
        #region Constructor

        /// <summary>
        /// Only forwards inner to the base constructor; the class declares no fields, so all of its
        /// state is that of the wrapped entity.
        /// </summary>
        public BankFeedSiteDecorator(LANBEREX.Infrastructure.Domain.BankFeedSite inner)
            : base(inner)
        {
        }

        #endregion

		#region Properties

        /// <summary>
        /// BankFeedSiteID (Int64)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long BankFeedSiteID
        {
            get
            {
                return Inner.BankFeedSiteID;
            }
            set
            {
                // When the id already equals value, nothing is written and no notify call is made;
                // any other long, including 0 or a negative number, is stored as given.
                if (Inner.BankFeedSiteID != value)
                {
                    NotifyPropertyChanging("BankFeedSiteID");

                    Inner.BankFeedSiteID = value;

                    NotifyPropertyChanged("BankFeedSiteID");
                }
            }
        }

        /// <summary>
        /// SiteID (String)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string SiteID
        {
            get
            {
                return Inner.SiteID;
            }
            set
            {
                // Strings compare by content, so reassigning the same site id text held in a
                // different string instance makes no calls.
                if (Inner.SiteID != value)
                {
                    // Called before Inner changes, so a handler reading SiteID here still gets the
                    // previous value.
                    NotifyPropertyChanging("SiteID");

                    Inner.SiteID = value;

                    NotifyPropertyChanged("SiteID");
                }
            }
        }

        /// <summary>
        /// SiteName (String)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string SiteName
        {
            get
            {
                return Inner.SiteName;
            }
            set
            {
                if (Inner.SiteName != value)
                {
                    NotifyPropertyChanging("SiteName");

                    Inner.SiteName = value;

                    NotifyPropertyChanged("SiteName");
                }
            }
        }

        /// <summary>
        /// RefreshStatus (String)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string RefreshStatus
        {
            get
            {
                return Inner.RefreshStatus;
            }
            set
            {
                // Any string, including null, is accepted; nothing here checks it against a set of
                // allowed status values.
                if (Inner.RefreshStatus != value)
                {
                    NotifyPropertyChanging("RefreshStatus");

                    Inner.RefreshStatus = value;

                    NotifyPropertyChanged("RefreshStatus");
                }
            }
        }

        /// <summary>
        /// Timestamp (Byte[])
        /// </summary>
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
                // Arrays compare by reference, so only assigning a different array object counts
                // as a change; editing the bytes of the held array bypasses this setter.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");

                    Inner.Timestamp = value;

                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        /// <summary>
        /// CreatedOn (DateTime)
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
                // DateTime != looks at ticks only, so a value differing from the stored one only
                // in Kind is not written.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");

                    Inner.CreatedOn = value;

                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        /// <summary>
        /// CreatedBy (String)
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
                // Same content comparison as SiteID; audit names are stored without trimming or
                // checks.
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging("CreatedBy");

                    Inner.CreatedBy = value;

                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }

        /// <summary>
        /// LastUpdatedOn (DateTime)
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
                // Same tick-only DateTime comparison as CreatedOn.
                if (Inner.LastUpdatedOn != value)
                {
                    NotifyPropertyChanging("LastUpdatedOn");

                    Inner.LastUpdatedOn = value;

                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }

        /// <summary>
        /// LastUpdatedBy (String)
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
                // Null and empty string differ here, so switching between them notifies.
                if (Inner.LastUpdatedBy != value)
                {
                    NotifyPropertyChanging("LastUpdatedBy");

                    Inner.LastUpdatedBy = value;

                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }

        /// <summary>
        /// BankFeedAccounts (LANBEREX.Infrastructure.Domain.ObservableSet`1[[LANBEREX.Infrastructure.Domain.BankFeedAccount, LANBEREX.Infrastructure.Domain]])
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<LANBEREX.Infrastructure.Domain.BankFeedAccount> BankFeedAccounts
        {
            // Without DataMember this collection is omitted by the data contract serializer, so a
            // serialized site carries none of its accounts. The getter returns the set held by
            // Inner, so items added to or removed from it never pass through this setter.
            get
            {
                return Inner.BankFeedAccounts;
            }
            set
            {
                // Only assigning a whole set goes through this guard and the notify calls; the
                // set's own contents are not compared.
                if (Inner.BankFeedAccounts != value)
                {
                    NotifyPropertyChanging("BankFeedAccounts");

                    Inner.BankFeedAccounts = value;

                    NotifyPropertyChanged("BankFeedAccounts");
                }
            }
        }

		#endregion
    }
}
