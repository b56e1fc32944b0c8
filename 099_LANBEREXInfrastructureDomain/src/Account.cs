/*
 * Holds one ledger account as serialisable fields: names and codes, bank details, reconciliation
 * state, interest and maturity values, and audit fields. It also holds navigation properties to
 * many kinds of related records. The constructor and the OnDeserializing hook both run Initialise,
 * so every collection starts as an empty ObservableSet whether the object came from new or from
 * the data contract serializer. Only members marked DataMember are written to the contract; the
 * category reference and all the collections are not.
 */
using System;
using Unity;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class Account : EntityBase
    {
        /// <summary>
        /// Runs Initialise, so a new account never exposes a null collection and callers can add to
        /// any set straight away.
        /// </summary>
        public Account()
        {
            Initialise();
        }

        /// <summary>
        /// DataContractSerializer builds objects without running constructors, so this hook, which
        /// runs before members are filled, is what creates the collections on deserialization. None
        /// of the collections is a DataMember, so without this hook they would stay null after a
        /// round trip.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        /// <summary>
        /// Assigns a fresh empty set to each of the thirteen collection properties and drops any
        /// earlier contents. It is called only from the constructor and the deserializing hook.
        /// </summary>
        private void Initialise()
        {
            // UnallocatedEntries and Lodgements are created here along with the other collections.
            AccountBudgets = new ObservableSet<AccountBudget>();
            ChequeRequisitions = new ObservableSet<ChequeRequisition>();
            ControlledMoneyLedgers = new ObservableSet<ControlledMoneyLedger>();
            DepositSlips = new ObservableSet<DepositSlip>();
            Disbursements = new ObservableSet<Disbursement>();
            JournalAccounts = new ObservableSet<JournalAccount>();
            JournalEntries = new ObservableSet<JournalEntry>();
            Payments = new ObservableSet<Payment>();
            PaymentSlips = new ObservableSet<PaymentSlip>();
            Reconciliations = new ObservableSet<Reconciliation>();
            UnallocatedEntries = new ObservableSet<UnallocatedEntry>();
            Lodgements = new ObservableSet<Lodgement>();
            LedgerEntries = new ObservableSet<LedgerEntry>();
        }


        [DataMember] public long AccountID {get; set;}
        [DataMember] public string AccountName {get; set;}
        /// <summary>
        /// This category key is serialized, but the matching AccountCategory navigation property is
        /// not, so after deserialization only the ID is known.
        /// </summary>
        [DataMember] public long AccountCategoryID {get; set;}
        /// <summary>
        /// Both reconciliation fields are nullable, so an account with no recorded reconciliation
        /// holds null rather than a default date or a zero balance.
        /// </summary>
        [DataMember] public DateTime? LastReconciledDate {get; set;}
        [DataMember] public decimal? LastReconciledBalance {get; set;}
        [DataMember] public long TaxCode {get; set;}
        [DataMember] public Guid AuditID {get; set;}
        /// <summary>
        /// An opaque byte array passed through serialization; this class neither reads nor compares
        /// it.
        /// </summary>
        [DataMember] public byte[] Timestamp {get; set;}
        [DataMember] public DateTime CreatedOn {get; set;}
        [DataMember] public String CreatedBy {get; set;}
        [DataMember] public DateTime LastUpdatedOn {get; set;}
        [DataMember] public String LastUpdatedBy {get; set;}
        [DataMember] public string BankName {get; set;}
        [DataMember] public string BankBSB {get; set;}
        [DataMember] public string BankAccountNumber {get; set;}
        [DataMember] public string BankAccountName {get; set;}
        [DataMember] public string EFTNumberSequence {get; set;}
        [DataMember] public bool IsSystem {get; set;}
        [DataMember] public string AccountCode {get; set;}
        [DataMember] public bool IsDeleted {get; set;}
        [DataMember] public string BankBranch {get; set;}
        [DataMember] public string Notes {get; set;}
        [DataMember] public bool IsLocked {get; set;}
        [DataMember] public bool WarnOnOverdraw {get; set;}
        [DataMember] public bool IsDefault {get; set;}
        [DataMember] public string ABAFinancialInstitution {get; set;}
        [DataMember] public string ABAUserPreferredSpecification {get; set;}
        [DataMember] public string ABAUserID {get; set;}
        [DataMember] public string Owner {get; set;}
        [DataMember] public string OwnerAddress {get; set;}
        [DataMember] public string BankAddress {get; set;}
        /// <summary>
        /// All the amount, date, duration and rate fields here are nullable, so accounts that don't
        /// use them leave them null. Duration and DurationUnit are separate numbers that this class
        /// never combines.
        /// </summary>
        [DataMember] public decimal? OriginalAmount {get; set;}
        [DataMember] public DateTime? MaturesOn {get; set;}
        [DataMember] public DateTime? DateOpened {get; set;}
        [DataMember] public DateTime? InterestPayableFrom {get; set;}
        [DataMember] public int? Duration {get; set;}
        [DataMember] public short? DurationUnit {get; set;}
        [DataMember] public string InterestPayablePeriod {get; set;}
        [DataMember] public decimal? InterestRate {get; set;}
        [DataMember] public string ExpiryAction {get; set;}
        [DataMember] public string TaxFileNumber {get; set;}
        [DataMember] public string Beneficiaries {get; set;}
        [DataMember] public Guid UniqueID {get; set;}
        [DataMember] public DateTime? LastImportedTo {get; set;}
        /// <summary>
        /// These navigation properties are virtual and have no DataMember attribute, so they are
        /// left out of the serialized form. After deserialization each collection is the empty set
        /// from Initialise, and AccountCategory is null.
        /// </summary>
        public virtual ObservableSet<AccountBudget> AccountBudgets { get; set; }
        public virtual AccountCategory AccountCategory { get; set; }
        public virtual ObservableSet<ChequeRequisition> ChequeRequisitions { get; set; }
        public virtual ObservableSet<ControlledMoneyLedger> ControlledMoneyLedgers { get; set; }
        public virtual ObservableSet<DepositSlip> DepositSlips { get; set; }
        public virtual ObservableSet<Disbursement> Disbursements { get; set; }
        public virtual ObservableSet<JournalAccount> JournalAccounts { get; set; }
        public virtual ObservableSet<JournalEntry> JournalEntries { get; set; }
        public virtual ObservableSet<Payment> Payments { get; set; }
        public virtual ObservableSet<PaymentSlip> PaymentSlips { get; set; }
        public virtual ObservableSet<Reconciliation> Reconciliations { get; set; }
        public virtual ObservableSet<UnallocatedEntry> UnallocatedEntries { get; set; }
        public virtual ObservableSet<Lodgement> Lodgements { get; set; }
        public virtual ObservableSet<LedgerEntry> LedgerEntries { get; set; }
	}
}
