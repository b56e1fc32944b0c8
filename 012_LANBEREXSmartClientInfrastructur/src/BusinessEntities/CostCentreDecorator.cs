/*
 * Wraps a CostCentre and exposes its values, and five of its related collections, as properties
 * that read from and write to the wrapped object. Each setter compares the incoming value with the
 * current one and does nothing when they are equal. Otherwise it calls NotifyPropertyChanging,
 * stores the value into Inner, then calls NotifyPropertyChanged with the same name. The collection
 * properties hand out the inner sets themselves, so item-level edits reach the wrapped CostCentre
 * directly without passing through these setters. Only replacing a whole set goes through a setter
 * and raises notifications. The decorator keeps no values of its own.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;
using System;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// With DataContractAttribute, the data-contract serializer writes only the members marked
    /// DataMemberAttribute: the scalar values below, not the child collections. Every property also
    /// carries XmlIgnoreAttribute, so the XmlSerializer writes none of this class's properties.
    /// </summary>
    [DataContractAttribute]
    public class CostCentreDecorator : Decorator<CostCentre>
    {
        /// <summary>
        /// Hands the wrapped cost centre to the base class; all properties below read and write it
        /// through Inner.
        /// </summary>
        public CostCentreDecorator(CostCentre inner) : base(inner) {}

        #region DataMembers

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual long CostCenterID
        {
            get { return Inner.CostCenterID; }
            set
            {
                // An equal value skips the notifications and the store, so assigning 3 when
                // CostCenterID is already 3 does nothing.
                if (Inner.CostCenterID != value)
                {
                    NotifyPropertyChanging("CostCenterID");
                    Inner.CostCenterID = value;
                    NotifyPropertyChanged("CostCenterID");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual string Name
        {
            get { return Inner.Name; }
            set
            {
                // String != compares characters, so a different string object with the same text
                // raises nothing; null and an empty name are different.
                if (Inner.Name != value)
                {
                    NotifyPropertyChanging("Name");
                    Inner.Name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual string Description
        {
            get { return Inner.Description; }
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

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual System.DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }
            set
            {
                // DateTime equality compares ticks only; a value that differs just in Kind counts
                // as unchanged and is not stored.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual string CreatedBy
        {
            get { return Inner.CreatedBy; }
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

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual System.DateTime LastUpdatedOn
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

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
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

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                // Byte arrays compare by reference, so a new array with identical contents still
                // replaces the stored one and raises both notifications.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual System.Nullable<System.Guid> ACLGuid
        {
            get { return Inner.ACLGuid; }
            set
            {
                // This is a lifted comparison on a nullable Guid: null against null does nothing,
                // and null against any Guid counts as a change.
                if (Inner.ACLGuid != value)
                {
                    NotifyPropertyChanging("ACLGuid");
                    Inner.ACLGuid = value;
                    NotifyPropertyChanged("ACLGuid");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual bool IsDeleted
        {
            get { return Inner.IsDeleted; }
            set
            {
                // Setting IsDeleted only changes the flag on the inner object; nothing in this
                // class removes the cost centre or touches its collections when the flag changes.
                if (Inner.IsDeleted != value)
                {
                    NotifyPropertyChanging("IsDeleted");
                    Inner.IsDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        public virtual System.Guid UniqueID
        {
            get { return Inner.UniqueID; }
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

        #endregion
        #region ChildDataMembers

        /// <summary>
        /// The child collections have no DataMemberAttribute, so the data-contract serializer does
        /// not send them with the cost centre.
        /// </summary>
        [XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.AccountingMatter> AccountingMatters 
        { 
            // Returns the inner object's own set, not a copy, so adding or removing matters
            // through it changes the wrapped CostCentre and raises no AccountingMatters
            // notification from this class.
            get
            {
                return Inner.AccountingMatters;
            }
            set
            {
                // Only replacing the whole set is checked and announced; any other set instance
                // counts as a change, even one holding the same items.
                if (Inner.AccountingMatters != value)
                {
                    NotifyPropertyChanging("AccountingMatters");
                    Inner.AccountingMatters = value;
                    NotifyPropertyChanged("AccountingMatters");
                }
            }
        }

        [XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Client> Clients 
        { 
            get
            {
                return Inner.Clients;
            }
            set
            {
                // This works like AccountingMatters: only swapping in a different Clients set
                // notifies, and edits to the current set bypass this setter.
                if (Inner.Clients != value)
                {
                    NotifyPropertyChanging("Clients");
                    Inner.Clients = value;
                    NotifyPropertyChanged("Clients");
                }
            }
        }

        [XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Disbursement> Disbursements 
        { 
            get
            {
                return Inner.Disbursements;
            }
            set
            {
                if (Inner.Disbursements != value)
                {
                    NotifyPropertyChanging("Disbursements");
                    Inner.Disbursements = value;
                    NotifyPropertyChanged("Disbursements");
                }
            }
        }

        [XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Employee> Employees 
        { 
            get
            {
                return Inner.Employees;
            }
            set
            {
                // The setter only swaps the set reference held by Inner; it changes no key or
                // back-reference on the employees themselves.
                if (Inner.Employees != value)
                {
                    NotifyPropertyChanging("Employees");
                    Inner.Employees = value;
                    NotifyPropertyChanged("Employees");
                }
            }
        }

        [XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.JournalEntry> JournalEntries 
        { 
            get
            {
                return Inner.JournalEntries;
            }
            set
            {
                // Replacing JournalEntries follows the same rule: a different instance is stored
                // between the changing and changed notifications, and the same instance does
                // nothing.
                if (Inner.JournalEntries != value)
                {
                    NotifyPropertyChanging("JournalEntries");
                    Inner.JournalEntries = value;
                    NotifyPropertyChanged("JournalEntries");
                }
            }
        }

        #endregion
    }
}
