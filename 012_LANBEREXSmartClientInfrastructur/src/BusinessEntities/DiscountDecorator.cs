/*
 * Wraps a Discount entity behind properties that read from and write to the wrapped Inner object,
 * with change hooks around each effective write. Every setter skips all work when the new value
 * equals the stored one. Otherwise it calls NotifyPropertyChanging, writes Inner, and calls
 * NotifyPropertyChanged, each with the property's name. All eleven properties are
 * DataMember-marked and hidden from XmlSerializer, and none of them refers to another entity, so
 * no setter writes more than one field.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
#pragma warning disable 1591

    /// <summary>
    /// Represents Discount decorator that wraps a <see cref="Discount"/>.
    /// </summary>
    [DataContract]
    public class DiscountDecorator : Decorator<Discount>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscountDecorator"/> class.
        /// </summary>
        /// <param name="inner">The inner.</param>
        public DiscountDecorator(Discount inner)
            : base(inner)
        {
        }
        /// <summary>
        /// Gets or sets the DiscountID.
        /// </summary>
        /// <value>The DiscountID.</value>
        [DataMember]
        [XmlIgnore]
        public virtual long DiscountID
        {
            get
            {
                // No caching: the key always comes from the wrapped Discount, so a change made on
                // Inner directly is seen at once but raises no hook.
                return Inner.DiscountID;
            }
            set
            {
                // For a long key the guard is a plain numeric test. Reassigning the key already
                // held, such as 7 over 7, runs neither hook.
                if (Inner.DiscountID != value)
                {
                    // Runs before Inner changes, so code it triggers can still read the previous
                    // key through the getter.
                    NotifyPropertyChanging("DiscountID");
                    Inner.DiscountID = value;
                    NotifyPropertyChanged("DiscountID");
                }
            }
        }
        /// <summary>
        /// Gets or sets the DiscountCode.
        /// </summary>
        /// <value>The DiscountCode.</value>
        [DataMember]
        [XmlIgnore]
        public virtual string DiscountCode
        {
            get
            {
                return Inner.DiscountCode;
            }
            set
            {
                // Ordinal string comparison: a case-only change, such as "sp10" replaced by
                // "SP10", counts as a change and runs both hooks.
                if (Inner.DiscountCode != value)
                {
                    NotifyPropertyChanging("DiscountCode");
                    Inner.DiscountCode = value;
                    NotifyPropertyChanged("DiscountCode");
                }
            }
        }
        /// <summary>
        /// Gets or sets the DiscountDescription.
        /// </summary>
        /// <value>The DiscountDescription.</value>
        [DataMember]
        [XmlIgnore]
        public virtual string DiscountDescription
        {
            get
            {
                return Inner.DiscountDescription;
            }
            set
            {
                if (Inner.DiscountDescription != value)
                {
                    NotifyPropertyChanging("DiscountDescription");
                    Inner.DiscountDescription = value;
                    NotifyPropertyChanged("DiscountDescription");
                }
            }
        }
        /// <summary>
        /// Gets or sets the DiscountPercent.
        /// </summary>
        /// <value>The DiscountPercent.</value>
        [DataMember]
        [XmlIgnore]
        public virtual decimal DiscountPercent
        {
            get
            {
                return Inner.DiscountPercent;
            }
            set
            {
                // Any decimal is accepted, because the setter imposes no range; a value such as
                // 150 or -5 is stored as given. Equal values of different scale, such as 10 and
                // 10.0, count as unchanged, and the old scale is kept.
                if (Inner.DiscountPercent != value)
                {
                    NotifyPropertyChanging("DiscountPercent");
                    Inner.DiscountPercent = value;
                    NotifyPropertyChanged("DiscountPercent");
                }
            }
        }
        /// <summary>
        /// Gets or sets the IsDeleted.
        /// </summary>
        /// <value>The IsDeleted.</value>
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
                // Setting IsDeleted only stores the flag. Nothing in this class reacts to it or
                // blocks writes to other properties once it is true.
                if (Inner.IsDeleted != value)
                {
                    NotifyPropertyChanging("IsDeleted");
                    Inner.IsDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }
        /// <summary>
        /// Gets or sets the Timestamp.
        /// </summary>
        /// <value>The Timestamp.</value>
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
                // Arrays are compared by reference, so assigning a byte-for-byte equal copy still
                // runs both hooks and replaces the stored array.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }
        /// <summary>
        /// Gets or sets the CreatedOn.
        /// </summary>
        /// <value>The CreatedOn.</value>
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
        /// Gets or sets the CreatedBy.
        /// </summary>
        /// <value>The CreatedBy.</value>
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
        /// Gets or sets the LastUpdatedOn.
        /// </summary>
        /// <value>The LastUpdatedOn.</value>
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
                // LastUpdatedOn changes only when it is assigned here. Writes to other properties
                // of this decorator do not stamp it.
                if (Inner.LastUpdatedOn != value)
                {
                    NotifyPropertyChanging("LastUpdatedOn");
                    Inner.LastUpdatedOn = value;
                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }
        /// <summary>
        /// Gets or sets the LastUpdatedBy.
        /// </summary>
        /// <value>The LastUpdatedBy.</value>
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
        /// Gets or sets the UniqueID.
        /// </summary>
        /// <value>The UniqueID.</value>
        [DataMember]
        [XmlIgnore]
        public virtual System.Guid UniqueID
        {
            get
            {
                return Inner.UniqueID;
            }
            set
            {
                // Guid compares by value, so assigning an equal identifier obtained from elsewhere
                // is ignored.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }
    }

#pragma warning restore 1591
}
