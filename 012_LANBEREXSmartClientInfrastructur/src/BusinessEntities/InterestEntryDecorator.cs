/*
 * Wraps an InterestEntry and exposes its fields as properties that forward to Inner. Each setter
 * compares old and new values, and for a real change raises the changing notification, writes
 * through and raises the changed notification. SourceID and CostRecoveryID are plain numeric keys
 * with no object reference beside them, so setting one updates nothing else. Every property is
 * marked DataMember for data-contract serialization and XmlIgnore for XmlSerializer.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;


namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    [DataContract]
    public class InterestEntryDecorator : Decorator<InterestEntry>,
                                              System.ComponentModel.INotifyPropertyChanging,
                                              System.ComponentModel.INotifyPropertyChanged,
                                              System.ComponentModel.IEditableObject
    {

        #region Constructor

        /// <summary>
        /// The InterestEntry passed in is kept by the base as Inner and shared with every accessor
        /// below.
        /// </summary>
        public InterestEntryDecorator(InterestEntry inner) : base(inner) 
        {
        }

        #endregion


        #region Properties

        [DataMember]
        [XmlIgnore]
        public virtual long InterestEntryID
        {
            get { return Inner.InterestEntryID; }
            set
            {
                if (Inner.InterestEntryID != value)
                {
                    NotifyPropertyChanging("InterestEntryID");
                    Inner.InterestEntryID = value;
                    NotifyPropertyChanged("InterestEntryID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual short InterestType
        {
            // InterestType is a raw short with no range check; any value from -32768 to 32767 is
            // accepted and stored.
            get { return Inner.InterestType; }
            set
            {
                if (Inner.InterestType != value)
                {
                    NotifyPropertyChanging("InterestType");
                    Inner.InterestType = value;
                    NotifyPropertyChanged("InterestType");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual DateTime Date
        {
            // DateTime equality ignores Kind, so a Date with equal ticks but a different Kind does
            // not replace the stored value.
            get { return Inner.Date; }
            set
            {
                if (Inner.Date != value)
                {
                    NotifyPropertyChanging("Date");
                    Inner.Date = value;
                    NotifyPropertyChanged("Date");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual decimal Amount
        {
            get { return Inner.Amount; }
            set
            {
                // Decimal equality ignores scale, so changing Amount from 1.5m to 1.50m is treated
                // as no change. No event fires and the stored value keeps its single decimal
                // place.
                if (Inner.Amount != value)
                {
                    NotifyPropertyChanging("Amount");
                    Inner.Amount = value;
                    NotifyPropertyChanged("Amount");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual long SourceID
        {
            // Only the number is stored. No related object is looked up or kept in step when this
            // changes.
            get { return Inner.SourceID; }
            set
            {
                if (Inner.SourceID != value)
                {
                    NotifyPropertyChanging("SourceID");
                    Inner.SourceID = value;
                    NotifyPropertyChanged("SourceID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual long CostRecoveryID
        {
            get { return Inner.CostRecoveryID; }
            set
            {
                // Same as SourceID: a bare long key, with equal assignments filtered out before
                // any notification.
                if (Inner.CostRecoveryID != value)
                {
                    NotifyPropertyChanging("CostRecoveryID");
                    Inner.CostRecoveryID = value;
                    NotifyPropertyChanged("CostRecoveryID");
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
                // The byte-array guard compares references, so notification depends on receiving a
                // new array rather than on changed bytes.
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
                // Ordinal content comparison: null and an empty string differ, but two equal
                // strings from different sources do not.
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
        public virtual Guid UniqueID
        {
            get { return Inner.UniqueID; }
            set
            {
                if (Inner.UniqueID != value)
                {
                    // UniqueID comparison is by Guid value, so re-assigning an equal Guid is
                    // silent.
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }
        #endregion
    }
}
