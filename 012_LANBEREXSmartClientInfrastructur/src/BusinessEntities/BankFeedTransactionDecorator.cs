/*
 * Wraps a BankFeedTransaction domain entity and exposes its fields as properties that read from
 * and write to Inner. Each setter calls NotifyPropertyChanging, writes the value, then calls
 * NotifyPropertyChanged, but only when the new value differs from the stored one. The
 * BankFeedAccount navigation property also keeps Inner's BankFeedAccountID in step with the
 * account assigned. That property is not a data member, so serialized transactions carry only the
 * id.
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
    /// Describes a decorator for the LANBEREX.Infrastructure.Domain.BankFeedTransaction entity
    /// </summary>
    [DataContract]
    public class BankFeedTransactionDecorator : Decorator<LANBEREX.Infrastructure.Domain.BankFeedTransaction>
    {
        #region Constructor

        /// <summary>
        /// Hands inner to the base constructor unchanged; every property below works through Inner.
        /// </summary>
        public BankFeedTransactionDecorator(LANBEREX.Infrastructure.Domain.BankFeedTransaction inner)
            : base(inner)
        {
        }

        #endregion

		#region Properties

        /// <summary>
        /// BankFeedTransactionID (Int64)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long BankFeedTransactionID
        {
            get
            {
                return Inner.BankFeedTransactionID;
            }
            set
            {
                // An equal id skips the write and both notify calls; any other long is stored
                // without a range check.
                if (Inner.BankFeedTransactionID != value)
                {
                    NotifyPropertyChanging("BankFeedTransactionID");

                    Inner.BankFeedTransactionID = value;

                    NotifyPropertyChanged("BankFeedTransactionID");
                }
            }
        }

        /// <summary>
        /// BankFeedAccountID (Int64)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long BankFeedAccountID
        {
            get
            {
                return Inner.BankFeedAccountID;
            }
            set
            {
                // Setting the id directly changes only the id; the BankFeedAccount reference held
                // by Inner is left as it was, so the two can differ until the account is
                // reassigned.
                if (Inner.BankFeedAccountID != value)
                {
                    NotifyPropertyChanging("BankFeedAccountID");

                    Inner.BankFeedAccountID = value;

                    NotifyPropertyChanged("BankFeedAccountID");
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
                // Compared by array reference, not by content.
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
                // DateTime comparison uses ticks only, ignoring Kind.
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
                // String content comparison; null and empty are different values.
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
                if (Inner.LastUpdatedBy != value)
                {
                    NotifyPropertyChanging("LastUpdatedBy");

                    Inner.LastUpdatedBy = value;

                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }

        /// <summary>
        /// BankFeedAccount (LANBEREX.Infrastructure.Domain.BankFeedAccount)
        /// </summary>
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.BankFeedAccount BankFeedAccount
        {
            // Lacking DataMember, this account object is not written by the data contract
            // serializer; only BankFeedAccountID represents the link there.
            get
            {
                return Inner.BankFeedAccount;
            }
            set
            {
                // The guard compares the account itself, not its id, so reassigning the account
                // object already held skips the id refresh below.
                if (Inner.BankFeedAccount != value)
                {
                    NotifyPropertyChanging("BankFeedAccount");

                    Inner.BankFeedAccount = value;

                    // Copies the account's key into the foreign key: assigning an account whose
                    // BankFeedAccountID is 42 sets Inner.BankFeedAccountID to 42, and assigning
                    // null resets it to 0 through default(long).
                    Inner.BankFeedAccountID = value == null ? default(long) : value.BankFeedAccountID;

                    // Both notify calls name BankFeedAccount only; the id written on the line
                    // above gets no notify call of its own here.
                    NotifyPropertyChanged("BankFeedAccount");
                }
            }
        }

		#endregion
    }
}
