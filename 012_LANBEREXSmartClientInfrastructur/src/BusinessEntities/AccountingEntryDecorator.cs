/*
 * Wraps an AccountingEntry so that each property write goes through a setter that compares the new
 * value with the wrapped one, calls NotifyPropertyChanging, writes the value into Inner and then
 * calls NotifyPropertyChanged, each with the property's name. Reads go straight to Inner, so the
 * decorator keeps no values of its own and the wrapped entry stays the only store. Setters of the
 * three related-object properties also copy the related object's key into the matching ID on
 * Inner, which keeps each reference and its ID in step.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// With DataContract, the data contract serializer writes only members marked DataMember, so
    /// the scalar values are serialized and the three related-object properties are left out;
    /// XmlIgnore keeps every property out of XmlSerializer output.
    /// </summary>
    [DataContract]
    public class AccountingEntryDecorator : Decorator<AccountingEntry>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// All reads and writes go to the entry passed here; the constructor adds nothing beyond
        /// handing it to the base class.
        /// </summary>
        public AccountingEntryDecorator(AccountingEntry inner)
            : base(inner)
        {
        }


        
        [DataMember]
        [XmlIgnore]
        public virtual long AccountingEntryID
        {
           get
            {
                return Inner.AccountingEntryID;
            }
            set
           {
                // Setting the value the entry already holds returns without any notification, so
                // listeners hear only about real changes; every setter below has the same guard.
                if (Inner.AccountingEntryID != value)
                {
                   // Changing is called before the write and Changed after it, so a handler of the
                   // first still reads the old value through the getter and a handler of the
                   // second reads the new one.
                   NotifyPropertyChanging("AccountingEntryID");
                   Inner.AccountingEntryID = value;
                   NotifyPropertyChanged("AccountingEntryID");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long AccountingEventID
        {
           get
            {
                return Inner.AccountingEventID;
            }
            set
           {
                if (Inner.AccountingEventID != value)
                {
                   NotifyPropertyChanging("AccountingEventID");
                   Inner.AccountingEventID = value;
                   NotifyPropertyChanged("AccountingEventID");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long? TransactionID
        {
           get
            {
                return Inner.TransactionID;
            }
            set
           {
                // Both sides are nullable, so going from null to 5 or from 5 to null counts as a
                // change, while null to null does not.
                if (Inner.TransactionID != value)
                {
                   NotifyPropertyChanging("TransactionID");
                   Inner.TransactionID = value;
                   NotifyPropertyChanged("TransactionID");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual System.Guid TransactionUniqueID
        {
           get
            {
                return Inner.TransactionUniqueID;
            }
            set
           {
                if (Inner.TransactionUniqueID != value)
                {
                   NotifyPropertyChanging("TransactionUniqueID");
                   Inner.TransactionUniqueID = value;
                   NotifyPropertyChanged("TransactionUniqueID");
               }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long? LedgerEntryID
        {
           get
            {
                return Inner.LedgerEntryID;
            }
            set
           {
                if (Inner.LedgerEntryID != value)
                {
                   NotifyPropertyChanging("LedgerEntryID");
                   Inner.LedgerEntryID = value;
                   NotifyPropertyChanged("LedgerEntryID");
               }
            }
        }
        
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
                // Arrays compare by reference here, so assigning a new array that holds the same
                // bytes still counts as a change and raises both notifications.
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
        public virtual System.Guid UniqueID
        {
           get
            {
                return Inner.UniqueID;
            }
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
        
        /// <summary>
        /// This property has no DataMember, so data contract serialization leaves it out and only
        /// AccountingEventID carries the link.
        /// </summary>
        [XmlIgnore]
        public virtual AccountingEvent AccountingEvent
        {
           get
            {
                return Inner.AccountingEvent;
            }
            set
           {
                if (Inner.AccountingEvent != value)
                {
                   NotifyPropertyChanging("AccountingEvent");
                   Inner.AccountingEvent = value;
                   // The ID is written on Inner directly rather than through the AccountingEventID
                   // property, so only the "AccountingEvent" name is announced. Because the ID is
                   // not nullable, clearing the event stores 0, and assigning an event whose
                   // AccountingEventID is 42 stores 42.
                   Inner.AccountingEventID = value == null ? 0 : value.AccountingEventID;
                   NotifyPropertyChanged("AccountingEvent");
               }
            }
        }
        
        [XmlIgnore]
        public virtual LedgerEntry LedgerEntry
        {
           get
            {
                return Inner.LedgerEntry;
            }
            set
           {
                if (Inner.LedgerEntry != value)
                {
                   NotifyPropertyChanging("LedgerEntry");
                   Inner.LedgerEntry = value;
                   // The ID is nullable, so clearing the ledger entry stores null rather than 0;
                   // as with AccountingEvent, no separate notification is raised for
                   // LedgerEntryID.
                   Inner.LedgerEntryID = value == null ? null : value.LedgerEntryID;
                   NotifyPropertyChanged("LedgerEntry");
               }
            }
        }
        
        [XmlIgnore]
        public virtual Transaction Transaction
        {
           get
            {
                return Inner.Transaction;
            }
            set
           {
                if (Inner.Transaction != value)
                {
                   NotifyPropertyChanging("Transaction");
                   Inner.Transaction = value;
                   // Same pattern as LedgerEntry: assigning a transaction copies its
                   // TransactionID, assigning null clears it, and only "Transaction" is announced.
                   // TransactionUniqueID is not touched here and keeps whatever value it had.
                   Inner.TransactionID = value == null ? null : value.TransactionID;
                   NotifyPropertyChanged("Transaction");
               }
            }
        }}
}
