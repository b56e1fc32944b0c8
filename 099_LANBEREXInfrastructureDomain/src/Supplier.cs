/*
 * Supplier is a data-contract entity for a supplier record: bank details, payment and tax
 * settings, reference fields, flags, audit fields and five collections of related records.
 * Initialise, run by the constructor and by the OnDeserializing hook, gives all five sets empty
 * instances; as the serializer skips constructors, the hook is what keeps them non-null on the
 * receiving side. The scalar IDs and all five collections are DataMembers, while the Entity and
 * Ledger references are not, so those two arrive null after a round trip.
 */
#region --- Using ---
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;


#endregion

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class Supplier : EntityBase
    {
        #region Constructor
        public Supplier()
        {
            Initialise();
        }


        #region IDeserializationCallback members

        [OnDeserializing()]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            // Initialise Collections
            Disbursements = new ObservableSet<Disbursement>();
            DisbursementSets = new ObservableSet<DisbursementSet>();
            JournalAccounts = new ObservableSet<JournalAccount>();
            SupplierPropertyValues = new ObservableSet<SupplierPropertyValue>();
            ChequeRequisitions = new ObservableSet<ChequeRequisition>();
        }
        #endregion
        #endregion

        #region --- Persisted Properties ---
        [DataMember]
        public long SupplierID { get; set; }
        [DataMember]
        public long EntityID { get; set; }
        [DataMember]
        public long SupplierLedgerID { get; set; }
        [DataMember]
        public string BSBCode { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string AccountName { get; set; }
        [DataMember]
        public string FinancialInstitution { get; set; }
        /// <summary>
        /// A nullable long that this class gives no meaning, so null stands for no preferred method
        /// being set.
        /// </summary>
        [DataMember]
        public long? PreferredPaymentMethod { get; set; }
        [DataMember]
        public string Notes { get; set; }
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
        /// <summary>
        /// Only a flag; nothing here removes the supplier or its related collections when it is
        /// true.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string ExternalID { get; set; }
        /// <summary>
        /// Like PreferredPaymentMethod, a nullable long interpreted elsewhere, if at all.
        /// </summary>
        [DataMember]
        public long? DefaultTaxCode { get; set; }
        [DataMember]
        public string TaxFileNumber { get; set; }
        [DataMember]
        public string BusinessType { get; set; }
        [DataMember]
        public Guid UniqueID { get; set; }
        /// <summary>
        /// Nullable, so a supplier can have no credit term at all, which differs from a term of
        /// zero days.
        /// </summary>
        [DataMember]
        public long? CreditTermsDays { get; set; }
        [DataMember]
        public bool EnableRemittanceAdviceEmails { get; set; }

        /// <summary>
        /// Serialized with the supplier, so sending one supplier also sends every disbursement,
        /// disbursement set, cheque requisition, journal account and property value it holds.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<Disbursement> Disbursements { get; set; }

        [DataMember]
        public virtual ObservableSet<DisbursementSet> DisbursementSets { get; set; }
        [DataMember]
        public virtual ObservableSet<ChequeRequisition> ChequeRequisitions { get; set; }
        public virtual Entity Entity { get; set; }

        [DataMember]
        public virtual ObservableSet<JournalAccount> JournalAccounts { get; set; }
        public virtual Ledger Ledger { get; set; }

        [DataMember]
        public virtual ObservableSet<SupplierPropertyValue> SupplierPropertyValues { get; set; }
        #endregion

    }
}
