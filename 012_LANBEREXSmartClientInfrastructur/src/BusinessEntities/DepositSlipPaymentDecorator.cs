/*
 * Wraps a DepositSlipPayment entity, which holds one DepositSlip and one Payment, behind
 * properties that report their changes. Each scalar setter compares with Inner and, only on a
 * difference, calls NotifyPropertyChanging, writes Inner, and calls NotifyPropertyChanged. The
 * DepositSlip and Payment setters compare by reference and also copy the new object's key into
 * DepositSlipID or PaymentID on Inner, using 0 for null. Assigning a reference keeps its ID in
 * step, while assigning an ID leaves the reference untouched.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// The DepositSlip and Payment references lack DataMember, so only their IDs travel through the
    /// data contract serializer.
    /// </summary>
    [DataContract]
    public class DepositSlipPaymentDecorator : Decorator<DepositSlipPayment>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// The wrapped entity is handed to the base, and every property reads and writes it through
        /// Inner.
        /// </summary>
        public DepositSlipPaymentDecorator(DepositSlipPayment inner)
            : base(inner)
        {
        }

        // long
        [DataMember]
        [XmlIgnore]
        public virtual Int64 DepositSlipPaymentID
        {
            get
            {
                return Inner.DepositSlipPaymentID;
            }
            set
            {
                if (Inner.DepositSlipPaymentID != value)
                {
                    NotifyPropertyChanging("DepositSlipPaymentID");
                    Inner.DepositSlipPaymentID = value;
                    NotifyPropertyChanged("DepositSlipPaymentID");
                }
            }
        }

        // long
        [DataMember]
        [XmlIgnore]
        public virtual Int64 DepositSlipID
        {
            get
            {
                return Inner.DepositSlipID;
            }
            set
            {
                // Changing this number does not swap the DepositSlip reference, so the two can
                // disagree until DepositSlip is assigned.
                if (Inner.DepositSlipID != value)
                {
                    NotifyPropertyChanging("DepositSlipID");
                    Inner.DepositSlipID = value;
                    NotifyPropertyChanged("DepositSlipID");
                }
            }
        }

        // long
        [DataMember]
        [XmlIgnore]
        public virtual Int64 PaymentID
        {
            get
            {
                return Inner.PaymentID;
            }
            set
            {
                // The same holds for PaymentID: the Payment object is left as it was.
                if (Inner.PaymentID != value)
                {
                    NotifyPropertyChanging("PaymentID");
                    Inner.PaymentID = value;
                    NotifyPropertyChanged("PaymentID");
                }
            }
        }

        // byte[]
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
                // A fresh array with the same bytes fails the reference check and is written and
                // reported, while in-place edits to the current array bypass the setter.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        // System.DateTime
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
                // DateTime inequality ignores Kind, so a value that differs only in Kind is not
                // stored.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        // string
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

        // System.DateTime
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

        // string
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

        // System.Guid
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
                // Guid compares by value, so assigning an equal identifier raises nothing.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        // LANBEREX.Infrastructure.Domain.DepositSlip
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.DepositSlip DepositSlip
        {
            get
            {
                return Inner.DepositSlip;
            }
            set
            {
                // Identity, not value equality, decides whether the slip changed. The same
                // instance assigned again is ignored.
                if (!ReferenceEquals(Inner.DepositSlip, value))
                {
                    NotifyPropertyChanging("DepositSlip");
                    Inner.DepositSlip = value;
                    // A slip whose DepositSlipID is 15 sets Inner.DepositSlipID to 15, and null
                    // sets 0. The write skips the DepositSlipID property, so only the DepositSlip
                    // name is reported.
                    Inner.DepositSlipID = (ReferenceEquals(value, null) ? 0 : value.DepositSlipID);
                    NotifyPropertyChanged("DepositSlip");
                }
            }
        }

        // LANBEREX.Infrastructure.Domain.Payment
        [XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.Payment Payment
        {
            get
            {
                return Inner.Payment;
            }
            set
            {
                if (!ReferenceEquals(Inner.Payment, value))
                {
                    NotifyPropertyChanging("Payment");
                    Inner.Payment = value;
                    // Same pattern for Payment: a payment with PaymentID 3 stores 3, and null
                    // stores 0. Only Payment is reported, not PaymentID.
                    Inner.PaymentID = (ReferenceEquals(value, null) ? 0 : value.PaymentID);
                    NotifyPropertyChanged("Payment");
                }
            }
        }

    }
}
