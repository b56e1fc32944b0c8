/*
 * Wraps a domain Entity and exposes its values, related sets and related objects as properties
 * that read from and write to the wrapped Inner object. The class declares no fields, so all state
 * lives in the wrapped object. Each setter checks whether the new value differs from the current
 * one, and only then raises PropertyChanging, writes to Inner, and raises PropertyChanged. The
 * ACL, PrimaryAssociate and User setters additionally copy the referenced object's key into the
 * matching nullable ID on Inner. The collection properties only replace whole sets; changes inside
 * a set bypass this class.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Only the scalar and ID properties carry DataMember, so under DataContractSerializer the
    /// related sets and the ACL, PrimaryAssociate and User references are left out of a serialized
    /// copy. XmlIgnore on every property keeps all of them out of XmlSerializer output.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class EntityDecorator : Decorator<LANBEREX.Infrastructure.Domain.Entity>, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IEditableObject
    {
        
        /// <summary>
        /// The base class receives the wrapped Entity and exposes it as Inner. Edits made on that
        /// object directly, not through these properties, raise no events from this decorator.
        /// </summary>
        public EntityDecorator(LANBEREX.Infrastructure.Domain.Entity inner) : 
                base(inner)
        {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual long EntityID
        {
            get
            {
                return this.Inner.EntityID;
            }
            set
            {
                // Assigning the value already held does nothing at all, which keeps bound views
                // from refreshing needlessly. When it differs, Changing is raised while Inner
                // still holds the old value and Changed once the new value is stored. This same
                // guard-then-notify order repeats in every setter below.
                if ((this.Inner.EntityID != value))
                {
                    this.NotifyPropertyChanging("EntityID");
                    this.Inner.EntityID = value;
                    this.NotifyPropertyChanged("EntityID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual short EntityTypeID
        {
            get
            {
                return this.Inner.EntityTypeID;
            }
            set
            {
                // EntityTypeID is a short, so the comparison and stored value are 16-bit. A caller
                // holding a wider integer must convert it before assigning.
                if ((this.Inner.EntityTypeID != value))
                {
                    this.NotifyPropertyChanging("EntityTypeID");
                    this.Inner.EntityTypeID = value;
                    this.NotifyPropertyChanged("EntityTypeID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string Salutation
        {
            get
            {
                return this.Inner.Salutation;
            }
            set
            {
                // String != compares contents, so re-assigning equal text from another instance
                // raises nothing. Null and empty string are treated as different and do notify.
                if ((this.Inner.Salutation != value))
                {
                    this.NotifyPropertyChanging("Salutation");
                    this.Inner.Salutation = value;
                    this.NotifyPropertyChanged("Salutation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string FirstName
        {
            get
            {
                return this.Inner.FirstName;
            }
            set
            {
                if ((this.Inner.FirstName != value))
                {
                    this.NotifyPropertyChanging("FirstName");
                    this.Inner.FirstName = value;
                    this.NotifyPropertyChanged("FirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string MiddleName
        {
            get
            {
                return this.Inner.MiddleName;
            }
            set
            {
                if ((this.Inner.MiddleName != value))
                {
                    this.NotifyPropertyChanging("MiddleName");
                    this.Inner.MiddleName = value;
                    this.NotifyPropertyChanged("MiddleName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string LastName
        {
            get
            {
                return this.Inner.LastName;
            }
            set
            {
                if ((this.Inner.LastName != value))
                {
                    this.NotifyPropertyChanging("LastName");
                    this.Inner.LastName = value;
                    this.NotifyPropertyChanged("LastName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string OrganisationName
        {
            get
            {
                return this.Inner.OrganisationName;
            }
            set
            {
                if ((this.Inner.OrganisationName != value))
                {
                    this.NotifyPropertyChanging("OrganisationName");
                    this.Inner.OrganisationName = value;
                    this.NotifyPropertyChanged("OrganisationName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string OrganisationNumber
        {
            get
            {
                return this.Inner.OrganisationNumber;
            }
            set
            {
                if ((this.Inner.OrganisationNumber != value))
                {
                    this.NotifyPropertyChanging("OrganisationNumber");
                    this.Inner.OrganisationNumber = value;
                    this.NotifyPropertyChanged("OrganisationNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string OrganisationType
        {
            get
            {
                return this.Inner.OrganisationType;
            }
            set
            {
                if ((this.Inner.OrganisationType != value))
                {
                    this.NotifyPropertyChanging("OrganisationType");
                    this.Inner.OrganisationType = value;
                    this.NotifyPropertyChanged("OrganisationType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string PreferredName
        {
            get
            {
                return this.Inner.PreferredName;
            }
            set
            {
                if ((this.Inner.PreferredName != value))
                {
                    this.NotifyPropertyChanging("PreferredName");
                    this.Inner.PreferredName = value;
                    this.NotifyPropertyChanged("PreferredName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string BSBCode
        {
            get
            {
                return this.Inner.BSBCode;
            }
            set
            {
                if ((this.Inner.BSBCode != value))
                {
                    this.NotifyPropertyChanging("BSBCode");
                    this.Inner.BSBCode = value;
                    this.NotifyPropertyChanged("BSBCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string AccountNumber
        {
            get
            {
                return this.Inner.AccountNumber;
            }
            set
            {
                if ((this.Inner.AccountNumber != value))
                {
                    this.NotifyPropertyChanging("AccountNumber");
                    this.Inner.AccountNumber = value;
                    this.NotifyPropertyChanged("AccountNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string AccountName
        {
            get
            {
                return this.Inner.AccountName;
            }
            set
            {
                if ((this.Inner.AccountName != value))
                {
                    this.NotifyPropertyChanging("AccountName");
                    this.Inner.AccountName = value;
                    this.NotifyPropertyChanged("AccountName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string FinancialInstitution
        {
            get
            {
                return this.Inner.FinancialInstitution;
            }
            set
            {
                if ((this.Inner.FinancialInstitution != value))
                {
                    this.NotifyPropertyChanging("FinancialInstitution");
                    this.Inner.FinancialInstitution = value;
                    this.NotifyPropertyChanged("FinancialInstitution");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.Nullable<long> PreferredPaymentMethod
        {
            get
            {
                return this.Inner.PreferredPaymentMethod;
            }
            set
            {
                // Two checks are needed because GetValueOrDefault maps null to 0. Comparing values
                // alone would treat null and 0 as equal; the HasValue check catches that case. For
                // example, with Inner holding null and the new value 0: values 0 and 0 match, but
                // HasValue false versus true differs, so the change is stored and notified. With
                // Inner holding 5 and the new value 5, both parts match and nothing happens.
                if ((this.Inner.PreferredPaymentMethod.GetValueOrDefault() != value.GetValueOrDefault()) 
                            || (this.Inner.PreferredPaymentMethod.HasValue != value.HasValue))
                {
                    this.NotifyPropertyChanging("PreferredPaymentMethod");
                    this.Inner.PreferredPaymentMethod = value;
                    this.NotifyPropertyChanged("PreferredPaymentMethod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.Nullable<long> PrimaryAssociateID
        {
            get
            {
                return this.Inner.PrimaryAssociateID;
            }
            set
            {
                // Same null-aware guard as above. This value is also written by the
                // PrimaryAssociate setter, which bypasses this property and so raises no
                // PrimaryAssociateID events.
                if ((this.Inner.PrimaryAssociateID.GetValueOrDefault() != value.GetValueOrDefault()) 
                            || (this.Inner.PrimaryAssociateID.HasValue != value.HasValue))
                {
                    this.NotifyPropertyChanging("PrimaryAssociateID");
                    this.Inner.PrimaryAssociateID = value;
                    this.NotifyPropertyChanged("PrimaryAssociateID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual byte[] Timestamp
        {
            get
            {
                return this.Inner.Timestamp;
            }
            set
            {
                // Comparison is by array reference. A fresh array with the same bytes replaces the
                // stored one and notifies, while edits made inside the stored array are never seen
                // here.
                if ((this.Inner.Timestamp != value))
                {
                    this.NotifyPropertyChanging("Timestamp");
                    this.Inner.Timestamp = value;
                    this.NotifyPropertyChanged("Timestamp");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.DateTime CreatedOn
        {
            get
            {
                return this.Inner.CreatedOn;
            }
            set
            {
                // DateTime equality looks at ticks only, so a value differing just in Kind is seen
                // as unchanged and is not stored.
                if ((this.Inner.CreatedOn != value))
                {
                    this.NotifyPropertyChanging("CreatedOn");
                    this.Inner.CreatedOn = value;
                    this.NotifyPropertyChanged("CreatedOn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string CreatedBy
        {
            get
            {
                return this.Inner.CreatedBy;
            }
            set
            {
                if ((this.Inner.CreatedBy != value))
                {
                    this.NotifyPropertyChanging("CreatedBy");
                    this.Inner.CreatedBy = value;
                    this.NotifyPropertyChanged("CreatedBy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.DateTime LastUpdatedOn
        {
            get
            {
                return this.Inner.LastUpdatedOn;
            }
            set
            {
                if ((this.Inner.LastUpdatedOn != value))
                {
                    this.NotifyPropertyChanging("LastUpdatedOn");
                    this.Inner.LastUpdatedOn = value;
                    this.NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string LastUpdatedBy
        {
            get
            {
                return this.Inner.LastUpdatedBy;
            }
            set
            {
                if ((this.Inner.LastUpdatedBy != value))
                {
                    this.NotifyPropertyChanging("LastUpdatedBy");
                    this.Inner.LastUpdatedBy = value;
                    this.NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual bool IsDeleted
        {
            get
            {
                return this.Inner.IsDeleted;
            }
            set
            {
                // The setter only flips the stored flag and raises events. It removes nothing, and
                // the related sets below are left as they are.
                if ((this.Inner.IsDeleted != value))
                {
                    this.NotifyPropertyChanging("IsDeleted");
                    this.Inner.IsDeleted = value;
                    this.NotifyPropertyChanged("IsDeleted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.Nullable<long> UserID
        {
            get
            {
                return this.Inner.UserID;
            }
            set
            {
                // Same null-aware guard as PreferredPaymentMethod. The User setter also writes
                // this value directly on Inner without raising UserID events.
                if ((this.Inner.UserID.GetValueOrDefault() != value.GetValueOrDefault()) 
                            || (this.Inner.UserID.HasValue != value.HasValue))
                {
                    this.NotifyPropertyChanging("UserID");
                    this.Inner.UserID = value;
                    this.NotifyPropertyChanged("UserID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string Initials
        {
            get
            {
                return this.Inner.Initials;
            }
            set
            {
                if ((this.Inner.Initials != value))
                {
                    this.NotifyPropertyChanging("Initials");
                    this.Inner.Initials = value;
                    this.NotifyPropertyChanged("Initials");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string EntityNumber
        {
            get
            {
                return this.Inner.EntityNumber;
            }
            set
            {
                if ((this.Inner.EntityNumber != value))
                {
                    this.NotifyPropertyChanging("EntityNumber");
                    this.Inner.EntityNumber = value;
                    this.NotifyPropertyChanged("EntityNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string ExternalID
        {
            get
            {
                return this.Inner.ExternalID;
            }
            set
            {
                if ((this.Inner.ExternalID != value))
                {
                    this.NotifyPropertyChanging("ExternalID");
                    this.Inner.ExternalID = value;
                    this.NotifyPropertyChanged("ExternalID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.Guid UniqueID
        {
            get
            {
                return this.Inner.UniqueID;
            }
            set
            {
                // Guid != compares the 16-byte value, so an equal Guid from another source causes
                // no event.
                if ((this.Inner.UniqueID != value))
                {
                    this.NotifyPropertyChanging("UniqueID");
                    this.Inner.UniqueID = value;
                    this.NotifyPropertyChanged("UniqueID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string SortName
        {
            get
            {
                return this.Inner.SortName;
            }
            set
            {
                // SortName and FullName are stored values passed through like any other string.
                // Changing FirstName, LastName or OrganisationName here does not update them or
                // raise events for them.
                if ((this.Inner.SortName != value))
                {
                    this.NotifyPropertyChanging("SortName");
                    this.Inner.SortName = value;
                    this.NotifyPropertyChanged("SortName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string FullName
        {
            get
            {
                return this.Inner.FullName;
            }
            set
            {
                if ((this.Inner.FullName != value))
                {
                    this.NotifyPropertyChanging("FullName");
                    this.Inner.FullName = value;
                    this.NotifyPropertyChanged("FullName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string PrimaryAddress
        {
            get
            {
                return this.Inner.PrimaryAddress;
            }
            set
            {
                if ((this.Inner.PrimaryAddress != value))
                {
                    this.NotifyPropertyChanging("PrimaryAddress");
                    this.Inner.PrimaryAddress = value;
                    this.NotifyPropertyChanged("PrimaryAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string PrimaryContact
        {
            get
            {
                return this.Inner.PrimaryContact;
            }
            set
            {
                if ((this.Inner.PrimaryContact != value))
                {
                    this.NotifyPropertyChanging("PrimaryContact");
                    this.Inner.PrimaryContact = value;
                    this.NotifyPropertyChanged("PrimaryContact");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string PrimaryEmail
        {
            get
            {
                return this.Inner.PrimaryEmail;
            }
            set
            {
                if ((this.Inner.PrimaryEmail != value))
                {
                    this.NotifyPropertyChanging("PrimaryEmail");
                    this.Inner.PrimaryEmail = value;
                    this.NotifyPropertyChanged("PrimaryEmail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.Nullable<System.Guid> ACLGuid
        {
            get
            {
                return this.Inner.ACLGuid;
            }
            set
            {
                // Uses the lifted != of Nullable<Guid>. Like the two-part check used for the long
                // IDs, it treats two nulls as equal and null versus any Guid as different,
                // including the empty Guid.
                if ((this.Inner.ACLGuid != value))
                {
                    this.NotifyPropertyChanging("ACLGuid");
                    this.Inner.ACLGuid = value;
                    this.NotifyPropertyChanged("ACLGuid");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.ResourceACL ACL
        {
            get
            {
                return this.Inner.ACL;
            }
            set
            {
                // Reference comparison: a different ResourceACL instance with the same ACLGuid
                // still counts as a change and is stored.
                if ((this.Inner.ACL != value))
                {
                    this.NotifyPropertyChanging("ACL");
                    this.Inner.ACL = value;
                    // Copies the ACL's key straight into Inner, so listeners see only the ACL
                    // event, not an ACLGuid event. Because default of Nullable<Guid> is null,
                    // assigning a null ACL clears ACLGuid to null rather than to an empty Guid.
                    this.Inner.ACLGuid = (value == null ? default(System.Nullable<System.Guid>) : value.ACLGuid);
                    this.NotifyPropertyChanged("ACL");
                }
            }
        }
        
        /// <summary>
        /// Setters of the collection properties fire only when a different set object is assigned.
        /// Adding or removing items in the current set does not pass through here, so it raises no
        /// Addresses events from this class.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Address> Addresses
        {
            get
            {
                return this.Inner.Addresses;
            }
            set
            {
                // Compares set references, so assigning a new set holding the same items still
                // counts as a change and replaces the stored set.
                if ((this.Inner.Addresses != value))
                {
                    this.NotifyPropertyChanging("Addresses");
                    this.Inner.Addresses = value;
                    this.NotifyPropertyChanged("Addresses");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.ChequeRequisition> ChequeRequisitions
        {
            get
            {
                return this.Inner.ChequeRequisitions;
            }
            set
            {
                if ((this.Inner.ChequeRequisitions != value))
                {
                    this.NotifyPropertyChanging("ChequeRequisitions");
                    this.Inner.ChequeRequisitions = value;
                    this.NotifyPropertyChanged("ChequeRequisitions");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.ClientAssociate> ClientAssociates
        {
            get
            {
                return this.Inner.ClientAssociates;
            }
            set
            {
                if ((this.Inner.ClientAssociates != value))
                {
                    this.NotifyPropertyChanging("ClientAssociates");
                    this.Inner.ClientAssociates = value;
                    this.NotifyPropertyChanged("ClientAssociates");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Client> Clients
        {
            get
            {
                return this.Inner.Clients;
            }
            set
            {
                if ((this.Inner.Clients != value))
                {
                    this.NotifyPropertyChanging("Clients");
                    this.Inner.Clients = value;
                    this.NotifyPropertyChanged("Clients");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Contact> Contacts
        {
            get
            {
                return this.Inner.Contacts;
            }
            set
            {
                if ((this.Inner.Contacts != value))
                {
                    this.NotifyPropertyChanging("Contacts");
                    this.Inner.Contacts = value;
                    this.NotifyPropertyChanged("Contacts");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Employee> Employees
        {
            get
            {
                return this.Inner.Employees;
            }
            set
            {
                if ((this.Inner.Employees != value))
                {
                    this.NotifyPropertyChanging("Employees");
                    this.Inner.Employees = value;
                    this.NotifyPropertyChanged("Employees");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.EntityAssociation> EntityAssociations
        {
            get
            {
                return this.Inner.EntityAssociations;
            }
            set
            {
                // EntityAssociations and InwardAssociations hold the same element type in two
                // separate sets, and nothing in this class moves or copies items between them.
                if ((this.Inner.EntityAssociations != value))
                {
                    this.NotifyPropertyChanging("EntityAssociations");
                    this.Inner.EntityAssociations = value;
                    this.NotifyPropertyChanged("EntityAssociations");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Invoice> Invoices
        {
            get
            {
                return this.Inner.Invoices;
            }
            set
            {
                if ((this.Inner.Invoices != value))
                {
                    this.NotifyPropertyChanging("Invoices");
                    this.Inner.Invoices = value;
                    this.NotifyPropertyChanged("Invoices");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.EntityAssociation> InwardAssociations
        {
            get
            {
                return this.Inner.InwardAssociations;
            }
            set
            {
                if ((this.Inner.InwardAssociations != value))
                {
                    this.NotifyPropertyChanging("InwardAssociations");
                    this.Inner.InwardAssociations = value;
                    this.NotifyPropertyChanged("InwardAssociations");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Lodgement> Lodgements
        {
            get
            {
                return this.Inner.Lodgements;
            }
            set
            {
                if ((this.Inner.Lodgements != value))
                {
                    this.NotifyPropertyChanging("Lodgements");
                    this.Inner.Lodgements = value;
                    this.NotifyPropertyChanged("Lodgements");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.MatterAssociate> MatterAssociates
        {
            get
            {
                return this.Inner.MatterAssociates;
            }
            set
            {
                if ((this.Inner.MatterAssociates != value))
                {
                    this.NotifyPropertyChanging("MatterAssociates");
                    this.Inner.MatterAssociates = value;
                    this.NotifyPropertyChanged("MatterAssociates");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.Entity PrimaryAssociate
        {
            get
            {
                return this.Inner.PrimaryAssociate;
            }
            set
            {
                // Reference comparison of Entity objects. A different instance with the same
                // EntityID still triggers the update and the key copy below.
                if ((this.Inner.PrimaryAssociate != value))
                {
                    this.NotifyPropertyChanging("PrimaryAssociate");
                    this.Inner.PrimaryAssociate = value;
                    // Null maps to a null PrimaryAssociateID, not 0, because the default of
                    // Nullable<long> is null; EntityAssociationDecorator's non-nullable keys fall
                    // to 0 instead. For example, assigning an entity with EntityID 7 stores 7, and
                    // then assigning null clears the ID to null. The write goes straight to Inner,
                    // so no PrimaryAssociateID event is raised.
                    this.Inner.PrimaryAssociateID = (value == null ? default(System.Nullable<long>) : value.EntityID);
                    this.NotifyPropertyChanged("PrimaryAssociate");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Supplier> Suppliers
        {
            get
            {
                return this.Inner.Suppliers;
            }
            set
            {
                if ((this.Inner.Suppliers != value))
                {
                    this.NotifyPropertyChanging("Suppliers");
                    this.Inner.Suppliers = value;
                    this.NotifyPropertyChanged("Suppliers");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Transaction> Transactions
        {
            get
            {
                return this.Inner.Transactions;
            }
            set
            {
                if ((this.Inner.Transactions != value))
                {
                    this.NotifyPropertyChanging("Transactions");
                    this.Inner.Transactions = value;
                    this.NotifyPropertyChanged("Transactions");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.User User
        {
            get
            {
                return this.Inner.User;
            }
            set
            {
                if ((this.Inner.User != value))
                {
                    this.NotifyPropertyChanging("User");
                    this.Inner.User = value;
                    // Takes the key from the assigned User's own UserID and writes it directly to
                    // Inner. A null User clears UserID to null, and only the User event is raised,
                    // not a UserID event.
                    this.Inner.UserID = (value == null ? default(System.Nullable<long>) : value.UserID);
                    this.NotifyPropertyChanged("User");
                }
            }
        }
    }
}
