/*
 * Wraps a Division entity so that reads and writes of its fields go through the wrapped Inner
 * object, with change hooks around each effective write. Ten scalar properties are
 * DataMember-marked for a DataContractSerializer: the division's own key, its parent's key,
 * ACLGuid, DivisionName, Timestamp, UniqueID and four audit fields. Seven collections and two
 * single references are not. Every setter returns early when the value is unchanged; otherwise it
 * calls NotifyPropertyChanging, writes Inner, and calls NotifyPropertyChanged by name. The
 * ParentDivision and ACL setters also copy the referenced object's key into ParentDivisionID or
 * ACLGuid on Inner.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
#pragma warning disable 1591

    /// <summary>
    /// Represents Division decorator that wraps a <see cref="Division"/>.
    /// </summary>
    [DataContract]
    public class DivisionDecorator : Decorator<Division>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DivisionDecorator"/> class.
        /// </summary>
        /// <param name="inner">The inner.</param>
        public DivisionDecorator(Division inner)
            : base(inner)
        {
        }
        /// <summary>
        /// Gets or sets the DivisionID.
        /// </summary>
        /// <value>The DivisionID.</value>
        [DataMember]
        [XmlIgnore]
        public virtual long DivisionID
        {
            get
            {
                // Read through to Inner on each call; the decorator holds no value of its own.
                return Inner.DivisionID;
            }
            set
            {
                // A numeric test on the long key: writing the key already held runs neither hook
                // and leaves Inner untouched.
                if (Inner.DivisionID != value)
                {
                    // Runs before the key changes, so code it triggers can still read the old
                    // DivisionID through the getter.
                    NotifyPropertyChanging("DivisionID");
                    Inner.DivisionID = value;
                    NotifyPropertyChanged("DivisionID");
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
                // Compared by reference, so a fresh array with the same bytes counts as a change,
                // while edits made inside the stored array never reach this setter.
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
                // No setter in this class stamps LastUpdatedOn or LastUpdatedBy; they change only
                // when assigned directly.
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
        /// Gets or sets the DivisionName.
        /// </summary>
        /// <value>The DivisionName.</value>
        [DataMember]
        [XmlIgnore]
        public virtual string DivisionName
        {
            get
            {
                return Inner.DivisionName;
            }
            set
            {
                // Ordinal comparison, so renaming a division to the same text with different
                // letter case still runs both hooks.
                if (Inner.DivisionName != value)
                {
                    NotifyPropertyChanging("DivisionName");
                    Inner.DivisionName = value;
                    NotifyPropertyChanged("DivisionName");
                }
            }
        }
        /// <summary>
        /// Gets or sets the ParentDivisionID.
        /// </summary>
        /// <value>The ParentDivisionID.</value>
        [DataMember]
        [XmlIgnore]
        public virtual long? ParentDivisionID
        {
            get
            {
                return Inner.ParentDivisionID;
            }
            set
            {
                // Writes only the parent key, and ParentDivision on Inner keeps whatever object it
                // held. Null is accepted and so is any long, with no check that a division with
                // that key exists.
                if (Inner.ParentDivisionID != value)
                {
                    NotifyPropertyChanging("ParentDivisionID");
                    Inner.ParentDivisionID = value;
                    NotifyPropertyChanged("ParentDivisionID");
                }
            }
        }
        /// <summary>
        /// Gets or sets the ACLGuid.
        /// </summary>
        /// <value>The ACLGuid.</value>
        [DataMember]
        [XmlIgnore]
        public virtual Guid? ACLGuid
        {
            get
            {
                return Inner.ACLGuid;
            }
            set
            {
                // Guid? comparison: null against null is unchanged and skips the hooks, while a
                // Guid against null, in either direction, is a change.
                if (Inner.ACLGuid != value)
                {
                    NotifyPropertyChanging("ACLGuid");
                    Inner.ACLGuid = value;
                    NotifyPropertyChanged("ACLGuid");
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
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }
        /// <summary>
        /// Gets or sets the AccountingDivisions.
        /// </summary>
        /// <value>The AccountingDivisions.</value>
        [XmlIgnore]
        public virtual ObservableSet<AccountingDivision> AccountingDivisions
        {
            get
            {
                // Returns the live set Inner holds, so items added or removed through it change
                // the wrapped entity without any hook from this class.
                return Inner.AccountingDivisions;
            }
            set
            {
                // Only replacing the whole set reaches this guard. Assigning null is stored as is,
                // and the getter then returns null.
                if (Inner.AccountingDivisions != value)
                {
                    NotifyPropertyChanging("AccountingDivisions");
                    Inner.AccountingDivisions = value;
                    NotifyPropertyChanged("AccountingDivisions");
                }
            }
        }
        /// <summary>
        /// Gets or sets the ACL.
        /// </summary>
        /// <value>The ACL.</value>
        [XmlIgnore]
        public virtual ResourceACL ACL
        {
            get
            {
                return Inner.ACL;
            }
            set
            {
                if (Inner.ACL != value)
                {
                    NotifyPropertyChanging("ACL");
                    Inner.ACL = value;
                    // The ACL's ACLGuid is copied into Inner.ACLGuid, or null when the ACL is
                    // cleared. The write goes to Inner directly, so only the ACL hook pair runs,
                    // not an ACLGuid pair.
                    Inner.ACLGuid = (value != null) ? value.ACLGuid : null;
                    NotifyPropertyChanged("ACL");
                }
            }
        }
        /// <summary>
        /// Gets or sets the ChequeRequisitions.
        /// </summary>
        /// <value>The ChequeRequisitions.</value>
        [XmlIgnore]
        public virtual ObservableSet<ChequeRequisition> ChequeRequisitions
        {
            get
            {
                return Inner.ChequeRequisitions;
            }
            set
            {
                // None of the seven collection setters is DataMember-marked, so a
                // DataContractSerializer leaves every one of them out of the serialized form.
                if (Inner.ChequeRequisitions != value)
                {
                    NotifyPropertyChanging("ChequeRequisitions");
                    Inner.ChequeRequisitions = value;
                    NotifyPropertyChanged("ChequeRequisitions");
                }
            }
        }
        /// <summary>
        /// Gets or sets the Clients.
        /// </summary>
        /// <value>The Clients.</value>
        [XmlIgnore]
        public virtual ObservableSet<Client> Clients
        {
            get
            {
                return Inner.Clients;
            }
            set
            {
                if (Inner.Clients != value)
                {
                    NotifyPropertyChanging("Clients");
                    Inner.Clients = value;
                    NotifyPropertyChanged("Clients");
                }
            }
        }
        /// <summary>
        /// Gets or sets the DisbursementSets.
        /// </summary>
        /// <value>The DisbursementSets.</value>
        [XmlIgnore]
        public virtual ObservableSet<DisbursementSet> DisbursementSets
        {
            get
            {
                // The DisbursementSetDecorator's Division setter does not itself touch this
                // collection, and replacing this set does not itself change any member's Division.
                return Inner.DisbursementSets;
            }
            set
            {
                if (Inner.DisbursementSets != value)
                {
                    NotifyPropertyChanging("DisbursementSets");
                    Inner.DisbursementSets = value;
                    NotifyPropertyChanged("DisbursementSets");
                }
            }
        }
        /// <summary>
        /// Gets or sets the Divisions.
        /// </summary>
        /// <value>The Divisions.</value>
        [XmlIgnore]
        public virtual ObservableSet<Division> Divisions
        {
            get
            {
                // Divisions and ParentDivision are set independently. This setter does not itself
                // set each member's ParentDivision, and the ParentDivision setter does not itself
                // add this division to the parent's Divisions.
                return Inner.Divisions;
            }
            set
            {
                if (Inner.Divisions != value)
                {
                    NotifyPropertyChanging("Divisions");
                    Inner.Divisions = value;
                    NotifyPropertyChanged("Divisions");
                }
            }
        }
        /// <summary>
        /// Gets or sets the JournalEntries.
        /// </summary>
        /// <value>The JournalEntries.</value>
        [XmlIgnore]
        public virtual ObservableSet<JournalEntry> JournalEntries
        {
            get
            {
                // Returns Inner's journal entry set directly. Callers mutate the same instance the
                // wrapped entity holds.
                return Inner.JournalEntries;
            }
            set
            {
                if (Inner.JournalEntries != value)
                {
                    NotifyPropertyChanging("JournalEntries");
                    Inner.JournalEntries = value;
                    NotifyPropertyChanged("JournalEntries");
                }
            }
        }
        /// <summary>
        /// Gets or sets the Matters.
        /// </summary>
        /// <value>The Matters.</value>
        [XmlIgnore]
        public virtual ObservableSet<Matter> Matters
        {
            get
            {
                // Same pass-through as the other collections: the getter exposes Inner's own
                // Matters set rather than a copy made by this class.
                return Inner.Matters;
            }
            set
            {
                if (Inner.Matters != value)
                {
                    NotifyPropertyChanging("Matters");
                    Inner.Matters = value;
                    NotifyPropertyChanged("Matters");
                }
            }
        }
        /// <summary>
        /// Gets or sets the ParentDivision.
        /// </summary>
        /// <value>The ParentDivision.</value>
        [XmlIgnore]
        public virtual Division ParentDivision
        {
            get
            {
                // Returns Inner's current parent object. It can differ from what ParentDivisionID
                // names if that key was set on its own.
                return Inner.ParentDivision;
            }
            set
            {
                // The key is copied only when the reference changes. Reassigning the same parent
                // leaves a ParentDivisionID that was changed separately as it is.
                if (Inner.ParentDivision != value)
                {
                    NotifyPropertyChanging("ParentDivision");
                    Inner.ParentDivision = value;
                    // For example, assigning a parent whose DivisionID is 3 sets ParentDivisionID
                    // to 3, and assigning null sets it to null. The key is written straight to
                    // Inner, so only the ParentDivision hook pair runs, not the ParentDivisionID
                    // pair.
                    Inner.ParentDivisionID = (value != null) ? value.DivisionID : null;
                    NotifyPropertyChanged("ParentDivision");
                }
            }
        }
    }

#pragma warning restore 1591
}
