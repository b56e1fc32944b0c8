/*
 * Wraps a BankFeedUnmatched domain entity and exposes each of its fields as a property that reads
 * from and writes to Inner. Every setter follows one sequence. It compares the incoming value with
 * Inner's current value, and only when they differ calls NotifyPropertyChanging, assigns into
 * Inner, then calls NotifyPropertyChanged, passing the property's name as a literal each time. No
 * property validates or converts its input, and no setter touches any field other than its own, so
 * each value is stored exactly as given. All properties are data members for the data contract
 * serializer and are hidden from XmlSerializer.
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
    /// Describes a decorator for the LANBEREX.Infrastructure.Domain.BankFeedUnmatched entity
    /// </summary>
    [DataContract]
    public class BankFeedUnmatchedDecorator : Decorator<LANBEREX.Infrastructure.Domain.BankFeedUnmatched>
    {
        #region Constructor

        /// <summary>
        /// Forwards the wrapped entity to the base constructor; the class keeps no fields of its
        /// own.
        /// </summary>
        public BankFeedUnmatchedDecorator(LANBEREX.Infrastructure.Domain.BankFeedUnmatched inner)
            : base(inner)
        {
        }

        #endregion

		#region Properties

        /// <summary>
        /// BankFeedUnmatchedID (Int64)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long BankFeedUnmatchedID
        {
            get
            {
                return Inner.BankFeedUnmatchedID;
            }
            set
            {
                // Assigning the id already held, such as 12 over 12, writes nothing and makes no
                // notify call; any differing long is stored.
                if (Inner.BankFeedUnmatchedID != value)
                {
                    NotifyPropertyChanging("BankFeedUnmatchedID");

                    Inner.BankFeedUnmatchedID = value;

                    NotifyPropertyChanged("BankFeedUnmatchedID");
                }
            }
        }

        /// <summary>
        /// AccountID (Nullable`1[System.Int64])
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long? AccountID
        {
            get
            {
                return Inner.AccountID;
            }
            set
            {
                // Lifted comparison on long?: going from null to 5 counts as a change and
                // notifies, while null to null or 5 to 5 does not.
                if (Inner.AccountID != value)
                {
                    NotifyPropertyChanging("AccountID");

                    Inner.AccountID = value;

                    NotifyPropertyChanged("AccountID");
                }
            }
        }

        /// <summary>
        /// AccountNumber (String)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string AccountNumber
        {
            get
            {
                return Inner.AccountNumber;
            }
            set
            {
                // The number is stored exactly as given, with no trimming or formatting, so "12
                // 34" and "1234" are different values and switching between them notifies.
                if (Inner.AccountNumber != value)
                {
                    NotifyPropertyChanging("AccountNumber");

                    Inner.AccountNumber = value;

                    NotifyPropertyChanged("AccountNumber");
                }
            }
        }

        /// <summary>
        /// AllocationAccountID (Nullable`1[System.Int64])
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long? AllocationAccountID
        {
            get
            {
                return Inner.AllocationAccountID;
            }
            set
            {
                // Kept independently of AccountID; this setter neither reads nor copies that
                // field, so the two ids can be set to anything relative to each other.
                if (Inner.AllocationAccountID != value)
                {
                    NotifyPropertyChanging("AllocationAccountID");

                    Inner.AllocationAccountID = value;

                    NotifyPropertyChanged("AllocationAccountID");
                }
            }
        }

        /// <summary>
        /// Amount (Decimal)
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
                // Decimal equality ignores scale: assigning 10.50m over a stored 10.5m counts as
                // no change, so Inner keeps 10.5m and its scale. No rounding or sign check is
                // applied.
                if (Inner.Amount != value)
                {
                    NotifyPropertyChanging("Amount");

                    Inner.Amount = value;

                    NotifyPropertyChanged("Amount");
                }
            }
        }

        /// <summary>
        /// BankCode (String)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string BankCode
        {
            get
            {
                return Inner.BankCode;
            }
            set
            {
                // Case matters in the string comparison, so a code differing only in letter case
                // is treated as new and stored.
                if (Inner.BankCode != value)
                {
                    NotifyPropertyChanging("BankCode");

                    Inner.BankCode = value;

                    NotifyPropertyChanged("BankCode");
                }
            }
        }

        /// <summary>
        /// BankTransactionID (System.Guid)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual Guid BankTransactionID
        {
            get
            {
                return Inner.BankTransactionID;
            }
            set
            {
                // Guid values are compared by value, so only a differing Guid is stored; the
                // setter does not check uniqueness against other records.
                if (Inner.BankTransactionID != value)
                {
                    NotifyPropertyChanging("BankTransactionID");

                    Inner.BankTransactionID = value;

                    NotifyPropertyChanged("BankTransactionID");
                }
            }
        }

        /// <summary>
        /// BankTransactionType (String)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string BankTransactionType
        {
            get
            {
                return Inner.BankTransactionType;
            }
            set
            {
                // Any text is accepted; nothing here checks it against known transaction types.
                if (Inner.BankTransactionType != value)
                {
                    NotifyPropertyChanging("BankTransactionType");

                    Inner.BankTransactionType = value;

                    NotifyPropertyChanged("BankTransactionType");
                }
            }
        }

        /// <summary>
        /// ClearsInDays (Int32)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual int ClearsInDays
        {
            get
            {
                return Inner.ClearsInDays;
            }
            set
            {
                // No range check: zero and negative day counts are stored as given.
                if (Inner.ClearsInDays != value)
                {
                    NotifyPropertyChanging("ClearsInDays");

                    Inner.ClearsInDays = value;

                    NotifyPropertyChanged("ClearsInDays");
                }
            }
        }

        /// <summary>
        /// CompareDate (Nullable`1[System.Boolean])
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool? CompareDate
        {
            get
            {
                return Inner.CompareDate;
            }
            set
            {
                // Three states: null, true and false. Moving from null to false or true counts as
                // a change, and so does any move between true and false.
                if (Inner.CompareDate != value)
                {
                    NotifyPropertyChanging("CompareDate");

                    Inner.CompareDate = value;

                    NotifyPropertyChanged("CompareDate");
                }
            }
        }

        /// <summary>
        /// Date (DateTime)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime Date
        {
            get
            {
                return Inner.Date;
            }
            set
            {
                // DateTime equality uses ticks only, so a date differing from the stored one only
                // in Kind is not written.
                if (Inner.Date != value)
                {
                    NotifyPropertyChanging("Date");

                    Inner.Date = value;

                    NotifyPropertyChanged("Date");
                }
            }
        }

        /// <summary>
        /// Description (String)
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
                // Content comparison; null and empty descriptions are different values.
                if (Inner.Description != value)
                {
                    NotifyPropertyChanging("Description");

                    Inner.Description = value;

                    NotifyPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// LabelIds (String)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string LabelIds
        {
            get
            {
                return Inner.LabelIds;
            }
            set
            {
                // Held as a single string; the setter does not parse, split or validate the ids
                // inside it.
                if (Inner.LabelIds != value)
                {
                    NotifyPropertyChanging("LabelIds");

                    Inner.LabelIds = value;

                    NotifyPropertyChanged("LabelIds");
                }
            }
        }

        /// <summary>
        /// OtherEntityName (String)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string OtherEntityName
        {
            get
            {
                return Inner.OtherEntityName;
            }
            set
            {
                // Stored as given with no lookup against any other entity.
                if (Inner.OtherEntityName != value)
                {
                    NotifyPropertyChanging("OtherEntityName");

                    Inner.OtherEntityName = value;

                    NotifyPropertyChanged("OtherEntityName");
                }
            }
        }

        /// <summary>
        /// PaymentMethodType (String)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string PaymentMethodType
        {
            get
            {
                return Inner.PaymentMethodType;
            }
            set
            {
                // Any string is accepted; no check against a list of payment methods.
                if (Inner.PaymentMethodType != value)
                {
                    NotifyPropertyChanging("PaymentMethodType");

                    Inner.PaymentMethodType = value;

                    NotifyPropertyChanged("PaymentMethodType");
                }
            }
        }

        /// <summary>
        /// PaymentReference (String)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string PaymentReference
        {
            get
            {
                return Inner.PaymentReference;
            }
            set
            {
                // Separate from Reference below; setting one never changes the other.
                if (Inner.PaymentReference != value)
                {
                    NotifyPropertyChanging("PaymentReference");

                    Inner.PaymentReference = value;

                    NotifyPropertyChanged("PaymentReference");
                }
            }
        }

        /// <summary>
        /// PostAsNew (Nullable`1[System.Boolean])
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool? PostAsNew
        {
            get
            {
                return Inner.PostAsNew;
            }
            set
            {
                // Same three-state comparison as CompareDate, so null differs from false.
                if (Inner.PostAsNew != value)
                {
                    NotifyPropertyChanging("PostAsNew");

                    Inner.PostAsNew = value;

                    NotifyPropertyChanged("PostAsNew");
                }
            }
        }

        /// <summary>
        /// Reference (String)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string Reference
        {
            get
            {
                return Inner.Reference;
            }
            set
            {
                // Content comparison; changing only letter case counts as a change.
                if (Inner.Reference != value)
                {
                    NotifyPropertyChanging("Reference");

                    Inner.Reference = value;

                    NotifyPropertyChanged("Reference");
                }
            }
        }

        /// <summary>
        /// Type (String)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string Type
        {
            get
            {
                return Inner.Type;
            }
            set
            {
                // Stored as free text; no set of allowed types is enforced here.
                if (Inner.Type != value)
                {
                    NotifyPropertyChanging("Type");

                    Inner.Type = value;

                    NotifyPropertyChanged("Type");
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
                // Reference comparison on the array: a new array with the same bytes is stored,
                // but edits inside the held array are not seen.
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
                // Tick-only DateTime comparison, as for Date.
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
                // Audit name stored as given; null and empty differ.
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
                // Same tick-only comparison; the setter does not compare it with CreatedOn.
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
                // Content comparison, no trimming.
                if (Inner.LastUpdatedBy != value)
                {
                    NotifyPropertyChanging("LastUpdatedBy");

                    Inner.LastUpdatedBy = value;

                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }

        /// <summary>
        /// UniqueID (System.Guid)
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
                // Kept apart from BankTransactionID; nothing here checks that the two Guids differ
                // or agree.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");

                    Inner.UniqueID = value;

                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        /// <summary>
        /// Deleted (Boolean)
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool Deleted
        {
            get
            {
                return Inner.Deleted;
            }
            set
            {
                // Setting true only flips this flag on Inner; the setter removes nothing and
                // changes no other field.
                if (Inner.Deleted != value)
                {
                    NotifyPropertyChanging("Deleted");

                    Inner.Deleted = value;

                    NotifyPropertyChanged("Deleted");
                }
            }
        }

        /// <summary>
        /// MatchedJournalEntry (Nullable`1[System.Int64])
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long? MatchedJournalEntry
        {
            get
            {
                return Inner.MatchedJournalEntry;
            }
            set
            {
                // Nullable id: assigning null over a stored value clears it and notifies, and the
                // setter does not consult Deleted or any other field.
                if (Inner.MatchedJournalEntry != value)
                {
                    NotifyPropertyChanging("MatchedJournalEntry");

                    Inner.MatchedJournalEntry = value;

                    NotifyPropertyChanged("MatchedJournalEntry");
                }
            }
        }

		#endregion
    }
}
