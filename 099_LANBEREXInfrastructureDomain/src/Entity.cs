/*
 * Holds a person or organisation record: names, bank details, addresses, contacts, and links to
 * the records that refer to it. SortNameExpression builds a sort name as an expression tree, and
 * GetAddress picks one address by type. The explicit IAuditable and IAccessControlledResource
 * members turn the entity into audit text and a resource name. The constructor and deserialization
 * both run Initialise, so its collections start as empty sets; only Addresses and Contacts are
 * data members and travel with a serialized Entity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.Serialization;
using System.Linq.Expressions;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class Entity : EntityBase, IAuditable, IAccessControlledResource
    {
        /// <summary>
        /// Returned as an expression, so a LINQ provider can translate it or it can be compiled.
        /// Individuals sort as "Last, First Middle", trimmed: Smith and Jo with no middle name give
        /// "Smith, Jo", and all three names empty give ",". Others use OrganisationName when it is
        /// non-empty, otherwise PreferredName. A null entity gives an empty string.
        /// </summary>
        public static Expression<Func<Entity, string>> SortNameExpression()
        {
            return et => et == null ? "" : et.EntityTypeID == (short)LANBEREX.BusinessCore.Interface.Constants.EntityType.Individual 
                ? (et.LastName + ", " + et.FirstName + " " + et.MiddleName).Trim()
                : !string.IsNullOrEmpty(et.OrganisationName) ? et.OrganisationName : et.PreferredName;
        }

        /// <summary>
        /// string.Compare with ignoreCase false is case-sensitive and uses the current culture, so
        /// "Postal" does not match "postal". Returns the first match, or null.
        /// </summary>
        public Address GetAddress(string type)
        {
            return Addresses.Where(ad => string.Compare(ad.AddressType, type, false) == 0).FirstOrDefault();
        }

        string IAuditable.GetAuditData()
        {
            // Writes one line per address, sorted by type, as the type in square brackets followed
            // by the single-line address. Lines are joined with Environment.NewLine, but the
            // header ends with a literal \r\n. With no addresses, the text ends right after that
            // \r\n. FullName is the stored value, not rebuilt.
            string addressAudit = string.Join(Environment.NewLine,
                Addresses.OrderBy(ad => ad.AddressType).Select(ad => string.Format("[{0}] {1}", ad.AddressType, ad.SinglelineDisplayAddress)).ToArray());

            return string.Format("Entity[{0}] {1}\r\n{2}", EntityID, FullName, addressAudit);
        }

        string IAccessControlledResource.ResourceName
        {
            // EntityID 0 reads "Entity (New)"; otherwise the ID is shown, e.g. "Entity (12)".
            get { return string.Format("Entity ({0})", EntityID == 0 ? "New" : EntityID.ToString()); }
        }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the Entity class.
        /// </summary>
        public Entity()
        {
            Initialise();
        }

        /// <summary>
        /// This method is executed when deserialising
        /// </summary>
        /// <param name="sc"></param>
        [OnDeserializing()]
        private void OnDeserializing(StreamingContext sc)
        {
            // DataContractSerializer skips constructors, so the collections exist before Addresses
            // and Contacts are read in.
            Initialise();
        }

        /// <summary>
        /// Initialise the object
        /// </summary>
        private void Initialise()
        {
            // PrimaryAssociate, User and ACL are single references and are left null here.
            this.Addresses = new ObservableSet<Address>();
            this.ChequeRequisitions = new ObservableSet<ChequeRequisition>();
            this.ClientAssociates = new ObservableSet<ClientAssociate>();
            this.Clients = new ObservableSet<Client>();
            this.Contacts = new ObservableSet<Contact>();
            this.Employees = new ObservableSet<Employee>();
            this.EntityAssociations = new ObservableSet<EntityAssociation>();
            this.Invoices = new ObservableSet<Invoice>();
            this.InwardAssociations = new ObservableSet<EntityAssociation>();
            this.MatterAssociates = new ObservableSet<MatterAssociate>();
            this.Suppliers = new ObservableSet<Supplier>();
            this.Transactions = new ObservableSet<Transaction>();
            this.Lodgements = new ObservableSet<Lodgement>();
        }

        #endregion

        #region Properties

        [DataMember]
        public long EntityID { get; set; }

        [DataMember]
        public short EntityTypeID { get; set; }

        [DataMember]
        public string Salutation { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string MiddleName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string OrganisationName { get; set; }

        [DataMember]
        public string OrganisationNumber { get; set; }

        [DataMember]
        public string OrganisationType { get; set; }

        [DataMember]
        public string PreferredName { get; set; }

        [DataMember]
        public string BSBCode { get; set; }

        [DataMember]
        public string AccountNumber { get; set; }

        [DataMember]
        public string AccountName { get; set; }

        [DataMember]
        public string FinancialInstitution { get; set; }

        [DataMember]
        public long? PreferredPaymentMethod { get; set; }

        /// <summary>
        /// PrimaryAssociateID pairs with PrimaryAssociate, which is itself an Entity.
        /// </summary>
        [DataMember]
        public long? PrimaryAssociateID { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }
        
        [DataMember]
        public DateTime LastUpdatedOn { get; set; }
        
        [DataMember]
        public string LastUpdatedBy { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        [DataMember]
        public long? UserID { get; set; }

        [DataMember]
        public string Initials { get; set; }

        [DataMember]
        public string EntityNumber { get; set; }

        [DataMember]
        public string ExternalID { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        [DataMember]
        public string SortName { get; set; }

        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public string PrimaryAddress { get; set; }

        [DataMember]
        public string PrimaryContact { get; set; }

        [DataMember]
        public string PrimaryEmail { get; set; }

        [DataMember]
        public Guid? ACLGuid { get; set; }

        [DataMember]
        public virtual ObservableSet<Address> Addresses { get; set; }

        public virtual ObservableSet<ChequeRequisition> ChequeRequisitions { get; set; }

        public virtual ObservableSet<ClientAssociate> ClientAssociates { get; set; }

        public virtual ObservableSet<Client> Clients { get; set; }

        [DataMember]
        public virtual ObservableSet<Contact> Contacts { get; set; }

        public virtual ObservableSet<Employee> Employees { get; set; }

        public virtual ObservableSet<EntityAssociation> EntityAssociations { get; set; }

        public virtual ObservableSet<Invoice> Invoices { get; set; }

        public virtual ObservableSet<EntityAssociation> InwardAssociations { get; set; }

        public virtual ObservableSet<MatterAssociate> MatterAssociates { get; set; }

        public virtual Entity PrimaryAssociate { get; set; }

        public virtual ObservableSet<Supplier> Suppliers { get; set; }

        public virtual ObservableSet<Transaction> Transactions { get; set; }

        public virtual User User { get; set; }

        public virtual ObservableSet<Lodgement> Lodgements { get; set; }

        public virtual ResourceACL ACL { get; set; }

        #endregion
    }
}
