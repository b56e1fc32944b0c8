/*
 * Holds a division's identity, audit columns and navigation collections, and names it for display
 * and for access control. The constructor and deserialization both run Initialise, so the
 * collections start as empty sets; of them only JournalEntries is a data member.
 * _AccountingDivision gives single-item access to AccountingDivisions without being mapped to a
 * column.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class Division : EntityBase, IAccessControlledResource
    {
        /// <summary>
        /// The getter returns null when AccountingDivisions is empty and throws
        /// InvalidOperationException if it holds more than one. The setter passes a one-element
        /// array holding value, null included, to Assign.
        /// </summary>
        [NotMapped]
        public AccountingDivision _AccountingDivision {
            get
            {
                return this.AccountingDivisions.SingleOrDefault();
            }
            set
            {
                this.AccountingDivisions.Assign(new [] { value });
            }
        }

        /// <summary>
        /// Identifies by ID only, e.g. Division[42].
        /// </summary>
        public override string ToString()
        {
            return string.Format("Division[{0}]", DivisionID);
        }

        /// <summary>
        /// Explicit interface member, so it is reachable only through IAccessControlledResource. A
        /// null DivisionName shows as "Division -".
        /// </summary>
        string IAccessControlledResource.ResourceName
        {
            get { return string.Format("Division {0}", DivisionName ?? "-"); }
        }

        #region Constructor

        public Division() 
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
            // DataContractSerializer skips constructors, so this keeps the collections non-null
            // after deserialization.
            Initialise();
        }

        /// <summary>
        /// Initialise the object
        /// </summary>
        private void Initialise()
        {
            this.AccountingDivisions = new ObservableSet<AccountingDivision>();
            this.ChequeRequisitions = new ObservableSet<ChequeRequisition>();
            this.Clients = new ObservableSet<Client>();
            this.DisbursementSets = new ObservableSet<DisbursementSet>();
            this.Divisions = new ObservableSet<Division>();
            this.Matters = new ObservableSet<Matter>();
            this.JournalEntries = new ObservableSet<JournalEntry>();
        }

        #endregion

        #region Properties

        [DataMember]
        public long DivisionID { get; set; }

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
        public string DivisionName { get; set; }

        /// <summary>
        /// ParentDivisionID pairs with the ParentDivision navigation property below.
        /// </summary>
        [DataMember]
        public long? ParentDivisionID { get; set; }

        [DataMember]
        public Guid? ACLGuid { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }


        [DataMember]
        public virtual ObservableSet<JournalEntry> JournalEntries { get; set; }

        public virtual ObservableSet<AccountingDivision> AccountingDivisions { get; set; }

        public virtual ResourceACL ACL { get; set; }

        public virtual ObservableSet<ChequeRequisition> ChequeRequisitions { get; set; }

        public virtual ObservableSet<Client> Clients { get; set; }

        public virtual ObservableSet<DisbursementSet> DisbursementSets { get; set; }

        public virtual ObservableSet<Division> Divisions { get; set; }

        public virtual ObservableSet<Matter> Matters { get; set; }

        public virtual Division ParentDivision { get; set; }

        #endregion
    }
}
