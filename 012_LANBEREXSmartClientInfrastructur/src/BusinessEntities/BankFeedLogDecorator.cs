/*
 * Wraps a BankFeedLog domain entity so that changes made through the wrapper are bracketed by
 * change notifications, while the wrapper stores no values of its own. Each getter returns the
 * matching member of Inner. Each setter compares the incoming value with the current one, and only
 * when they differ does it call NotifyPropertyChanging, write into Inner, then call
 * NotifyPropertyChanged, in that order. Edits made directly on the wrapped entity do not pass
 * through these setters, so these calls are not made for them.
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
    /// Describes a decorator for the LANBEREX.Infrastructure.Domain.BankFeedLog entity
    /// </summary>
    [DataContract]
    public class BankFeedLogDecorator : Decorator<LANBEREX.Infrastructure.Domain.BankFeedLog>
    {
        #region Constructor

        /// <summary>
        /// Passes the wrapped entity straight to the base constructor without inspecting it; the
        /// properties below reach their data only through Inner.
        /// </summary>
        public BankFeedLogDecorator(LANBEREX.Infrastructure.Domain.BankFeedLog inner)
            : base(inner)
        {
        }

        #endregion

		#region Properties

        /// <summary>
        /// BankFeedLogID (Int64)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long BankFeedLogID
        {
            get
            {
                return Inner.BankFeedLogID;
            }
            set
            {
                // The guard makes repeated assignment free: setting 7 when BankFeedLogID already
                // holds 7 writes nothing and makes neither notify call, while setting 8 runs all
                // three steps.
                if (Inner.BankFeedLogID != value)
                {
                    // Changing is called while Inner still holds the old value and Changed after
                    // the write, so code reacting to each call can read the before and after
                    // states respectively.
                    NotifyPropertyChanging("BankFeedLogID");

                    Inner.BankFeedLogID = value;

                    NotifyPropertyChanged("BankFeedLogID");
                }
            }
        }

        /// <summary>
        /// AccountID (Int64)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long AccountID
        {
            get
            {
                return Inner.AccountID;
            }
            set
            {
                if (Inner.AccountID != value)
                {
                    // The name passed to both notify calls is a string literal equal to the
                    // property name; renaming the property means updating both literals to keep
                    // them matching.
                    NotifyPropertyChanging("AccountID");

                    Inner.AccountID = value;

                    NotifyPropertyChanged("AccountID");
                }
            }
        }

        /// <summary>
        /// ImportedOn (DateTime)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime ImportedOn
        {
            get
            {
                return Inner.ImportedOn;
            }
            set
            {
                // DateTime equality compares ticks only and ignores Kind, so assigning the same
                // tick count marked Utc where Local was stored counts as no change, and Inner
                // keeps its old Kind.
                if (Inner.ImportedOn != value)
                {
                    NotifyPropertyChanging("ImportedOn");

                    Inner.ImportedOn = value;

                    NotifyPropertyChanged("ImportedOn");
                }
            }
        }

        /// <summary>
        /// ImportedTo (Nullable`1[System.DateTime])
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime? ImportedTo
        {
            get
            {
                return Inner.ImportedTo;
            }
            set
            {
                // The lifted != on DateTime? treats null and null as equal and null against any
                // date as different, so the first clearing of ImportedTo notifies and a second
                // clearing does not.
                if (Inner.ImportedTo != value)
                {
                    NotifyPropertyChanging("ImportedTo");

                    Inner.ImportedTo = value;

                    NotifyPropertyChanged("ImportedTo");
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
                // Byte[] is compared by reference: a new array with identical bytes counts as a
                // change and is stored, while bytes altered inside the array already held are
                // never seen here.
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
                // String != compares contents, so an equal string from another instance is
                // skipped, while null and the empty string count as different values.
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
                // Uses the same tick-only comparison as ImportedOn and CreatedOn.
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

		#endregion
    }
}
