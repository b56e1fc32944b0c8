using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// A type that projects a Reconciliation entity to/from various service layer operations.
    /// </summary>
    [DataContract]
    public class ReconciliationDecorator : Decorator<Reconciliation>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>Initializes a new projection object instance.</summary>
        /// <param name="inner">The Reconciliation entity instance.</param>
        public ReconciliationDecorator( Reconciliation inner )
            : base( inner )
        {
        }

        #region Projection properties
        /// <summary>Projects the value of <see cref="Reconciliation.ReconciliationID"/>.
        /// See <see cref="Reconciliation.ReconciliationID"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual long ReconciliationID { get { return Inner.ReconciliationID; } set { if ( Inner.ReconciliationID != value ) { NotifyPropertyChanging( "ReconciliationID" ); Inner.ReconciliationID = value; NotifyPropertyChanged( "ReconciliationID" ); } } }

        /// <summary>Projects the value of <see cref="Reconciliation.ReconciliationDate"/>.
        /// See <see cref="Reconciliation.ReconciliationDate"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime ReconciliationDate { get { return Inner.ReconciliationDate; } set { if ( Inner.ReconciliationDate != value ) { NotifyPropertyChanging( "ReconciliationDate" ); Inner.ReconciliationDate = value; NotifyPropertyChanged( "ReconciliationDate" ); } } }

        /// <summary>Projects the value of <see cref="Reconciliation.JournalID"/>.
        /// See <see cref="Reconciliation.JournalID"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual long JournalID { get { return Inner.JournalID; } set { if ( Inner.JournalID != value ) { NotifyPropertyChanging( "JournalID" ); Inner.JournalID = value; NotifyPropertyChanged( "JournalID" ); } } }

        /// <summary>Projects the value of <see cref="Reconciliation.AccountID"/>.
        /// See <see cref="Reconciliation.AccountID"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual long AccountID { get { return Inner.AccountID; } set { if ( Inner.AccountID != value ) { NotifyPropertyChanging( "AccountID" ); Inner.AccountID = value; NotifyPropertyChanged( "AccountID" ); } } }

        /// <summary>Projects the value of <see cref="Reconciliation.BankBalance"/>.
        /// See <see cref="Reconciliation.BankBalance"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal BankBalance { get { return Inner.BankBalance; } set { if ( Inner.BankBalance != value ) { NotifyPropertyChanging( "BankBalance" ); Inner.BankBalance = value; NotifyPropertyChanged( "BankBalance" ); } } }

        /// <summary>Projects the value of <see cref="Reconciliation.BookBalance"/>.
        /// See <see cref="Reconciliation.BookBalance"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal BookBalance { get { return Inner.BookBalance; } set { if ( Inner.BookBalance != value ) { NotifyPropertyChanging( "BookBalance" ); Inner.BookBalance = value; NotifyPropertyChanged( "BookBalance" ); } } }

        /// <summary>Projects the value of <see cref="Reconciliation.FileStorageID"/>.
        /// See <see cref="Reconciliation.FileStorageID"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual string FileStorageID { get { return Inner.FileStorageID; } set { if ( Inner.FileStorageID != value ) { NotifyPropertyChanging( "FileStorageID" ); Inner.FileStorageID = value; NotifyPropertyChanged( "FileStorageID" ); } } }

        /// <summary>Projects the value of <see cref="Reconciliation.Timestamp"/>.
        /// See <see cref="Reconciliation.Timestamp"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual byte[] Timestamp { get { return Inner.Timestamp; } set { if ( Inner.Timestamp != value ) { NotifyPropertyChanging( "Timestamp" ); Inner.Timestamp = value; NotifyPropertyChanged( "Timestamp" ); } } }

        /// <summary>Projects the value of <see cref="Reconciliation.CreatedOn"/>.
        /// See <see cref="Reconciliation.CreatedOn"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime CreatedOn { get { return Inner.CreatedOn; } set { if ( Inner.CreatedOn != value ) { NotifyPropertyChanging( "CreatedOn" ); Inner.CreatedOn = value; NotifyPropertyChanged( "CreatedOn" ); } } }

        /// <summary>Projects the value of <see cref="Reconciliation.CreatedBy"/>.
        /// See <see cref="Reconciliation.CreatedBy"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual string CreatedBy { get { return Inner.CreatedBy; } set { if ( Inner.CreatedBy != value ) { NotifyPropertyChanging( "CreatedBy" ); Inner.CreatedBy = value; NotifyPropertyChanged( "CreatedBy" ); } } }

        /// <summary>Projects the value of <see cref="Reconciliation.LastUpdatedOn"/>.
        /// See <see cref="Reconciliation.LastUpdatedOn"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime LastUpdatedOn { get { return Inner.LastUpdatedOn; } set { if ( Inner.LastUpdatedOn != value ) { NotifyPropertyChanging( "LastUpdatedOn" ); Inner.LastUpdatedOn = value; NotifyPropertyChanged( "LastUpdatedOn" ); } } }

        /// <summary>Projects the value of <see cref="Reconciliation.LastUpdatedBy"/>.
        /// See <see cref="Reconciliation.LastUpdatedBy"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual string LastUpdatedBy { get { return Inner.LastUpdatedBy; } set { if ( Inner.LastUpdatedBy != value ) { NotifyPropertyChanging( "LastUpdatedBy" ); Inner.LastUpdatedBy = value; NotifyPropertyChanged( "LastUpdatedBy" ); } } }

        /// <summary>Projects the value of <see cref="Reconciliation.UniqueID"/>.
        /// See <see cref="Reconciliation.UniqueID"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Guid UniqueID { get { return Inner.UniqueID; } set { if ( Inner.UniqueID != value ) { NotifyPropertyChanging( "UniqueID" ); Inner.UniqueID = value; NotifyPropertyChanged( "UniqueID" ); } } }
        #endregion

        #region Navigation property projections
        /// <summary>Projects the value of <see cref="Reconciliation.Account"/></summary>
        /// <see cref="Reconciliation.Account"/> for a description of this member.
        [XmlIgnore]
        public virtual Account Account
        {
            // Reads straight through to the wrapped entity, so the decorator holds no copy of its
            // own that could drift from Inner.
            get { return Inner.Account; }
            // Setting a new Account also rewrites AccountID, so a caller that assigns the
            // navigation property need not set the key separately.
            set
            {
                // Reference comparison on the entity. Assigning the same instance again raises no
                // events and leaves AccountID untouched, even if the two had drifted apart.
                if ( Inner.Account != value )
                {
                    // Raised before any change, so a PropertyChanging listener still sees the old
                    // Account and the old AccountID.
                    NotifyPropertyChanging( "Account" );
                    Inner.Account = value;
                    // A null Account sets the key to 0 rather than leaving the old ID, because
                    // AccountID is a non-nullable long. Example: clearing an account that had ID
                    // 42 leaves AccountID at 0.
                    Inner.AccountID = value == null ? default( long ) : value.AccountID;
                    // Only "Account" is announced here. Binding on AccountID gets no event for the
                    // key change that this setter also makes.
                    NotifyPropertyChanged( "Account" );
                }
            }
        }

        /// <summary>Projects the value of <see cref="Reconciliation.Journal"/></summary>
        /// <see cref="Reconciliation.Journal"/> for a description of this member.
        [XmlIgnore]
        public virtual Journal Journal
        {
            // Reads straight through to the wrapped entity, with no cached copy kept here.
            get { return Inner.Journal; }
            set
            {
                // Reference comparison. Reassigning the same Journal instance raises no events and
                // leaves JournalID as it is.
                if ( Inner.Journal != value )
                {
                    NotifyPropertyChanging( "Journal" );
                    // The entity is stored first and the key is then taken from it, so Journal and
                    // JournalID end up matching after every real change.
                    Inner.Journal = value;
                    // Null gives JournalID 0 because the key is a non-nullable long. A journal
                    // with ID 7 sets JournalID to 7.
                    Inner.JournalID = value == null ? default( long ) : value.JournalID;
                    // Only "Journal" is announced. Listeners bound to JournalID are not told that
                    // it changed.
                    NotifyPropertyChanged( "Journal" );
                }
            }
        }

        /// <summary>Projects the value of <see cref="Reconciliation.JournalEntries"/></summary>
        /// <see cref="Reconciliation.JournalEntries"/> for a description of this member.
        [XmlIgnore]
        public virtual ObservableSet<JournalEntry> JournalEntries
        {
            // Hands back the entity's own set. Adding or removing items goes through that set's
            // own notifications, not through this decorator's events.
            get { return Inner.JournalEntries; }
            // Events fire only when a different set instance is assigned. Changes to the items
            // inside it never reach this setter.
            set { if ( Inner.JournalEntries != value ) { NotifyPropertyChanging( "JournalEntries" ); Inner.JournalEntries = value; NotifyPropertyChanged( "JournalEntries" ); } }
        }

        /// <summary>Projects the value of <see cref="Reconciliation.UnallocatedEntries"/></summary>
        /// <see cref="Reconciliation.UnallocatedEntries"/> for a description of this member.
        [XmlIgnore]
        public virtual ObservableSet<UnallocatedEntry> UnallocatedEntries
        {
            // Same pass-through as JournalEntries: member changes are reported by the set itself.
            get { return Inner.UnallocatedEntries; }
            // Only swapping in a different set instance raises Changing and Changed here.
            set { if ( Inner.UnallocatedEntries != value ) { NotifyPropertyChanging( "UnallocatedEntries" ); Inner.UnallocatedEntries = value; NotifyPropertyChanged( "UnallocatedEntries" ); } }
        }
        #endregion
    }
}
