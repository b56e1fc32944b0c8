/*
 * Wraps a PaymentMethod and forwards each property to the wrapped instance through Inner. A setter
 * only acts when the value differs: it calls NotifyPropertyChanging, writes to Inner, then calls
 * NotifyPropertyChanged with the property's name. Every property is hidden from XmlSerializer, and
 * all except Payments are marked for data-contract serialization.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Only members marked DataMember are serialized under DataContract, so the Payments collection
    /// is not included.
    /// </summary>
    [DataContract]
    public class PaymentMethodDecorator : Decorator<PaymentMethod>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// No state is copied; every getter reads the wrapped PaymentMethod directly, so its
        /// current values are always what callers see.
        /// </summary>
        public PaymentMethodDecorator ( PaymentMethod inner )
            : base ( inner )
        {
        }

        [DataMember]
        [XmlIgnore]
        public virtual long PaymentMethodID
        {
            get { return Inner.PaymentMethodID; }
            set
            {
                // An unchanged value, such as 3 over 3, returns without either notification. This
                // keeps listeners from reacting to assignments that change nothing.
                if (Inner.PaymentMethodID != value)
                {
                    // The notification before the write lets what it runs read the old value. The
                    // one after the write exposes the new value.
                    NotifyPropertyChanging ( "PaymentMethodID" );
                    Inner.PaymentMethodID = value;
                    NotifyPropertyChanged ( "PaymentMethodID" );
                }
            }
        }


        [DataMember]
        [XmlIgnore]
        public virtual short PaymentMethodType
        {
            get { return Inner.PaymentMethodType; }
            set
            {
                if (Inner.PaymentMethodType != value)
                {
                    NotifyPropertyChanging ( "PaymentMethodType" );
                    Inner.PaymentMethodType = value;
                    NotifyPropertyChanged ( "PaymentMethodType" );
                }
            }
        }


        [DataMember]
        [XmlIgnore]
        public virtual string PaymentMethodName
        {
            get { return Inner.PaymentMethodName; }
            set
            {
                if (Inner.PaymentMethodName != value)
                {
                    NotifyPropertyChanging ( "PaymentMethodName" );
                    Inner.PaymentMethodName = value;
                    NotifyPropertyChanged ( "PaymentMethodName" );
                }
            }
        }


        [DataMember]
        [XmlIgnore]
        public virtual bool RequiresBanking
        {
            get { return Inner.RequiresBanking; }
            set
            {
                if (Inner.RequiresBanking != value)
                {
                    NotifyPropertyChanging ( "RequiresBanking" );
                    Inner.RequiresBanking = value;
                    NotifyPropertyChanged ( "RequiresBanking" );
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
                // byte[] is compared by reference, so a different array holding the same bytes is
                // treated as a change and both notifications run.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging ( "Timestamp" );
                    Inner.Timestamp = value;
                    NotifyPropertyChanged ( "Timestamp" );
                }
            }
        }


        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }
            set
            {
                // DateTime equality looks only at ticks, so a value differing only in Kind counts
                // as unchanged.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging ( "CreatedOn" );
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged ( "CreatedOn" );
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
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging ( "CreatedBy" );
                    Inner.CreatedBy = value;
                    NotifyPropertyChanged ( "CreatedBy" );
                }
            }
        }


        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime LastUpdatedOn
        {
            get { return Inner.LastUpdatedOn; }
            set
            {
                if (Inner.LastUpdatedOn != value)
                {
                    NotifyPropertyChanging ( "LastUpdatedOn" );
                    Inner.LastUpdatedOn = value;
                    NotifyPropertyChanged ( "LastUpdatedOn" );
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
                    NotifyPropertyChanging ( "LastUpdatedBy" );
                    Inner.LastUpdatedBy = value;
                    NotifyPropertyChanged ( "LastUpdatedBy" );
                }
            }
        }


        [DataMember]
        [XmlIgnore]
        public virtual Nullable<int> ClearanceDays
        {
            get { return Inner.ClearanceDays; }
            set
            {
                // For Nullable<int>, null and 0 are different values, so setting 0 over null
                // notifies. Setting null over null does not.
                if (Inner.ClearanceDays != value)
                {
                    NotifyPropertyChanging ( "ClearanceDays" );
                    Inner.ClearanceDays = value;
                    NotifyPropertyChanged ( "ClearanceDays" );
                }
            }
        }


        [DataMember]
        [XmlIgnore]
        public virtual System.Guid UniqueID
        {
            get { return Inner.UniqueID; }
            set
            {
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging ( "UniqueID" );
                    Inner.UniqueID = value;
                    NotifyPropertyChanged ( "UniqueID" );
                }
            }
        }


        /// <summary>
        /// Replacing the whole set goes through this setter, while adding or removing payments
        /// inside the set never passes through it. Assigning the same set instance again raises
        /// nothing.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<Payment> Payments
        {
            get { return Inner.Payments; }
            set
            {
                if (Inner.Payments != value)
                {
                    NotifyPropertyChanging ( "Payments" );
                    Inner.Payments = value;
                    NotifyPropertyChanged ( "Payments" );
                }
            }

        }
    }
}
