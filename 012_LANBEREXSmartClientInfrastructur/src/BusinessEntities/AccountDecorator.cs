/*
 * Wraps an Account so that every property read and write goes straight through to the wrapped
 * entity returned by Inner. Each write that actually changes a value is announced to listeners
 * twice: first through NotifyPropertyChanging, then through NotifyPropertyChanged. The scalar
 * properties are data members, so they travel in the data contract, and every property is kept out
 * of XmlSerializer output. The navigation properties pass collections and the related category
 * through to the same wrapped entity, but they are not data members. The file declares no fields,
 * so all values live in the wrapped Account.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    using LANBEREX.Infrastructure.Domain;
    
    /// <summary>
    ///     This class is used for client-server communication.
    /// </summary>
    [DataContract]
    public class AccountDecorator : Decorator<Account>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        ///     Creates a new instance of the AccountDecorator class.
        /// </summary>
        public AccountDecorator(Account inner)
            : base(inner)
        {
        }
    
        #region Persistent Properties

        /// <summary>
        /// Every scalar property below follows one pattern. The getter returns the field of the
        /// wrapped Account. The setter writes the field only when the new value differs, so
        /// assigning the same value again raises no events. DataMember puts the value into the data
        /// contract, while XmlIgnore keeps it out of XmlSerializer output, so the two serializers
        /// produce different shapes of the same object.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long AccountID
        {
            // The getter reads Inner with no cached copy. A change made to the wrapped Account by
            // code that bypasses this decorator therefore shows up here at once, but no
            // notification is raised for it.
            get
            {
                return Inner.AccountID;
            }
            set
            {
                // A long compares by value. Setting AccountID from 0 to 42 raises both events
                // once, and setting 42 again raises none.
                if (Inner.AccountID != value)
                {
                    // The Changing event is raised before the write, so a handler that reads
                    // AccountID at that moment still sees the old value. The Changed event comes
                    // after the write, when the getter already returns the new one. Swapping these
                    // three lines would break handlers that rely on seeing the old value.
                    NotifyPropertyChanging("AccountID");
                    Inner.AccountID = value;
                    NotifyPropertyChanged("AccountID");
                }
            }
        }
        
        /// <summary>
        /// Holds a string that is passed through unchanged; no trimming or validation happens here.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string AccountName
        {
            get
            {
                return Inner.AccountName;
            }
            set
            {
                // Strings compare by content, so an equal string from a different instance counts
                // as unchanged and raises nothing. Null and an empty string are different values
                // here, so switching between them raises both events.
                if (Inner.AccountName != value)
                {
                    // The event names are literal strings that must match the property names
                    // exactly. A handler that filters on the name never sees a change reported
                    // under a misspelt name.
                    NotifyPropertyChanging("AccountName");
                    Inner.AccountName = value;
                    NotifyPropertyChanged("AccountName");
                }
            }
        }
        
        /// <summary>
        /// This is the foreign key of the category. The AccountCategory navigation property further
        /// down also writes this field.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long AccountCategoryID
        {
            get
            {
                return Inner.AccountCategoryID;
            }
            set
            {
                // Setting this ID directly changes only the key. The AccountCategory reference on
                // the wrapped Account is left as it was, so the two can disagree until the
                // navigation property is assigned.
                if (Inner.AccountCategoryID != value)
                {
                    NotifyPropertyChanging("AccountCategoryID");
                    Inner.AccountCategoryID = value;
                    NotifyPropertyChanged("AccountCategoryID");
                }
            }
        }
        
        /// <summary>
        /// A nullable date, where null means no value is recorded.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Nullable<System.DateTime> LastReconciledDate
        {
            get
            {
                return Inner.LastReconciledDate;
            }
            set
            {
                // The comparison is lifted over Nullable: two nulls are equal and raise nothing,
                // null against a date is unequal and raises both events, and two dates compare by
                // ticks. A value with the same ticks but a different DateTimeKind therefore counts
                // as unchanged and is not written.
                if (Inner.LastReconciledDate != value)
                {
                    NotifyPropertyChanging("LastReconciledDate");
                    Inner.LastReconciledDate = value;
                    NotifyPropertyChanged("LastReconciledDate");
                }
            }
        }
        
        /// <summary>
        /// A nullable decimal; null stays distinct from zero.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Nullable<decimal> LastReconciledBalance
        {
            get
            {
                return Inner.LastReconciledBalance;
            }
            set
            {
                // Decimal equality is numeric. If Inner holds 1.0m and 1.00m is assigned, the
                // values are equal, nothing is written, and the stored scale stays 1.0m. Moving
                // from null to 0m does count as a change.
                if (Inner.LastReconciledBalance != value)
                {
                    NotifyPropertyChanging("LastReconciledBalance");
                    Inner.LastReconciledBalance = value;
                    NotifyPropertyChanged("LastReconciledBalance");
                }
            }
        }
        
        /// <summary>
        /// TaxCode is a plain long, so it can never be null; an unset code reads as 0.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long TaxCode
        {
            get
            {
                return Inner.TaxCode;
            }
            set
            {
                // Compared by value like the other long properties, so only a different number
                // raises the events.
                if (Inner.TaxCode != value)
                {
                    NotifyPropertyChanging("TaxCode");
                    Inner.TaxCode = value;
                    NotifyPropertyChanged("TaxCode");
                }
            }
        }
        
        /// <summary>
        /// A Guid compares by value, so a new Guid struct with the same bits counts as unchanged.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Guid AuditID
        {
            get
            {
                return Inner.AuditID;
            }
            set
            {
                // Assigning Guid.Empty over a set value is a real change and raises both events.
                if (Inner.AuditID != value)
                {
                    NotifyPropertyChanging("AuditID");
                    Inner.AuditID = value;
                    NotifyPropertyChanged("AuditID");
                }
            }
        }
        
        /// <summary>
        /// The getter hands out the same array that the wrapped Account holds, not a copy of it.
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
                // A byte array compares by reference. Assigning a new array with identical bytes
                // still counts as a change and raises both events, while editing the bytes inside
                // the current array raises nothing.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    // Only the reference is stored, so later changes made by the caller to the
                    // array it passed in show up through this property.
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }
        
        /// <summary>
        /// A non-nullable DateTime, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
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
                // Compared by ticks, as for the nullable dates above, but with no null case.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }
        
        /// <summary>
        /// The getter and setter here do not fill in CreatedBy; whatever value is assigned is
        /// stored as given.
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
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging("CreatedBy");
                    Inner.CreatedBy = value;
                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }
        
        /// <summary>
        /// LastUpdatedOn is not changed by any other setter in this class; editing another property
        /// leaves it as it was.
        /// </summary>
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
                // Like CreatedOn, this compares by ticks, ignoring DateTimeKind.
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
        
        /// <summary>
        /// This and the other bank string properties below follow the string rules given for
        /// AccountName: comparison by content, with null distinct from an empty string.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string BankName
        {
            get
            {
                return Inner.BankName;
            }
            set
            {
                if (Inner.BankName != value)
                {
                    NotifyPropertyChanging("BankName");
                    Inner.BankName = value;
                    NotifyPropertyChanged("BankName");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string BankBSB
        {
            get
            {
                return Inner.BankBSB;
            }
            set
            {
                // The value is stored exactly as given; nothing here checks its length or format.
                if (Inner.BankBSB != value)
                {
                    NotifyPropertyChanging("BankBSB");
                    Inner.BankBSB = value;
                    NotifyPropertyChanged("BankBSB");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string BankAccountNumber
        {
            get
            {
                return Inner.BankAccountNumber;
            }
            set
            {
                // The value is stored exactly as given; nothing here checks its length or format.
                if (Inner.BankAccountNumber != value)
                {
                    NotifyPropertyChanging("BankAccountNumber");
                    Inner.BankAccountNumber = value;
                    NotifyPropertyChanged("BankAccountNumber");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string BankAccountName
        {
            get
            {
                return Inner.BankAccountName;
            }
            set
            {
                if (Inner.BankAccountName != value)
                {
                    NotifyPropertyChanging("BankAccountName");
                    Inner.BankAccountName = value;
                    NotifyPropertyChanged("BankAccountName");
                }
            }
        }
        
        /// <summary>
        /// Typed as a string, so no arithmetic or increment happens in this property.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string EFTNumberSequence
        {
            get
            {
                return Inner.EFTNumberSequence;
            }
            set
            {
                if (Inner.EFTNumberSequence != value)
                {
                    NotifyPropertyChanging("EFTNumberSequence");
                    Inner.EFTNumberSequence = value;
                    NotifyPropertyChanged("EFTNumberSequence");
                }
            }
        }
        
        /// <summary>
        /// A bool can only flip, so each real change is a move between true and false and raises
        /// exactly one pair of events.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool IsSystem
        {
            get
            {
                return Inner.IsSystem;
            }
            set
            {
                // Assigning the current value again, for example true over true, is skipped and
                // raises nothing.
                if (Inner.IsSystem != value)
                {
                    NotifyPropertyChanging("IsSystem");
                    Inner.IsSystem = value;
                    NotifyPropertyChanged("IsSystem");
                }
            }
        }
        
        /// <summary>
        /// Not checked for uniqueness in this property; duplicates can be written.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string AccountCode
        {
            get
            {
                return Inner.AccountCode;
            }
            set
            {
                if (Inner.AccountCode != value)
                {
                    NotifyPropertyChanging("AccountCode");
                    Inner.AccountCode = value;
                    NotifyPropertyChanged("AccountCode");
                }
            }
        }
        
        /// <summary>
        /// Setting this flag only changes the value on the wrapped Account. Nothing in this class
        /// removes the account or filters it out.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool IsDeleted
        {
            get
            {
                return Inner.IsDeleted;
            }
            set
            {
                // As with the other flags, a repeat of the current value raises nothing.
                if (Inner.IsDeleted != value)
                {
                    NotifyPropertyChanging("IsDeleted");
                    Inner.IsDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string BankBranch
        {
            get
            {
                return Inner.BankBranch;
            }
            set
            {
                if (Inner.BankBranch != value)
                {
                    NotifyPropertyChanging("BankBranch");
                    Inner.BankBranch = value;
                    NotifyPropertyChanged("BankBranch");
                }
            }
        }
        
        /// <summary>
        /// A free-text string, compared by content like the other strings.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string Notes
        {
            get
            {
                return Inner.Notes;
            }
            set
            {
                if (Inner.Notes != value)
                {
                    NotifyPropertyChanging("Notes");
                    Inner.Notes = value;
                    NotifyPropertyChanged("Notes");
                }
            }
        }
        
        /// <summary>
        /// Nothing in this class checks IsLocked. Every setter, including this one, writes whatever
        /// it is given.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool IsLocked
        {
            get
            {
                return Inner.IsLocked;
            }
            set
            {
                if (Inner.IsLocked != value)
                {
                    NotifyPropertyChanging("IsLocked");
                    Inner.IsLocked = value;
                    NotifyPropertyChanged("IsLocked");
                }
            }
        }
        
        /// <summary>
        /// The flag is stored only; nothing in this class compares any amount against it.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool WarnOnOverdraw
        {
            get
            {
                return Inner.WarnOnOverdraw;
            }
            set
            {
                if (Inner.WarnOnOverdraw != value)
                {
                    NotifyPropertyChanging("WarnOnOverdraw");
                    Inner.WarnOnOverdraw = value;
                    NotifyPropertyChanged("WarnOnOverdraw");
                }
            }
        }
        
        /// <summary>
        /// Nothing in this class clears IsDefault on other accounts when it is set here, so several
        /// accounts can hold true at once.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool IsDefault
        {
            get
            {
                return Inner.IsDefault;
            }
            set
            {
                if (Inner.IsDefault != value)
                {
                    NotifyPropertyChanging("IsDefault");
                    Inner.IsDefault = value;
                    NotifyPropertyChanged("IsDefault");
                }
            }
        }
        
        /// <summary>
        /// This and the following ABA properties are plain strings passed through unchanged.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string ABAFinancialInstitution
        {
            get
            {
                return Inner.ABAFinancialInstitution;
            }
            set
            {
                if (Inner.ABAFinancialInstitution != value)
                {
                    NotifyPropertyChanging("ABAFinancialInstitution");
                    Inner.ABAFinancialInstitution = value;
                    NotifyPropertyChanged("ABAFinancialInstitution");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string ABAUserPreferredSpecification
        {
            get
            {
                return Inner.ABAUserPreferredSpecification;
            }
            set
            {
                if (Inner.ABAUserPreferredSpecification != value)
                {
                    NotifyPropertyChanging("ABAUserPreferredSpecification");
                    Inner.ABAUserPreferredSpecification = value;
                    NotifyPropertyChanged("ABAUserPreferredSpecification");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string ABAUserID
        {
            get
            {
                return Inner.ABAUserID;
            }
            set
            {
                if (Inner.ABAUserID != value)
                {
                    NotifyPropertyChanging("ABAUserID");
                    Inner.ABAUserID = value;
                    NotifyPropertyChanged("ABAUserID");
                }
            }
        }
        
        /// <summary>
        /// Owner and OwnerAddress are independent fields; setting one does not touch the other.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string Owner
        {
            get
            {
                return Inner.Owner;
            }
            set
            {
                if (Inner.Owner != value)
                {
                    NotifyPropertyChanging("Owner");
                    Inner.Owner = value;
                    NotifyPropertyChanged("Owner");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string OwnerAddress
        {
            get
            {
                return Inner.OwnerAddress;
            }
            set
            {
                if (Inner.OwnerAddress != value)
                {
                    NotifyPropertyChanging("OwnerAddress");
                    Inner.OwnerAddress = value;
                    NotifyPropertyChanged("OwnerAddress");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string BankAddress
        {
            get
            {
                return Inner.BankAddress;
            }
            set
            {
                if (Inner.BankAddress != value)
                {
                    NotifyPropertyChanging("BankAddress");
                    Inner.BankAddress = value;
                    NotifyPropertyChanged("BankAddress");
                }
            }
        }
        
        /// <summary>
        /// A nullable decimal; as with LastReconciledBalance, a change of scale alone does not
        /// count as a change.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Nullable<decimal> OriginalAmount
        {
            get
            {
                return Inner.OriginalAmount;
            }
            set
            {
                if (Inner.OriginalAmount != value)
                {
                    NotifyPropertyChanging("OriginalAmount");
                    Inner.OriginalAmount = value;
                    NotifyPropertyChanged("OriginalAmount");
                }
            }
        }
        
        /// <summary>
        /// A nullable date. Nothing here checks it against DateOpened, so MaturesOn can be earlier.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Nullable<System.DateTime> MaturesOn
        {
            get
            {
                return Inner.MaturesOn;
            }
            set
            {
                if (Inner.MaturesOn != value)
                {
                    NotifyPropertyChanging("MaturesOn");
                    Inner.MaturesOn = value;
                    NotifyPropertyChanged("MaturesOn");
                }
            }
        }
        
        /// <summary>
        /// Compared by ticks, with null distinct from any date.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Nullable<System.DateTime> DateOpened
        {
            get
            {
                return Inner.DateOpened;
            }
            set
            {
                if (Inner.DateOpened != value)
                {
                    NotifyPropertyChanging("DateOpened");
                    Inner.DateOpened = value;
                    NotifyPropertyChanged("DateOpened");
                }
            }
        }
        
        /// <summary>
        /// Stored independently of DateOpened and MaturesOn; no dates are derived from each other
        /// here.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Nullable<System.DateTime> InterestPayableFrom
        {
            get
            {
                return Inner.InterestPayableFrom;
            }
            set
            {
                if (Inner.InterestPayableFrom != value)
                {
                    NotifyPropertyChanging("InterestPayableFrom");
                    Inner.InterestPayableFrom = value;
                    NotifyPropertyChanged("InterestPayableFrom");
                }
            }
        }
        
        /// <summary>
        /// A nullable int. With Inner.Duration at 5, assigning null raises both events, assigning 5
        /// raises none, and assigning 6 raises both.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Nullable<int> Duration
        {
            get
            {
                return Inner.Duration;
            }
            set
            {
                if (Inner.Duration != value)
                {
                    NotifyPropertyChanging("Duration");
                    Inner.Duration = value;
                    NotifyPropertyChanged("Duration");
                }
            }
        }
        
        /// <summary>
        /// A nullable short stored as given. No mapping to a unit is done here, and nothing links
        /// it to Duration.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Nullable<short> DurationUnit
        {
            get
            {
                return Inner.DurationUnit;
            }
            set
            {
                if (Inner.DurationUnit != value)
                {
                    NotifyPropertyChanging("DurationUnit");
                    Inner.DurationUnit = value;
                    NotifyPropertyChanged("DurationUnit");
                }
            }
        }
        
        /// <summary>
        /// Held as a string, so no period is parsed or checked here.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string InterestPayablePeriod
        {
            get
            {
                return Inner.InterestPayablePeriod;
            }
            set
            {
                if (Inner.InterestPayablePeriod != value)
                {
                    NotifyPropertyChanging("InterestPayablePeriod");
                    Inner.InterestPayablePeriod = value;
                    NotifyPropertyChanged("InterestPayablePeriod");
                }
            }
        }
        
        /// <summary>
        /// A nullable decimal. Equality is numeric, so changing 5.0m to 5.00m is skipped.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Nullable<decimal> InterestRate
        {
            get
            {
                return Inner.InterestRate;
            }
            set
            {
                if (Inner.InterestRate != value)
                {
                    NotifyPropertyChanging("InterestRate");
                    Inner.InterestRate = value;
                    NotifyPropertyChanged("InterestRate");
                }
            }
        }
        
        /// <summary>
        /// A string stored as given; nothing in this class acts on it.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string ExpiryAction
        {
            get
            {
                return Inner.ExpiryAction;
            }
            set
            {
                if (Inner.ExpiryAction != value)
                {
                    NotifyPropertyChanging("ExpiryAction");
                    Inner.ExpiryAction = value;
                    NotifyPropertyChanged("ExpiryAction");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual string TaxFileNumber
        {
            get
            {
                return Inner.TaxFileNumber;
            }
            set
            {
                if (Inner.TaxFileNumber != value)
                {
                    NotifyPropertyChanging("TaxFileNumber");
                    Inner.TaxFileNumber = value;
                    NotifyPropertyChanged("TaxFileNumber");
                }
            }
        }
        
        /// <summary>
        /// Held as a single string, not as a collection.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string Beneficiaries
        {
            get
            {
                return Inner.Beneficiaries;
            }
            set
            {
                if (Inner.Beneficiaries != value)
                {
                    NotifyPropertyChanging("Beneficiaries");
                    Inner.Beneficiaries = value;
                    NotifyPropertyChanged("Beneficiaries");
                }
            }
        }
        
        /// <summary>
        /// A second Guid next to AuditID; the two are stored and compared separately.
        /// </summary>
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
                // Compared by value; assigning the same Guid again raises nothing.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }
        
        /// <summary>
        /// A nullable date, with the same tick-based comparison as the other nullable dates.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Nullable<System.DateTime> LastImportedTo
        {
            get
            {
                return Inner.LastImportedTo;
            }
            set
            {
                if (Inner.LastImportedTo != value)
                {
                    NotifyPropertyChanging("LastImportedTo");
                    Inner.LastImportedTo = value;
                    NotifyPropertyChanged("LastImportedTo");
                }
            }
        }
        
        #endregion
        
        #region Navigation Properties

        /// <summary>
        /// The navigation properties carry no DataMember, so they are not part of the data contract
        /// and stay on the client side of a DataContractSerializer round trip. XmlIgnore keeps them
        /// out of XML as well.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<AccountBudget> AccountBudgets
        {
            // Returns the set held by the wrapped Account itself. Items added or removed through
            // it change the Account directly, and those changes are not announced by this
            // property.
            get
            {
                return Inner.AccountBudgets;
            }
            set
            {
                // Only replacing the whole set counts as a change here. Mutations made through the
                // set's own members bypass this setter and its events.
                if (Inner.AccountBudgets != value)
                {
                    NotifyPropertyChanging("AccountBudgets");
                    Inner.AccountBudgets = value;
                    NotifyPropertyChanged("AccountBudgets");
                }
            }
        }
        
        /// <summary>
        /// The related category, kept in step with AccountCategoryID by the setter below.
        /// </summary>
        [XmlIgnore]
        public virtual AccountCategory AccountCategory
        {
            get
            {
                return Inner.AccountCategory;
            }
            set
            {
                // Compared with the != operator of AccountCategory, so the result follows that
                // type's equality.
                if (Inner.AccountCategory != value)
                {
                    NotifyPropertyChanging("AccountCategory");
                    Inner.AccountCategory = value;
                    // Copies the key from the new category so that the foreign key matches the
                    // reference. Assigning null resets AccountCategoryID to 0. A category whose
                    // AccountCategoryID is 7 sets the key to 7.
                    Inner.AccountCategoryID = value == null ? default(long) : value.AccountCategoryID;
                    // Only the AccountCategory name is announced. The AccountCategoryID change
                    // made just above raises no notification of its own, so a handler watching
                    // AccountCategoryID is not told about it.
                    NotifyPropertyChanged("AccountCategory");
                }
            }
        }
        
        /// <summary>
        /// This collection and every one that follows use the same pass-through pattern as
        /// AccountBudgets.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<ChequeRequisition> ChequeRequisitions
        {
            get
            {
                return Inner.ChequeRequisitions;
            }
            set
            {
                // Replacing the set raises the events; changes made inside the existing set do not
                // pass through here.
                if (Inner.ChequeRequisitions != value)
                {
                    NotifyPropertyChanging("ChequeRequisitions");
                    Inner.ChequeRequisitions = value;
                    NotifyPropertyChanged("ChequeRequisitions");
                }
            }
        }
        
        [XmlIgnore]
        public virtual ObservableSet<ControlledMoneyLedger> ControlledMoneyLedgers
        {
            get
            {
                return Inner.ControlledMoneyLedgers;
            }
            set
            {
                if (Inner.ControlledMoneyLedgers != value)
                {
                    NotifyPropertyChanging("ControlledMoneyLedgers");
                    Inner.ControlledMoneyLedgers = value;
                    NotifyPropertyChanged("ControlledMoneyLedgers");
                }
            }
        }
        
        [XmlIgnore]
        public virtual ObservableSet<DepositSlip> DepositSlips
        {
            get
            {
                return Inner.DepositSlips;
            }
            set
            {
                if (Inner.DepositSlips != value)
                {
                    NotifyPropertyChanging("DepositSlips");
                    Inner.DepositSlips = value;
                    NotifyPropertyChanged("DepositSlips");
                }
            }
        }
        
        /// <summary>
        /// Like the other sets, it is not a data member and is dropped from the data contract.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<Disbursement> Disbursements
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
        
        [XmlIgnore]
        public virtual ObservableSet<JournalAccount> JournalAccounts
        {
            get
            {
                return Inner.JournalAccounts;
            }
            set
            {
                if (Inner.JournalAccounts != value)
                {
                    NotifyPropertyChanging("JournalAccounts");
                    Inner.JournalAccounts = value;
                    NotifyPropertyChanged("JournalAccounts");
                }
            }
        }
        
        /// <summary>
        /// Returns the wrapped Account's own set, not a copy, so callers share it.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<JournalEntry> JournalEntries
        {
            get
            {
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
        
        [XmlIgnore]
        public virtual ObservableSet<LedgerEntry> LedgerEntries
        {
            get
            {
                return Inner.LedgerEntries;
            }
            set
            {
                if (Inner.LedgerEntries != value)
                {
                    NotifyPropertyChanging("LedgerEntries");
                    Inner.LedgerEntries = value;
                    NotifyPropertyChanged("LedgerEntries");
                }
            }
        }
        
        [XmlIgnore]
        public virtual ObservableSet<Lodgement> Lodgements
        {
            get
            {
                return Inner.Lodgements;
            }
            set
            {
                if (Inner.Lodgements != value)
                {
                    NotifyPropertyChanging("Lodgements");
                    Inner.Lodgements = value;
                    NotifyPropertyChanged("Lodgements");
                }
            }
        }
        
        /// <summary>
        /// Assigning null replaces the set with null when the current set is not null, and raises
        /// both events.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<Payment> Payments
        {
            get
            {
                return Inner.Payments;
            }
            set
            {
                if (Inner.Payments != value)
                {
                    NotifyPropertyChanging("Payments");
                    Inner.Payments = value;
                    NotifyPropertyChanged("Payments");
                }
            }
        }
        
        [XmlIgnore]
        public virtual ObservableSet<PaymentSlip> PaymentSlips
        {
            get
            {
                return Inner.PaymentSlips;
            }
            set
            {
                if (Inner.PaymentSlips != value)
                {
                    NotifyPropertyChanging("PaymentSlips");
                    Inner.PaymentSlips = value;
                    NotifyPropertyChanged("PaymentSlips");
                }
            }
        }
        
        /// <summary>
        /// No reconciliation values are derived here. LastReconciledDate and LastReconciledBalance
        /// above are set separately and are not updated from this set.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<Reconciliation> Reconciliations
        {
            get
            {
                return Inner.Reconciliations;
            }
            set
            {
                if (Inner.Reconciliations != value)
                {
                    NotifyPropertyChanging("Reconciliations");
                    Inner.Reconciliations = value;
                    NotifyPropertyChanged("Reconciliations");
                }
            }
        }
        
        /// <summary>
        /// The last navigation set. It follows the same pattern: a reference read, and a guarded
        /// swap with Changing raised before the write and Changed raised after it.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<UnallocatedEntry> UnallocatedEntries
        {
            get
            {
                return Inner.UnallocatedEntries;
            }
            set
            {
                // The whole-set comparison means that assigning the set already held raises
                // nothing.
                if (Inner.UnallocatedEntries != value)
                {
                    NotifyPropertyChanging("UnallocatedEntries");
                    Inner.UnallocatedEntries = value;
                    NotifyPropertyChanged("UnallocatedEntries");
                }
            }
        }

        #endregion
    }
}
