/*
 * Entity tying a matter to its office, trust, disbursement and optional trust interest ledgers,
 * together with billing, estimate and audit columns. Every scalar is a data member while the
 * navigation properties are not, so serialized copies carry only the foreign key values.
 * Implementing IFiresValidationEvent makes BaseDbContext.ValidateEntity raise an entity-validated
 * event whenever an instance is added, modified or deleted. The constructor and the
 * deserialization hook both call Initialise, so the two collections exist either way.
 */
using LANBEREX.Infrastructure.Interface;
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class AccountingMatter : EntityBase, IFiresValidationEvent
    {
        public AccountingMatter()
        {
            Initialise();
        }

        /// <summary>
        /// Runs before DataContractSerializer fills members. Since no constructor runs then, this
        /// is what keeps ChequeRequisitions and ControlledMoneyLedgers non-null after
        /// deserialization.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            ChequeRequisitions = new ObservableSet<ChequeRequisition>();
            ControlledMoneyLedgers = new ObservableSet<ControlledMoneyLedger>();
        }

        [DataMember]
        public long AccountingMatterID { get; set; }
        [DataMember]
        public long MatterID { get; set; }
        /// <summary>
        /// The office, trust and disbursement ledger IDs are non-nullable, so each instance holds a
        /// value for every one of them (0 if never set). Only the trust interest ledger is
        /// optional.
        /// </summary>
        [DataMember]
        public long OfficeLedgerID { get; set; }
        [DataMember]
        public long TrustLedgerID { get; set; }
        [DataMember]
        public long DisbursementLedgerID { get; set; }
        [DataMember]
        public long? TrustInterestLedgerID { get; set; }
        [DataMember]
        public decimal? FeesEstimate { get; set; }
        [DataMember]
        public decimal? DisbursementsEstimate { get; set; }
        [DataMember]
        public decimal? AnticipatedTrustDeposit { get; set; }
        [DataMember]
        public byte[] Timestamp { get; set; }
        /// <summary>
        /// BaseDbContext.ValidateEntity overwrites CreatedOn and CreatedBy on insert, and the two
        /// LastUpdated members on insert, update or delete. Values set here before saving are
        /// therefore replaced.
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public decimal? ProtectedTrustAmount { get; set; }
        [DataMember]
        public long? DebtorPlanID { get; set; }
        [DataMember]
        public long? RateSetID { get; set; }
        [DataMember]
        public long? BillingRateSetID { get; set; }
        [DataMember]
        public System.Guid UniqueID { get; set; }
        [DataMember]
        public long? CostCentreID { get; set; }
        [DataMember]
        public Guid? InvoiceTemplateID { get; set; }
        [DataMember]
        public bool? TrustInterestApplicable { get; set; }
        [DataMember]
        public long? DiscountID { get; set; }
        [DataMember]
        public string BillingEntityContact { get; set; }
        [DataMember]
        public long? BillingPlanID { get; set; }
        [DataMember]
        public string EmailNotificationRecipients { get; set; }
        [DataMember]
        public long? SpecifiedEmailRecipientEntityID { get; set; }
        [DataMember]
        public long? AutoBillingScheduleID { get; set; }

        public virtual ObservableSet<ChequeRequisition> ChequeRequisitions { get; set; }
        public virtual ObservableSet<ControlledMoneyLedger> ControlledMoneyLedgers { get; set; }
        public virtual CostCentre CostCentre { get; set; }
        public virtual DebtorPlan DebtorPlan { get; set; }
        public virtual Ledger DisbursementLedger { get; set; }
        public virtual Matter Matter { get; set; }
        public virtual Ledger OfficeLedger { get; set; }
        public virtual Ledger TrustLedger { get; set; }
        public virtual Ledger TrustInterestLedger { get; set; }
        public virtual BillingPlan BillingPlan { get; set; }
        public virtual Discount Discount { get; set; }
    }
}
