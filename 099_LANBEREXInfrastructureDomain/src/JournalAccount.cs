/*
 * Serializable assignment of an account to a journal, with an account type code, a control flag,
 * and optional links to a tax code definition, another journal, an employee, a supplier and an
 * accounting division. Only the ID fields are data members, and the navigation properties,
 * including the second Journal1 reference, are not serialized. ToString formats AccountID and
 * AccountType into a short label.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract(Name = "JournalAccount")]
    public class JournalAccount : EntityBase
    {
        public JournalAccount()
        {
            Initialise();
        }

        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }

        [DataMember]
        public long JournalAccountID { get; set; }
        [DataMember]
        public long JournalID { get; set; }
        [DataMember]
        public long AccountID { get; set; }
        [DataMember]
        public System.DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public System.DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public short AccountType { get; set; }
        /// <summary>
        /// Each optional link below is a nullable ID paired with a navigation property, and only
        /// the ID crosses serialization.
        /// </summary>
        [DataMember]
        public Nullable<long> TaxCodeDefinitionID { get; set; }
        [DataMember]
        public bool IsControl { get; set; }
        [DataMember]
        public Nullable<long> OtherJournalID { get; set; }
        [DataMember]
        public System.Guid UniqueID { get; set; }
        [DataMember]
        public Nullable<long> EmployeeID { get; set; }
        [DataMember]
        public Nullable<long> SupplierID { get; set; }
        [DataMember]
        public Nullable<long> AccountingDivisionID { get; set; }
    
        public virtual Account Account { get; set; }
        public virtual AccountingDivision AccountingDivision { get; set; }
        public virtual Employee Employee { get; set; }
        public virtual Journal Journal { get; set; }
        /// <summary>
        /// A second Journal reference; like the other navigation properties it is not a data member
        /// and is null after deserialization.
        /// </summary>
        public virtual Journal Journal1 { get; set; }
        public virtual Supplier Supplier { get; set; }
        public virtual TaxCodeDefinition TaxCodeDefinition { get; set; }
        /// <summary>
        /// Formats only two scalar fields, so it also works on deserialized objects whose
        /// navigation properties are null; for example, AccountID 42 with AccountType 3 gives
        /// "JournalAccount 42:3".
        /// </summary>
        public override string ToString()
        {
            return string.Format("JournalAccount {0}:{1}", AccountID, AccountType);
        }
    }
}
