/*
 * Wraps a Disbursement entity so that each property write is passed to the wrapped object with
 * change events raised around it, while every read comes straight from Inner. Scalar setters
 * follow one pattern: compare with the current value, raise NotifyPropertyChanging, assign, then
 * raise NotifyPropertyChanged. Setters for related single objects also copy that object's key into
 * the matching ID property on Inner, or null it when the object is null, so a navigation and its
 * foreign key change together in one step. Collection and navigation properties carry no
 * DataMember and are left out of both data-contract and XML serialization.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    #region Concrete Decorators

    /// <summary>
    /// No members for the change-notification and editing interfaces are declared in this class, so
    /// Decorator&lt;Disbursement&gt; supplies them. The properties here only call
    /// NotifyPropertyChanging and NotifyPropertyChanged.
    /// </summary>
    [DataContract]
    public class DisbursementDecorator : Decorator<Disbursement>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Passes the entity to the base class as Inner. This class declares no fields, so two
        /// decorators over the same entity see each other's writes, but only the decorator that was
        /// written through raises events.
        /// </summary>
        public DisbursementDecorator(Disbursement inner)
            : base(inner)
        {

        }

        #region Fields

        [DataMember]
        [XmlIgnore]
        public virtual long DisbursementID
        {
            get { return Inner.DisbursementID; }

            set
            {
                // An unchanged value skips both events and the write. Changing fires before the
                // assignment so its handlers can still read the old ID through the getter, and
                // Changed fires after it.
                if (Inner.DisbursementID != value)
                {
                    NotifyPropertyChanging("DisbursementID");
                    Inner.DisbursementID = value;
                    NotifyPropertyChanged("DisbursementID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual long? DisbursementSetID
        {
            get { return Inner.DisbursementSetID; }

            set
            {
                // The comparison on long? is lifted: null to null is equal and raises nothing,
                // while null to 7 or 7 to null differs and raises both events. Setting this ID
                // does not touch DisbursementSet, so the two can disagree until a DisbursementSet
                // is assigned.
                if (Inner.DisbursementSetID != value)
                {
                    NotifyPropertyChanging("DisbursementSetID");
                    Inner.DisbursementSetID = value;
                    NotifyPropertyChanged("DisbursementSetID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual long? MatterID
        {
            get { return Inner.MatterID; }

            set
            {
                if (Inner.MatterID != value)
                {
                    NotifyPropertyChanging("MatterID");
                    Inner.MatterID = value;
                    NotifyPropertyChanged("MatterID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual short DisbursementType
        {
            get { return Inner.DisbursementType; }

            set
            {
                // DisbursementType and BillingStatus are raw short values, and any number is
                // accepted and stored with no range check here.
                if (Inner.DisbursementType != value)
                {
                    NotifyPropertyChanging("DisbursementType");
                    Inner.DisbursementType = value;
                    NotifyPropertyChanged("DisbursementType");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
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

        [DataMember]
        [XmlIgnore]
        public virtual int? Units
        {
            get { return Inner.Units; }

            set
            {
                // Also a lifted comparison: null to 3 raises both events, and 3 to 3 raises none.
                if (Inner.Units != value)
                {
                    NotifyPropertyChanging("Units");
                    Inner.Units = value;
                    NotifyPropertyChanged("Units");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual decimal Amount
        {
            get { return Inner.Amount; }

            set
            {
                // Decimal equality ignores scale, so changing Amount from 10.5m to 10.50m counts
                // as no change. No events fire and the stored value keeps its old scale.
                if (Inner.Amount != value)
                {
                    NotifyPropertyChanging("Amount");
                    Inner.Amount = value;
                    NotifyPropertyChanged("Amount");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual decimal? Tax
        {
            get { return Inner.Tax; }

            set
            {
                // Tax is decimal?, so null and 0m differ and raise events, while 2.5m and 2.50m
                // are equal and do not.
                if (Inner.Tax != value)
                {
                    NotifyPropertyChanging("Tax");
                    Inner.Tax = value;
                    NotifyPropertyChanged("Tax");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual long TaxCode
        {
            get { return Inner.TaxCode; }

            set
            {
                // TaxCode is a plain long, so unlike the optional keys it cannot be cleared to
                // null, and 0 is simply stored as 0.
                if (Inner.TaxCode != value)
                {
                    NotifyPropertyChanging("TaxCode");
                    Inner.TaxCode = value;
                    NotifyPropertyChanged("TaxCode");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual short BillingStatus
        {
            get { return Inner.BillingStatus; }

            set
            {
                if (Inner.BillingStatus != value)
                {
                    NotifyPropertyChanging("BillingStatus");
                    Inner.BillingStatus = value;
                    NotifyPropertyChanged("BillingStatus");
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
                // The byte array is compared by reference. A new array with the same bytes still
                // counts as a change, raises both events and replaces the stored array.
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
        public virtual DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }

            set
            {
                // DateTime != compares ticks and ignores Kind, so a value that differs only in
                // Kind is treated as unchanged and is not written.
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

        [DataMember]
        [XmlIgnore]
        public virtual DateTime LastUpdatedOn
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

        [DataMember]
        [XmlIgnore]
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

        [DataMember]
        [XmlIgnore]
        public virtual long? AccountID
        {
            get { return Inner.AccountID; }

            set
            {
                if (Inner.AccountID != value)
                {
                    NotifyPropertyChanging("AccountID");
                    Inner.AccountID = value;
                    NotifyPropertyChanged("AccountID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual DateTime EntryDate
        {
            get { return Inner.EntryDate; }

            set
            {
                if (Inner.EntryDate != value)
                {
                    NotifyPropertyChanging("EntryDate");
                    Inner.EntryDate = value;
                    NotifyPropertyChanged("EntryDate");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual long? SupplierID
        {
            get { return Inner.SupplierID; }

            set
            {
                if (Inner.SupplierID != value)
                {
                    NotifyPropertyChanging("SupplierID");
                    Inner.SupplierID = value;
                    NotifyPropertyChanged("SupplierID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual string ReferenceNumber
        {
            get { return Inner.ReferenceNumber; }

            set
            {
                // Strings compare by content, so a different instance with equal text raises
                // nothing.
                if (Inner.ReferenceNumber != value)
                {
                    NotifyPropertyChanging("ReferenceNumber");
                    Inner.ReferenceNumber = value;
                    NotifyPropertyChanged("ReferenceNumber");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual long BillingTaxCode
        {
            get { return Inner.BillingTaxCode; }

            set
            {
                if (Inner.BillingTaxCode != value)
                {
                    NotifyPropertyChanging("BillingTaxCode");
                    Inner.BillingTaxCode = value;
                    NotifyPropertyChanged("BillingTaxCode");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual long? CostCentreID
        {
            get { return Inner.CostCentreID; }

            set
            {
                if (Inner.CostCentreID != value)
                {
                    NotifyPropertyChanging("CostCentreID");
                    Inner.CostCentreID = value;
                    NotifyPropertyChanged("CostCentreID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Guid UniqueID
        {
            get { return Inner.UniqueID; }

            set
            {
                // Guid != compares the 16 bytes by value, so a parsed copy of the same Guid raises
                // nothing.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual string UTBMSExpenseCode
        {
            get { return Inner.UTBMSExpenseCode; }

            set
            {
                if (Inner.UTBMSExpenseCode != value)
                {
                    NotifyPropertyChanging("UTBMSExpenseCode");
                    Inner.UTBMSExpenseCode = value;
                    NotifyPropertyChanged("UTBMSExpenseCode");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual long? DisbursementCategoryID
        {
            get { return Inner.DisbursementCategoryID; }

            set
            {
                // Writing the ID here leaves Category as it was, so Category keeps referring to
                // the old object. Only the Category setter updates both.
                if (Inner.DisbursementCategoryID != value)
                {
                    NotifyPropertyChanging("DisbursementCategoryID");
                    Inner.DisbursementCategoryID = value;
                    NotifyPropertyChanged("DisbursementCategoryID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual long? BillingStageID
        {
            get { return Inner.BillingStageID; }

            set
            {
                if (Inner.BillingStageID != value)
                {
                    NotifyPropertyChanging("BillingStageID");
                    Inner.BillingStageID = value;
                    NotifyPropertyChanged("BillingStageID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual bool IsPostingIncTax
        {
            get { return Inner.IsPostingIncTax; }

            set
            {
                if (Inner.IsPostingIncTax != value)
                {
                    NotifyPropertyChanging("IsPostingIncTax");
                    Inner.IsPostingIncTax = value;
                    NotifyPropertyChanged("IsPostingIncTax");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual long? DivisionID
        {
            get { return Inner.DivisionID; }

            set
            {
                if (Inner.DivisionID != value)
                {
                    NotifyPropertyChanging("DivisionID");
                    Inner.DivisionID = value;
                    NotifyPropertyChanged("DivisionID");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual string StorageID
        {
            get { return Inner.StorageID; }

            set
            {
                if (Inner.StorageID != value)
                {
                    NotifyPropertyChanging("StorageID");
                    Inner.StorageID = value;
                    NotifyPropertyChanged("StorageID");
                }
            }
        }

        #endregion

        #region compund properties

        [XmlIgnore]
        public virtual Account Account
        {
            get { return Inner.Account; }

            set
            {
                // The comparison is by reference, so assigning the object already held does
                // nothing, even if AccountID was changed on its own in the meantime. The ID is
                // copied again only when a different instance, or null, is assigned.
                if (!ReferenceEquals(Inner.Account, value))
                {
                    NotifyPropertyChanging("Account");
                    Inner.Account = value;
                    // Copies the key from the assigned account, or clears AccountID when null is
                    // assigned. Only the Account name is announced, so handlers listening for
                    // AccountID get no event from this change. For example, assigning an account
                    // whose AccountID is 42 stores the account and sets AccountID to 42, and
                    // assigning null afterwards sets both to null.
                    Inner.AccountID = value != null ? value.AccountID : null;
                    NotifyPropertyChanged("Account");
                }
            }
        }

        [XmlIgnore]
        public virtual MatterBillingStage BillingStage
        {
            get { return Inner.BillingStage; }

            set
            {
                if (!ReferenceEquals(Inner.BillingStage, value))
                {
                    NotifyPropertyChanging("BillingStage");
                    Inner.BillingStage = value;
                    // Same pairing as Account: the key comes from MatterBillingStageID of the
                    // assigned stage and goes into BillingStageID, with null clearing it. Only
                    // BillingStage is announced.
                    Inner.BillingStageID = value != null ? value.MatterBillingStageID : null;
                    NotifyPropertyChanged("BillingStage");
                }
            }
        }

        [XmlIgnore]
        public virtual DisbursementCategory Category
        {
            get { return Inner.Category; }

            set
            {
                if (!ReferenceEquals(Inner.Category, value))
                {
                    NotifyPropertyChanging("Category");
                    Inner.Category = value;
                    // Only this side of the relation is written. DisbursementCategoryID follows
                    // the category's key, but the disbursement is not added to or removed from the
                    // category's Disbursements set.
                    Inner.DisbursementCategoryID = value != null ? value.DisbursementCategoryID : null;
                    NotifyPropertyChanged("Category");
                }
            }
        }

        [XmlIgnore]
        public virtual ObservableSet<ChequeRequisition> ChequeRequisitions
        {
            get { return Inner.ChequeRequisitions; }

            set
            {
                // The collection is replaced by reference. Adding or removing items in the current
                // set does not pass through here and raises no event from this decorator, and no
                // key property is touched.
                if (!ReferenceEquals(Inner.ChequeRequisitions, value))
                {
                    NotifyPropertyChanging("ChequeRequisitions");
                    Inner.ChequeRequisitions = value;
                    NotifyPropertyChanged("ChequeRequisitions");
                }
            }
        }

        [XmlIgnore]
        public virtual CostCentre CostCentre
        {
            get { return Inner.CostCentre; }

            set
            {
                if (!ReferenceEquals(Inner.CostCentre, value))
                {
                    NotifyPropertyChanging("CostCentre");
                    Inner.CostCentre = value;
                    // The key is read from CostCenterID on the assigned cost centre and stored in
                    // CostCentreID, and null clears it.
                    Inner.CostCentreID = value != null ? value.CostCenterID : null;
                    NotifyPropertyChanged("CostCentre");
                }
            }
        }

        [XmlIgnore]
        public virtual DisbursementSet DisbursementSet
        {
            get { return Inner.DisbursementSet; }

            set
            {
                if (!ReferenceEquals(Inner.DisbursementSet, value))
                {
                    NotifyPropertyChanging("DisbursementSet");
                    Inner.DisbursementSet = value;
                    // Keeps DisbursementSetID in step with the assigned set, with null clearing
                    // it. Direct writes to DisbursementSetID do not come back through here.
                    Inner.DisbursementSetID = value != null ? value.DisbursementSetID : null;
                    NotifyPropertyChanged("DisbursementSet");
                }
            }
        }

        [XmlIgnore]
        public virtual ObservableSet<InvoiceItem> InvoiceItems
        {
            get { return Inner.InvoiceItems; }

            set
            {
                if (!ReferenceEquals(Inner.InvoiceItems, value))
                {
                    NotifyPropertyChanging("InvoiceItems");
                    Inner.InvoiceItems = value;
                    // As with ChequeRequisitions, only assigning a different set instance raises
                    // events.
                    NotifyPropertyChanged("InvoiceItems");
                }
            }
        }

        [XmlIgnore]
        public virtual ObservableSet<LedgerEntry> LedgerEntries
        {
            get { return Inner.LedgerEntries; }

            set
            {
                if (!ReferenceEquals(Inner.LedgerEntries, value))
                {
                    NotifyPropertyChanging("LedgerEntries");
                    Inner.LedgerEntries = value;
                    // The same reference rule applies: mutating the held set bypasses this setter.
                    NotifyPropertyChanged("LedgerEntries");
                }
            }
        }

        [XmlIgnore]
        public virtual Matter Matter
        {
            get { return Inner.Matter; }

            set
            {
                if (!ReferenceEquals(Inner.Matter, value))
                {
                    NotifyPropertyChanging("Matter");
                    Inner.Matter = value;
                    // MatterID follows the assigned matter's key, or null. Because the Changing
                    // event fires before both writes, its handlers see the old Matter and the old
                    // MatterID together.
                    Inner.MatterID = value != null ? value.MatterID : null;
                    NotifyPropertyChanged("Matter");
                }
            }
        }

        [XmlIgnore]
        public virtual Supplier Supplier
        {
            get { return Inner.Supplier; }

            set
            {
                if (!ReferenceEquals(Inner.Supplier, value))
                {
                    NotifyPropertyChanging("Supplier");
                    Inner.Supplier = value;
                    // SupplierID takes the supplier's key or null, and only Supplier is announced,
                    // so a SupplierID change made this way shows up only as a Supplier event.
                    Inner.SupplierID = value != null ? value.SupplierID : null;
                    NotifyPropertyChanged("Supplier");
                }
            }
        }
        #endregion
    }
    #endregion
}
