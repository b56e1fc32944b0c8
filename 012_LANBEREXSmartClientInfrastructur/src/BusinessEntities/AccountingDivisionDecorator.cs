/*
 * Wraps an AccountingDivision entity and exposes its fields as properties that raise change
 * notices. Getters return the wrapped Inner object's values. Setters skip equal values; otherwise
 * they call NotifyPropertyChanging, assign to Inner, then call NotifyPropertyChanged. The
 * Division, OfficeJournal and TrustJournal reference setters also rewrite the matching
 * non-nullable key, storing 0 when the reference is null. The references and the JournalAccounts
 * set are not DataMembers, so the data contract carries only the scalar fields and keys.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{ 
    /// <summary>
    /// Under DataContract only the DataMember scalars are serialized, so linked divisions and
    /// journals are represented only by their IDs.
    /// </summary>
    [DataContract()]
    public class AccountingDivisionDecorator : Decorator<AccountingDivision>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// All state lives in the inner entity; the decorator adds notification on top of it and
        /// copies nothing.
        /// </summary>
        public AccountingDivisionDecorator(AccountingDivision inner)
                : base(inner)
        {}
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual long AccountingDivisionID
        {
            get
            {
                return Inner.AccountingDivisionID;
            }
            set
            {
                if (Inner.AccountingDivisionID != value)
                {
                    NotifyPropertyChanging("AccountingDivisionID");
                    Inner.AccountingDivisionID = value;
                    NotifyPropertyChanged("AccountingDivisionID");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual long DivisionID
        {
            get
            {
                return Inner.DivisionID;
            }
            set
            {
                // DivisionID is a plain long, so it has no null state; zero is an ordinary value
                // that this setter compares like any other.
                if (Inner.DivisionID != value)
                {
                    NotifyPropertyChanging("DivisionID");
                    Inner.DivisionID = value;
                    NotifyPropertyChanged("DivisionID");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual long OfficeJournalID
        {
            get
            {
                return Inner.OfficeJournalID;
            }
            set
            {
                // Equal IDs skip both notices, so assigning the current journal ID is silent.
                if (Inner.OfficeJournalID != value)
                {
                    NotifyPropertyChanging("OfficeJournalID");
                    Inner.OfficeJournalID = value;
                    NotifyPropertyChanged("OfficeJournalID");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual long TrustJournalID
        {
            get
            {
                return Inner.TrustJournalID;
            }
            set
            {
                if (Inner.TrustJournalID != value)
                {
                    NotifyPropertyChanging("TrustJournalID");
                    Inner.TrustJournalID = value;
                    NotifyPropertyChanged("TrustJournalID");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string InvoiceFooter
        {
            get
            {
                return Inner.InvoiceFooter;
            }
            set
            {
                // Compared by string contents; a footer with the same text in a new instance is
                // not written.
                if (Inner.InvoiceFooter != value)
                {
                    NotifyPropertyChanging("InvoiceFooter");
                    Inner.InvoiceFooter = value;
                    NotifyPropertyChanged("InvoiceFooter");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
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
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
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
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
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
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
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
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
            set
            {
                // Any new array instance counts as a change, even when its bytes match the current
                // ones.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.Nullable<long> CostCentreID
        {
            get
            {
                return Inner.CostCentreID;
            }
            set
            {
                // Lifted nullable comparison: null to null is no change, and null to a number is a
                // change.
                if (!((Inner.CostCentreID == value)))
                {
                    NotifyPropertyChanging("CostCentreID");
                    Inner.CostCentreID = value;
                    NotifyPropertyChanged("CostCentreID");
                }
            }
        }  
    
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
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
    
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.Nullable<System.DateTime> LockdownDate
        {
            get
            {
                return Inner.LockdownDate;
            }
            set
            {
                // Nullable DateTime equality is true for two nulls or for two values with equal
                // ticks, regardless of Kind. Clearing a date that is already null raises nothing.
                if (!((Inner.LockdownDate == value)))
                {
                    NotifyPropertyChanging("LockdownDate");
                    Inner.LockdownDate = value;
                    NotifyPropertyChanged("LockdownDate");
                }
            }
        }  
    
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.Nullable<System.DateTime> PostingPeriod
        {
            get
            {
                return Inner.PostingPeriod;
            }
            set
            {
                // Same rule as LockdownDate: moving from null to a date, or between dates with
                // different ticks, is a change and is announced.
                if (!((Inner.PostingPeriod == value)))
                {
                    NotifyPropertyChanging("PostingPeriod");
                    Inner.PostingPeriod = value;
                    NotifyPropertyChanged("PostingPeriod");
                }
            }
        }  
    
        [System.Xml.Serialization.XmlIgnore()]
        public virtual Division Division
        {
            get
            {
               return Inner.Division;
            }
            set
            {
                // Setting the same division reference again skips both the reference and the key.
                if (Inner.Division != value)
                {
                    NotifyPropertyChanging("Division");
                    Inner.Division = value;
                    // DivisionID cannot hold null, so clearing Division stores 0. A division whose
                    // DivisionID is 12 stores 12. The key is written directly to Inner, so only
                    // "Division" is announced.
                    Inner.DivisionID = value == null ? 0 : value.DivisionID;
                    NotifyPropertyChanged("Division");
                }
            }
        }  
    
        [System.Xml.Serialization.XmlIgnore()]
        public virtual ObservableSet<JournalAccount> JournalAccounts
        {
            get
            {
               return Inner.JournalAccounts;
            }
            set
            {
                // Only a new set instance passes this check; items added to the current set raise
                // no "JournalAccounts" notice from this class.
                if (Inner.JournalAccounts != value)
                {
                    NotifyPropertyChanging("JournalAccounts");
                    Inner.JournalAccounts = value;
                    NotifyPropertyChanged("JournalAccounts");
                }
            }
        }  
    
        [System.Xml.Serialization.XmlIgnore()]
        public virtual Journal OfficeJournal
        {
            get
            {
               return Inner.OfficeJournal;
            }
            set
            {
                if (Inner.OfficeJournal != value)
                {
                    NotifyPropertyChanging("OfficeJournal");
                    Inner.OfficeJournal = value;
                    // The key comes from the journal's JournalID, and a null journal stores 0
                    // because OfficeJournalID is non-nullable. The write bypasses the
                    // OfficeJournalID setter, so no "OfficeJournalID" notice is raised.
                    Inner.OfficeJournalID = value == null ? 0 : value.JournalID;
                    NotifyPropertyChanged("OfficeJournal");
                }
            }
        }  
    
        [System.Xml.Serialization.XmlIgnore()]
        public virtual Journal TrustJournal
        {
            get
            {
               return Inner.TrustJournal;
            }
            set
            {
                if (Inner.TrustJournal != value)
                {
                    NotifyPropertyChanging("TrustJournal");
                    Inner.TrustJournal = value;
                    // Works like OfficeJournal: a journal with JournalID 4 sets TrustJournalID to
                    // 4, and null sets it to 0. Only "TrustJournal" is announced.
                    Inner.TrustJournalID = value == null ? 0 : value.JournalID;
                    NotifyPropertyChanged("TrustJournal");
                }
            }
        }
    }
}
