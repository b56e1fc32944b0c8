/*
 * Wraps a CreditNote domain entity so frontend code can bind to it. Every property reads from and
 * writes to the wrapped Inner object, and this class keeps no field of its own. Each setter
 * compares the incoming value with the stored one and, only when they differ, calls
 * NotifyPropertyChanging, writes to Inner, then calls NotifyPropertyChanged, so listeners see the
 * old value first and the new one after. The scalar fields are data-contract members, while the
 * Invoice reference is not. No property is serialized by XmlSerializer. The Invoice setter also
 * keeps Inner.InvoiceID in step with the invoice it assigns.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using LANBEREX.Infrastructure.Domain;

    /// <summary>
    /// Decorator to Entity CreditNote for Frontend Services.
    /// </summary>
    [DataContract]
    public class CreditNoteDecorator : Decorator<CreditNote>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreditNoteDecorator"/> class.
        /// </summary>
        /// <param name="inner">The inner entity.</param>
        public CreditNoteDecorator(CreditNote inner)
            : base(inner)
        {
        }

        /// <summary>
        /// Gets or sets CreditNoteID
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long CreditNoteID
        {
            // The getter passes straight through to the wrapped entity. A change made on Inner
            // directly therefore shows up here at once, but it raises no notification, because
            // this setter is not involved.
            get
            {
                return Inner.CreditNoteID;
            }

            set
            {
                // The equality guard makes assigning the current value a no-op: neither event
                // fires and Inner is not written. NotifyPropertyChanging runs before the write so
                // handlers can still read the old key. NotifyPropertyChanged runs after it so they
                // read the new one. Swapping the order would show both handlers the same value.
                if (Inner.CreditNoteID != value)
                {
                    NotifyPropertyChanging("CreditNoteID");

                    Inner.CreditNoteID = value;

                    NotifyPropertyChanged("CreditNoteID");
                }
            }
        }

        /// <summary>
        /// Gets or sets InvoiceID
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long InvoiceID
        {
            get
            {
                return Inner.InvoiceID;
            }

            set
            {
                // Only the scalar key is written here. Inner.Invoice is left as it is, so the key
                // and the reference can name different invoices until the Invoice setter next
                // runs.
                if (Inner.InvoiceID != value)
                {
                    NotifyPropertyChanging("InvoiceID");

                    Inner.InvoiceID = value;

                    NotifyPropertyChanged("InvoiceID");
                }
            }
        }

        /// <summary>
        /// Gets or sets InvoiceNumber
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string InvoiceNumber
        {
            get
            {
                return Inner.InvoiceNumber;
            }

            set
            {
                // String != compares contents, so assigning an equal string held in a different
                // instance raises nothing. Null and an empty string count as different values, so
                // moving between them fires both events.
                if (Inner.InvoiceNumber != value)
                {
                    NotifyPropertyChanging("InvoiceNumber");

                    Inner.InvoiceNumber = value;

                    NotifyPropertyChanged("InvoiceNumber");
                }
            }
        }

        /// <summary>
        /// Gets or sets Timestamp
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
                // For arrays, != compares references. A new byte[] holding the same bytes as the
                // stored one still counts as a change, fires both events and replaces the stored
                // array. Writing the same array instance back does nothing.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");

                    Inner.Timestamp = value;

                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        /// <summary>
        /// Gets or sets CreatedOn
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
                // DateTime != compares ticks only. A value that differs from the stored one only
                // in its Kind is treated as equal, is not written, and raises no events.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");

                    Inner.CreatedOn = value;

                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        /// <summary>
        /// Gets or sets CreatedBy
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
                // The same guard-notify-write-notify sequence applies. A null creator name
                // replacing a stored name counts as a change.
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging("CreatedBy");

                    Inner.CreatedBy = value;

                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }

        /// <summary>
        /// Gets or sets LastUpdatedOn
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
        /// Gets or sets LastUpdatedBy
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
        /// Gets or sets UniqueID
        /// </summary>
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
                // Guid compares by value, so only a different identifier passes the guard.
                // Re-assigning an identifier equal to the stored one leaves Inner untouched.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");

                    Inner.UniqueID = value;

                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        /// <summary>
        /// Gets or sets Description
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string Description
        {
            get
            {
                return Inner.Description;
            }

            set
            {
                if (Inner.Description != value)
                {
                    NotifyPropertyChanging("Description");

                    Inner.Description = value;

                    NotifyPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Gets or sets Amount
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal Amount
        {
            get
            {
                return Inner.Amount;
            }

            set
            {
                // Decimal equality ignores scale. With 1.0m stored, assigning 1.00m compares
                // equal, so nothing fires and Inner keeps 1.0m with its original scale.
                if (Inner.Amount != value)
                {
                    NotifyPropertyChanging("Amount");

                    Inner.Amount = value;

                    NotifyPropertyChanged("Amount");
                }
            }
        }

        /// <summary>
        /// Gets or sets Invoice
        /// </summary>
        [XmlIgnore]
        public virtual Invoice Invoice
        {
            // Invoice has no DataMember, so a data-contract copy of this decorator carries only
            // InvoiceID and not the invoice object.
            get
            {
                return Inner.Invoice;
            }

            set
            {
                // Besides storing the reference, the setter copies the invoice's key into
                // Inner.InvoiceID, so the scalar key follows the reference. Assigning an invoice
                // whose InvoiceID is 42 leaves InvoiceID at 42, and assigning null resets it to 0.
                // The null test comes first because reading InvoiceID from a null invoice would
                // throw. Both writes sit inside one pair of Invoice notifications, and no
                // InvoiceID notification is raised.
                if (Inner.Invoice != value)
                {
                    NotifyPropertyChanging("Invoice");

                    Inner.Invoice = value;
                    Inner.InvoiceID = value == null ? 0 : value.InvoiceID;

                    NotifyPropertyChanged("Invoice");
                }
            }
        }
    }
}
