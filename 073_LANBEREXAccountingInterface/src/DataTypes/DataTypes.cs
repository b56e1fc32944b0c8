/*
 * Defines the serializable data contracts the accounting interface exchanges: bank feed lines with
 * their matching, posting and results, billing plans and stages, budget, referrer and cashbook
 * report criteria and rows, and reference data such as countries, cost centres and OLAP cube
 * layouts. Nearly every type is a plain property bag. DataContractSerializer writes and reads only
 * the properties marked [DataMember]. Members without that attribute, such as the computed totals
 * and the cube layout ACL, stay with whoever holds the object. The bank feed types are tied
 * together by BankTransactionID, which links a line to its candidate matches, its existing matches
 * and its posting result.
 */
using LANBEREX.Accounting.Interface.Constants;
using System;
using System.Collections.Generic;
using LANBEREX.Infrastructure.Library;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    #region Bank Feed

    #region post
    
    /// <summary>
    /// One bank feed line as sent for matching or posting; its BankTransactionID is the key that
    /// the match and result types repeat, so a caller can pair each answer with its line.
    /// </summary>
    [DataContract]
    public class BankFeedTransactionData
    {
        [DataMember]
        public Guid BankTransactionID { get; set; }

        /// <summary>
        /// Nullable, unlike the AccountID in BankFeedJournalSpec, so a line can be sent without an
        /// account ID set.
        /// </summary>
        [DataMember]
        public long? AccountID { get; set; }

        [DataMember]
        public string BankCode { get; set; }
        
        [DataMember]
        public string AccountNumber { get; set; }
        
        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// Type is the enum from the interface constants, while BankTransactionType below is free
        /// text; the two are carried independently and neither is derived from the other.
        /// </summary>
        [DataMember]
        public TransactionType Type { get; set; }

        [DataMember]
        public string Reference { get; set; }

        [DataMember]
        public string BankTransactionType { get; set; }

        [DataMember]
        public string OtherEntityName { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public PaymentMethodType PaymentMethodType { get; set; }

        [DataMember]
        public string PaymentReference { get; set; }

        [DataMember]
        public int ClearsInDays { get; set; }

        /// <summary>
        /// PostAsNew and CompareDate are nullable, so a value that was never sent stays distinct
        /// from an explicit false for whatever reads them.
        /// </summary>
        [DataMember]
        public bool? PostAsNew { get; set; }
        
        [DataMember]
        public bool? CompareDate { get; set; }
        
        /// <summary>
        /// An array absent from the payload deserializes as null, not empty, so readers must allow
        /// for a missing label list.
        /// </summary>
        [DataMember]
        public long[] LabelIds { get; set; }

        [DataMember]
        public long? AllocationAccountID { get; set; }

        [DataMember]
        public long? UnmatchedID { get; set; }

        [DataMember]
        public bool IsMatched { get; set; }
    }

    /// <summary>
    /// Links a bank transaction to a division, journal and account; its IDs are not nullable, so a
    /// value missing from the payload arrives as 0 rather than null.
    /// </summary>
    [DataContract]
    public class BankFeedJournalSpec
    {
        [DataMember]
        public Guid BankTransactionID { get; set; }
        
        [DataMember]
        public long DivisionID { get; set; }

        [DataMember]
        public long JournalID { get; set; }
        
        [DataMember]
        public long AccountID { get; set; }

    }

    /// <summary>
    /// Every member is optional: the dates and decimal are nullable and FilePath may be null, so
    /// whatever consumes these arguments has to handle each one being absent.
    /// </summary>
    [DataContract]
    public class BankFeedGetTransactionsArgs
    {
        [DataMember]
        public DateTime? FromDate { get; set; }

        [DataMember]
        public string FilePath { get; set; }

        [DataMember]
        public decimal? DecimalVariable { get; set; }

        [DataMember]
        public DateTime? DateVariable { get; set; }
    }

    /// <summary>
    /// Proposed allocation targets for a bank transaction that has no posting yet; each candidate
    /// carries its own Confidence score.
    /// </summary>
    [DataContract]
    public class BankFeedNewPostingMatch
    {
        [DataMember]
        public Guid BankTransactionID { get; set; }
        
        [DataMember]
        public IList<BankFeedAllocationTarget> Candidates { get; set; }
    }

    /// <summary>
    /// Extends AllocationTarget with a confidence score, the target kind, a division and an
    /// optional allocation account; BankFeedNewPostingMatch lists these as its candidates.
    /// </summary>
    [DataContract]
    public class BankFeedAllocationTarget : AllocationTarget
    {
        [DataMember]
        public int Confidence { get; set; }
        
        [DataMember]
        public BankFeedAllocationTargetType TargetType { get; set; }
        
        
        [DataMember]
        public long DivisionID { get; set; }
        
        [DataMember]
        public long? AllocationAccountID { get; set; }
    }

    /// <summary>
    /// Journal entries already in the ledger that are offered as matches for one bank transaction,
    /// each with its own Confidence and payment reference.
    /// </summary>
    [DataContract]
    public class BankFeedExistingMatch
    {
        [DataMember]
        public Guid BankTransactionID { get; set; }
        
        [DataMember]
        public IList<BankFeedMatchedJournalEntry> JournalEntries { get; set; }
    }

    [DataContract]
    public class BankFeedMatchedJournalEntry
    {
        [DataMember]
        public int Confidence { get; set; }
        
        [DataMember]
        public string PaymentRef { get; set; }
        
        [DataMember]
        public long JournalEntryID { get; set; }
    }

    /// <summary>
    /// Successful is reported separately from UnmatchedEntries, so an empty or null list alone does
    /// not show whether the call worked.
    /// </summary>
    [DataContract]
    public class BankFeedUnmatchedDataResult
    {
        [DataMember]
        public bool Successful { get; set; }
        
        [DataMember]
        public IList<BankFeedTransactionData> UnmatchedEntries { get; set; }
    }

    /// <summary>
    /// Unlike its neighbours it has no [DataContract] attribute and no parameterless constructor;
    /// it bundles transaction lines with view settings and is built in a single constructor call.
    /// </summary>
    public class BankFeedTxDataViewDTO
    {
        /// <summary>
        /// Stores the arguments as given without enumerating the sequence, so a lazy LINQ query
        /// passed in runs again each time TransactionData is enumerated.
        /// </summary>
        public BankFeedTxDataViewDTO(IEnumerable<BankFeedTransactionData> transactionDatata, bool sideBySideReconciliation, long? journalId, long? accountId, bool readerHasAccountCodes)
        {
            TransactionData = transactionDatata;
            SideBySideReconcilation = sideBySideReconciliation;
            JournalId = journalId;
            AccountId = accountId;
            ReaderHasAccountCodes = readerHasAccountCodes;
        }
        
        public IEnumerable<BankFeedTransactionData> TransactionData { get; set; }
        /// <summary>
        /// Declared bool?, but the constructor always assigns a non-null value; it becomes null
        /// only if a caller sets it so afterwards.
        /// </summary>
        public bool? SideBySideReconcilation { get; set; }
        public long? JournalId { get; set; }
        public long? AccountId { get; set; }
        public bool ReaderHasAccountCodes { get; set; }      
    }
    
    /// <summary>
    /// Pairs a bank line with what it is posted against: an existing JournalEntryID, a
    /// LodgementUpdate or a NewPosting event. The type itself requires none of them, so the
    /// consumer decides which one applies.
    /// </summary>
    [DataContract]
    public class BankFeedTransactionPosting
    {
        [DataMember]
        public BankFeedTransactionData BankTransaction { get; set; }
        
        [DataMember]
        public long? JournalEntryID { get; set; }
        
        [DataMember]
        public LodgementUpdate Lodgement { get; set; }

        [DataMember]
        public AccountingEvent NewPosting { get; set; }
    }

    /// <summary>
    /// One result per bank transaction, keyed by BankTransactionID; Fault carries the
    /// AccountingFault reported for that line.
    /// </summary>
    [DataContract]
    public class BankFeedTransactionPostingResult
    {
        [DataMember]
        public Guid BankTransactionID { get; set; }
        
        [DataMember]
        public Exceptions.AccountingFault Fault { get; set; }
    }
    
    #endregion post
    #endregion Bank Feed
    
    /// <summary>
    /// Stages is created both in the constructor and in OnDeserializing because
    /// DataContractSerializer does not run constructors; without the hook, a payload lacking Stages
    /// would leave it null instead of empty.
    /// </summary>
    [DataContract]
    public class BillingPlanData
    {
        public BillingPlanData()
        {
            Initialise();
        }

        void Initialise()
        {
            Stages = new List<BillingPlanStage>();
        }

        /// <summary>
        /// Runs before any member is read, so a Stages list present in the payload replaces the
        /// empty one created here.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        [DataMember]
        public IList<BillingPlanStage> Stages { get; set; }

        [DataMember]
        public BillingPlan BillingPlan { get; set; }
    }
    
    /// <summary>
    /// Follows the same pattern as BillingPlanData: Tasks starts as an empty list on construction
    /// and again before deserialization, so it is null only if a caller or the payload sets it to
    /// null.
    /// </summary>
    [DataContract]
    public class MatterBillingStageData
    {
        public MatterBillingStageData()
        {
            Initialize();
        }

        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            Initialize();
        }

        void Initialize()
        {
            Tasks = new List<MatterBillingStage>();
        }

        [DataMember]
        public IList<MatterBillingStage> Tasks { get; set; }

        [DataMember]
        public MatterBillingStage BillingStage { get; set; }
    }
    
    /// <summary>
    /// FinancialYearStart is a DateTime here, while BudgetsOverviewReportCriteria asks for it as an
    /// int; Rows is not initialised and can be null.
    /// </summary>
    [DataContract]
    public class BudgetsOverviewReportData
    {
        [DataMember]
        public DateTime FinancialYearStart { get; set; }

        [DataMember]
        public IList<BudgetsOverviewReportDataRow> Rows { get; set; }
    }

    /// <summary>
    /// One budget line per fee earner and budget type, with twelve monthly columns; Total is a
    /// separate stored value that this type does not compute from the months.
    /// </summary>
    [DataContract]
    public class BudgetsOverviewReportDataRow
    {
        [DataMember]
        public long FeeEarnerID { get; set; }

        [DataMember]
        public string FeeEarnerName { get; set; }

        [DataMember]
        public string DepartmentName { get; set; }

        [DataMember]
        public string BudgetType { get; set; }

        [DataMember]
        public decimal Total { get; set; }

        [DataMember]
        public decimal Month01 { get; set; }
        
        [DataMember]
        public decimal Month02 { get; set; }
        
        [DataMember]
        public decimal Month03 { get; set; }
        
        [DataMember]
        public decimal Month04 { get; set; }
        
        [DataMember]
        public decimal Month05 { get; set; }
        
        [DataMember]
        public decimal Month06 { get; set; }
        
        [DataMember]
        public decimal Month07 { get; set; }
        
        [DataMember]
        public decimal Month08 { get; set; }
        
        [DataMember]
        public decimal Month09 { get; set; }
        
        [DataMember]
        public decimal Month10 { get; set; }
        
        [DataMember]
        public decimal Month11 { get; set; }
        
        [DataMember]
        public decimal Month12 { get; set; }
    }

    [DataContract]
    public class BudgetsOverviewReportCriteria
    {
        [DataMember]
        public int FinancialYearStart { get; set; }
    }

    /// <summary>
    /// Result of the referrer report; its filter fields mirror ReferrerReportCriteria, with names
    /// in place of the division, client and fee earner IDs.
    /// </summary>
    [DataContract]
    public class ReferrerReportData
    {
        [DataMember]
        public Range<DateTime?> ActivityPeriod { get; set; }

        [DataMember]
        public string DivisionName { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string FeeEarnerName { get; set; }

        [DataMember]
        public Range<string> ClientIntroductionPeriod { get; set; }

        [DataMember]
        public bool? OnlyShowClientsAttractingBonus { get; set; }

        [DataMember]
        public int? MatterOpenWindowInDays { get; set; }

        [DataMember]
        public Range<DateTime>? MatterOpenedPeriod { get; set; }

        [DataMember]
        public List<BusinessIntroducedReportDataRow> Rows { get; set; }

        /// <summary>
        /// Not a data member, so it is recomputed wherever it is read. Rows are grouped by
        /// MarketingSource and the largest MarketingSourceNewMatters in each group is summed, which
        /// counts each source once even when several rows repeat its figure. For example, rows A=3,
        /// A=3, B=2 give 3 + 2 = 5, not 8. An empty Rows gives 0, and a null Rows throws.
        /// </summary>
        public int TotalNewMatters 
        {

            get
            {
                return Rows.GroupBy(r => r.MarketingSource).Sum(gp => gp.Max(r => r.MarketingSourceNewMatters));
            }
        }

        [DataMember]
        public string GroupByDescription { get; set; }
    }

    /// <summary>
    /// One matter row of the referrer report; MarketingSourceNewMatters is a per-source figure that
    /// TotalNewMatters takes once per source, not once per row.
    /// </summary>
    [DataContract]
    public class BusinessIntroducedReportDataRow
    {
        [DataMember]
        public long FeeEarnerID { get; set; }

        [DataMember]
        public string FeeEarnerName { get; set; }

        [DataMember]
        public string Department { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public DateTime? ClientOpenDate { get; set; }

        [DataMember]
        public string MarketingSource { get; set; }

        [DataMember]
        public int MarketingSourceNewMatters { get; set; }

        [DataMember]
        public bool AttractsBonus { get; set; }

        [DataMember]
        public long MatterID { get; set; }
        
        [DataMember]
        public string MatterNumber { get; set; }
        
        [DataMember]
        public string MatterTitle { get; set; }
        
        [DataMember]
        public DateTime MatterOpenDate { get; set; }

        [DataMember]
        public string MatterCategory { get; set; }

        [DataMember]
        public decimal Fees { get; set; }

        [DataMember]
        public decimal Collection { get; set; }

        [DataMember]
        public decimal Debtors { get; set; }

        [DataMember]
        public decimal ChargeableAmount { get; set; }

        [DataMember]
        public bool? ClientAttractsIntroductionBonus { get; set; }

        [DataMember]
        public DateTime MatterInstructionDate { get; set; }

        [DataMember]
        public DateTime ClientOpenedOn { get; set; }
    }
    
    /// <summary>
    /// OnlyShowClientsAttractingBonus is a plain bool here but bool? in ReferrerReportData;
    /// MatterOpenedWithinDays and MatterOpenedPeriod both limit when matters were opened, and each
    /// is optional.
    /// </summary>
    [DataContract]
    public class ReferrerReportCriteria
    {
        [DataMember]
        public Range<DateTime?> ActivityPeriod { get; set; }

        [DataMember]
        public long? DivisionID { get; set; }

        [DataMember]
        public long? ClientID { get; set; }

        [DataMember]
        public long? FeeEarnerID { get; set; }

        [DataMember]
        public Range<DateTime?>? ClientOpenPeriod { get; set; }

        [DataMember]
        public bool OnlyShowClientsAttractingBonus { get; set; }

        [DataMember]
        public int? MatterOpenedWithinDays { get; set; }
        
        [DataMember]
        public Range<DateTime>? MatterOpenedPeriod { get; set; }

        [DataMember]
        public ReferrerReportGrouping Grouping { get; set; }
    }

    /// <summary>
    /// Selects one journal and account over Period; AnalyseReceipts and AnalysePayments are
    /// independent flags, not one choice between two options.
    /// </summary>
    [DataContract]
    public class CashbookAnalysisCriteria
    {
        [DataMember]
        public long JournalID { get; set; }

        [DataMember]
        public long AccountID { get; set; }

        [DataMember]
        public Range<DateTime> Period { get; set; }

        [DataMember]
        public bool AnalyseReceipts { get; set; }

        [DataMember]
        public bool AnalysePayments { get; set; }
    }

    /// <summary>
    /// Receipts, BankedReceipts and Payments are separate row lists, and TotalReceipts and
    /// TotalPayments are carried as stored values rather than computed from those lists.
    /// </summary>
    [DataContract]
    public class CashbookAnalysisReportData
    {
        [DataMember]
        public string JournalName { get; set; }

        [DataMember]
        public string AccountCode { get; set; }

        [DataMember]
        public string AccountName { get; set; }

        [DataMember]
        public DateTime PeriodStart { get; set; }

        [DataMember]
        public DateTime PeriodEnd { get; set; }

        [DataMember]
        public IList<CashbookAnalysisReportRow> Receipts { get; set; }

        [DataMember]
        public IList<CashbookAnalysisReportRow> BankedReceipts { get; set; }

        [DataMember]
        public IList<CashbookAnalysisReportRow> Payments { get; set; }

        [DataMember]
        public decimal TotalReceipts { get; set; }

        [DataMember]
        public decimal TotalPayments { get; set; }
    }

    /// <summary>
    /// Allocations and JournalEntries share the CashbookTransactionAllocation type, so both kinds
    /// of detail line have the same shape under a row.
    /// </summary>
    [DataContract]
    public class CashbookAnalysisReportRow
    {
        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public DateTime TransactionDate { get; set; }

        [DataMember]
        public string OtherEntityName { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public IList<CashbookTransactionAllocation> Allocations { get; set; }

        [DataMember]
        public IList<CashbookTransactionAllocation> JournalEntries { get; set; }
    }

    [DataContract]
    public class CashbookTransactionAllocation
    {
        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public decimal Tax { get; set; }

        /// <summary>
        /// Not serialized; it is recomputed from the two data members on each read, so Amount 100
        /// and Tax 20 give 120.
        /// </summary>
        public decimal Total
        {
            get { return Amount + Tax; }
        }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public long? MatterID { get; set; }

        [DataMember]
        public string MatterNumber { get; set; }

        [DataMember]
        public string MatterTitle { get; set; }

        [DataMember]
        public string ResponsiblePerson { get; set; }

        [DataMember]
        public string ActingPerson { get; set; }

        [DataMember]
        public long AccountID { get; set; }

        [DataMember]
        public string AccountCode { get; set; }

        [DataMember]
        public string AccountName { get; set; }

        [DataMember]
        public long? TaxCode { get; set; }

        [DataMember]
        public string TaxCodeName { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public long FeeEarnerID { get; set; }

        [DataMember]
        public string FeeEarner { get; set; }

        [DataMember]
        public long InvoiceID { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// The Fees, Disbursements and CostRecovery amounts and their tax are separate data
        /// members, and Total above does not include any of them.
        /// </summary>
        [DataMember]
        public decimal Fees { get; set; }

        [DataMember]
        public decimal FeesTax { get; set; }

        [DataMember]
        public decimal Disbursements { get; set; }

        [DataMember]
        public decimal DisbursementsTax { get; set; }

        [DataMember]
        public decimal CostRecovery { get; set; }

        [DataMember]
        public decimal CostRecoveryTax { get; set; }
    }
    
    /// <summary>
    /// Carries the display details for a cheque requisition notification alongside the
    /// requisition's ID.
    /// </summary>
    [DataContract]
    public class ChequeRequisitionNotificationState 
    {
        [DataMember]
        public long ChequeRequisitionID { get; set; }

        [DataMember]
        public string MatterNumber { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string ActionedBy { get; set; }
    }
    
    [DataContract]
    public class ControlledMoneyLedgerUpdateData
    {
        [DataMember]
        public ControlledMoneyLedger ControlledMoneyLedger { get; set; }

        [DataMember]
        public Account Account { get; set; }
    }
    
    [DataContract]
    public class CostCentreCriteria
    {
        [DataMember]
        public bool ShowDeleted { get; set; }
    }
    
    [DataContract]
    public class CostingsCriteria
    {
        [DataMember]
        public DateTime? EffectiveBefore { get; set; }
    }
    
    [DataContract]
    public class CountryAggregate
    {
        [DataMember]
        public string EnglishName { get; set; }

        [DataMember]
        public string Code { get; set; }
    }

    [DataContract]
    public class CountryData
    {
        [DataMember]
        public List<CountryAggregate> Countries { get; set; }
    }
    
    /// <summary>
    /// Every member, OlapConnectionString included, is a data member and goes wherever the object
    /// is serialized.
    /// </summary>
    [DataContract]
    public class CubeDataSetInfo
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string OlapConnectionString { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }
    }

    /// <summary>
    /// Metadata for a saved cube layout that takes part in access control; ACLGuid is serialized
    /// but the ACL object is not, so after deserialization ACL is null until it is set again.
    /// </summary>
    [DataContract]
    public class CubeLayoutInfo : IAccessControlledResource
    {
        [DataMember]
        public long CubeLayoutID { get; set; }
        [DataMember]
        public Guid UniqueID { get; set; }
        [DataMember] 
        public Guid? ACLGuid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string CubeName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public DateTime LastUpdatedOn { get; set; }

        public override string ToString()
        {
            return Name;
        }

        #region Implementation of IAccessControlledResource

        /// <summary>
        /// Goes through ToString, so it returns the layout Name and would follow any override of
        /// ToString in a derived type.
        /// </summary>
        public string ResourceName
        {
            get { return ToString(); }
        }
        public ResourceACL ACL { get; set; }

        #endregion
    }

    /// <summary>
    /// Adds the layout's raw bytes to CubeLayoutInfo; a derived data contract also serializes its
    /// base members, so Data travels together with the full metadata.
    /// </summary>
    [DataContract]
    public class CubeLayoutData : CubeLayoutInfo
    {
        [DataMember]
        public byte[] Data { get; set; }
    }
    
    
}
