/*
 * Defines the data-contract settings for the accounting module. AccountingConfig holds global
 * accounting options and owns the nested cost-centre settings, the debtor-notice settings and the
 * lists of division and invoice-template settings; UpgradeConfig is a separate group of flags that
 * AccountingConfig does not reference. The public constructor and the OnDeserializing callback
 * both run Initialize. As a result, an instance made in code or read back by the serializer starts
 * with non-null nested objects, 6 minutes per unit and 80 units per day, before any serialized
 * values replace them. Two kinds of setter check their input: MinutesPerUnit rejects values of
 * zero or below, and the two estimate warning thresholds accept only null or a value from 0 to 1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;

namespace LANBEREX.Accounting.Interface.Configuration
{
	/// <summary>
	/// Only members marked DataMember are written and read. Fields or properties without it keep
	/// whatever Initialize or the runtime gives them.
	/// </summary>
	[DataContract]
	public class AccountingConfig : BaseConfig
	{
		public AccountingConfig()
		{
			Initialize();
		}

		/// <summary>
		/// DataContractSerializer does not run the constructor, so this callback is what gives a
		/// deserialized instance its defaults. Members present in the stream then overwrite them,
		/// and members missing from an older stream keep these values.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext sc)
		{
			Initialize();
		}

		/// <summary>
		/// The one place defaults are set, shared by construction and deserialization, so a new
		/// default belongs here to reach both paths.
		/// </summary>
		private void Initialize()
		{
			// Lists start empty rather than null, so callers can enumerate or add without a null
			// check unless a stream later assigns null.
			Divisions = new List<AccountingDivisionConfig>();
			InvoiceTemplates = new List<InvoiceTemplateConfig>();
			CostCentre = new CostCentreConfig();
			DebtorNotice = new DebtorNoticeConfig();

			CostCentre.UseMatterCostCentres = false;

			// Goes through the checking setter. During deserialization the backing field is still
			// 0, so 6 differs from it and is stored.
			MinutesPerUnit = 6;
			UnitsPerDay = 80;
		}

		[DataMember]
		public DateTime FinancialYearStart { get; set; }

		[DataMember]
		public short? DashboardReportingOption { get; set; }

		[DataMember]
		public int UnitsPerDay { get; set; }

		[DataMember]
		public int PersonalChequeClearanceDays { get; set; }

		[DataMember]
		public int BankChequeClearanceDays { get; set; }

		[DataMember]
		public bool EnableChequeClearanceBehaviour { get; set; }

		[DataMember]
		public bool EnablePerAccountOverdrawCheckInMatterLedger { get; set; }

		[DataMember]
		public bool UsePrePrintedCheques { get; set; }

		[DataMember]
		public bool UseABAForEFTPayments { get; set; }
		[DataMember]
		public bool UseSelfBalancingABAFiles { get; set; }

		[DataMember]
		public bool UsePreCalculatedValues { get; set; }

		/// <summary>
		/// Marked obsolete but still a data member, so existing stored values keep round-tripping.
		/// </summary>
		[Obsolete("Cash/accrual calculations are on-the-fly")]
		[DataMember]
		public bool AccrualAccounting { get; set; }

		[Obsolete("Tax Rate Definition are user-definable now")]
		[DataMember]
		public decimal TaxRate { get; set; }

		[DataMember]
		public long? DefaultPaymentMethodID { get; set; }

		[DataMember]
		public string DefaultChequeFormPrintStage { get; set; }

		[DataMember]
		public short? DefaultChequeRequestApprover { get; set; }

		[DataMember]
		public Guid? DefaultChequeRequestApproverSID { get; set; }

		[DataMember]
		public long? DefaultTaxableCodeID { get; set; }

		[DataMember]
		public long? DefaultTaxFreeCodeID { get; set; }

		[DataMember]
		public bool DefaultBillingTaxCodeToSuppliers { get; set; }

		/// <summary>
		/// Allow user to specify whether client payment/receipt is permitted against closed reporting periods 
		/// in the client ledger (in case when client matter ledger is reconciled). 
		/// Related user menu action: "General accounting -> Reconciliation -> Mark Cleared to Reconciled (Matter Ledger)"
		/// or batch "LANBEREX.Accounting.Batches.MarkClearedAsReconciled_MatterLedger.exe".
		/// </summary>
		[DataMember]
		public bool AllowPostingToReconciledPeriod { get; set; }

		[DataMember]
		public bool AllowClosingMatterWithUnreconciledPayments { get; set; }

		[DataMember]
		public bool AllowAccountBudgetGroupingByDivisionAndCostCentre { get; set; }

		[DataMember]
		public bool OnlyRequestedApproverCanApproveRequest { get; set; }

		/// <summary>
		/// Not set by Initialize, so this is null unless assigned or read from a stream.
		/// </summary>
		[DataMember]
		public int[] AgingAnalysisAgeRanges { get; set; }

		[DataMember]
		public bool AllowInvesmentCMAReconciliation { get; set; }

		[DataMember]
		public bool AllowReceiptOfUnpaidDisbursementFromTrust { get; set; }

		[DataMember]
		public bool ReceiptDisbursementsAtNetOnly { get; set; }

		[DataMember]
		public bool PreventOfficeCreditBalances { get; set; }

		[DataMember]
		public bool PreventOverdrawnTrustAccount { get; set; }

		[DataMember]
		public bool PreventOverdrawnClientAccount { get; set; }

		[DataMember]
		public bool UseBillableDisbursementCompoundInterest { get; set; }

		[DataMember]
		public string CompoundInterestFrequency { get; set; }

		/// <remarks>
		/// PLEASE do not include in stringification.
		/// </remarks>
		private int _minutesPerUnit;

		[DataMember]
		public int MinutesPerUnit
		{
			get { return _minutesPerUnit; }
			// The validation runs only when the value changes. For example, changing 6 to 15
			// stores 15, then setting 0 throws and leaves 15 in place. Because the property itself
			// is the data member, a stored value of zero or below makes deserialization throw.
			set
			{
				// An assignment equal to the current value returns at once without validating it.
				if (_minutesPerUnit != value)
				{
					if (value <= 0)
					{
						throw new ArgumentException("MinutesPerUnit must be greater than 0");
					}

					_minutesPerUnit = value;
				}
			}
		}

		[DataMember]
		public double BillingStandardThreshold { get; set; }

		[DataMember]
		public int InvoiceDueInDays { get; set; }

		[DataMember]
		public bool CalculateTaxOnTotal { get; set; }

		[DataMember]
		public bool AllowDuplciateNumbersInNumberSequence { get; set; }

		[DataMember]
		public int? DashboardRefreshIntervalMins { get; set; }

		[DataMember]
		public bool NotifyResponsiblePersonOnBillCreated { get; set; }

		[DataMember]
		public bool NotifyActingPersonOnBillCreated { get; set; }

		[DataMember]
		public short FeeAllocationRecipient { get; set; }

		/// <summary>
		/// The private field, not the property, is the data member, so the serializer reads and
		/// writes it directly, and the range check below applies only to assignments made through
		/// the property.
		/// </summary>
		[DataMember]
		private double? feeEstimateWarnThreshold;
		
		public double? FeeEstimateWarnThreshold
		{
            get { return this.feeEstimateWarnThreshold; }
            set
            {
                // Null means no threshold and is always accepted. Otherwise both ends are
                // inclusive, so 0, 0.8 and 1 are stored, while 1.2 or -0.1 throws and keeps the
                // previous value.
                if (value != null && (value < 0 || value > 1))
                {
                    throw new ArgumentOutOfRangeException("value", value, "Accepted values are range from 0 to 1");
                }

                this.feeEstimateWarnThreshold = value;
            }
		}

		/// <summary>
		/// Serialized through the field as well, so the property check below is bypassed on read.
		/// </summary>
		[DataMember]
		private double? disbursementEstimateWarnThreshold;
		
		public double? DisbursementEstimateWarnThreshold
		{
            get { return this.disbursementEstimateWarnThreshold; }
            set
            {
                // Same rule as the fee threshold: null, or a fraction from 0 to 1 inclusive;
                // anything else throws before assignment.
                if (value != null && (value < 0 || value > 1))
                {
                    throw new ArgumentOutOfRangeException("value", value, "Accepted values are range from 0 to 1");
                }

                this.disbursementEstimateWarnThreshold = value;
            }
		}

		[DataMember]
		public bool SendFeeNotificationEmails { get; set; }

		[DataMember]
		public bool SendDisbursementNotificationEmails { get; set; }

		[DataMember]
		public bool SendToResponsiblePerson { get; set; }

		[DataMember]
		public bool SendToActivePerson { get; set; }

		[DataMember]
		public bool SendToClientPartner { get; set; }

		[DataMember]
		public Guid? SummaryScheduleID { get; set; }

		[DataMember]
		public Guid? DefaultInvoiceTemplate { get; set; }

		[DataMember]
		public bool IncludeMatterSummaryOnInvoice { get; set; }

		[DataMember]
		public bool AllowMultipleMatterDraftInvoices { get; set; }

		[DataMember]
		public bool FinaliseOnTodaysDateByDefault { get; set; }

		[DataMember]
		public BillingAllocationMethod BillingAllocationMethod { get; set; }

		[DataMember]
		public string LedesFirmCode { get; set; }

		[DataMember]
		public DebtorNoticeConfig DebtorNotice { get; set; }

        /// <summary>
        /// <para>
        /// Instruct reporting to use Task rates (if set) to determine a ChargeOutRate, rather than Timekeeper rate.
        /// </para>
        /// </summary>
        [DataMember]
        public bool PrioritiseTaskTypeRates { get; set; }

		/// <summary>
		/// Initialize gives an empty list, but a stream that carries this member replaces it with
		/// the deserialized list.
		/// </summary>
		[DataMember]
		public IList<AccountingDivisionConfig> Divisions { get; set; }

		[DataMember]
		public IList<InvoiceTemplateConfig> InvoiceTemplates { get; set; }

		[DataMember]
		public bool ConsiderUnreconciledPaymentAsUnpaidPurchase { get; set; }

		[DataMember]
		public bool AdjustBudgetsForLeave { get; set; }

		[DataMember]
		public bool AdjustBudgetsByPresetLeave { get; set; }

		[DataMember]
		public bool AdjustBudgetsForPublicHoliday { get; set; }

		/// <summary>
		/// Created by Initialize with UseMatterCostCentres false; a stream carrying this member
		/// replaces the whole object.
		/// </summary>
		[DataMember]
		public CostCentreConfig CostCentre { get; set; }

		[DataMember]
		public bool TaskTypeMandatory { get; set; }

		[DataMember]
		public bool OnlyTaskTypesLinkedMatterRateSet { get; set; }

        [DataMember]
        public bool AllowPostingToClosedMatters { get; set; }

		[DataMember]
		public Guid? EmailBudgetAlertJobID { get; set; }

		[DataMember]
		public bool PaidDisbursementsRemainBillable { get; set; }

		[Obsolete]
		[DataMember]
		public bool CheckForProtectedFundsOverdraw { get; set; }

		[DataMember]
        public bool EnableTimesheetsScheduleView{ get; set; }

		[DataMember]
		public bool EnablePrepaymentsView { get; set; }
	}

	/// <summary>
	/// Element type of AccountingConfig.Divisions. It has no initializer, so its strings start
	/// null.
	/// </summary>
	[DataContract]
	public class AccountingDivisionConfig : BaseConfig
	{
		[DataMember]
		public long DivisionID { get; set; }

		[DataMember]
		public string InvoiceFooterClause { get; set; }

		[DataMember]
		public string PaymentClause { get; set; }

		[DataMember]
		public string InvoiceNumberSequenceName { get; set; }
	}

    [DataContract]
    public class InvoiceTemplateConfig : BaseConfig
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Guid ContextID { get; set; }

        [DataMember]
        public string Description { get; set; }
    }

    /// <summary>
    /// Created by AccountingConfig.Initialize. Its own members have no defaults beyond those of
    /// their types.
    /// </summary>
    [DataContract]
    public class CostCentreConfig : BaseConfig
    {
        [DataMember]
        public bool UseMatterCostCentres { get; set; }

        [DataMember]
        public bool UseFeeEarnerCostCentres { get; set; }

        [DataMember]
        public MatterCostCentreTarget MatterCostCentre { get; set; }
    }

    /// <summary>
    /// Created by AccountingConfig.Initialize, so DebtorNotice is not null after construction or
    /// deserialization unless later assigned null.
    /// </summary>
    [DataContract]
	public class DebtorNoticeConfig : BaseConfig
	{
		[DataMember]
		public bool EnableSummaryDelivery { get; set; }

		[DataMember]
		public Guid? SummaryScheduleID { get; set; }

		[DataMember]
		public long? DefaultDebtorPlanID { get; set; }

		[DataMember]
		public LANBEREX.Accounting.Interface.DataTypes.DebtorSummaryRecipient SummaryRecipient { get; set; }

		[DataMember]
		public long? SummaryRecipientID { get; set; }

		[DataMember]
		public string SummaryTemplateID { get; set; }

		/// <summary>
		/// Determines whether debtor reminder notices should be grouped while sending.
		/// </summary>
		[DataMember]
		public bool EnableNoticeGrouping { get; set; }

		/// <summary>
		/// Determines the debtor reminder grouping.
		/// </summary>
		[DataMember]
		public LANBEREX.Accounting.Interface.DataTypes.DebtorNoticeGrouping DebtorNoticeGrouping { get; set; }

		/// <summary>
		/// Identifies the ID of the cover page document used when sending a group of reminder notices to a Debtor Partner.
		/// Relevant only if <see cref="EnableNoticeGrouping"/> is set to <code>true</code>.
		/// </summary>
		[DataMember]
		public string GroupCoverTemplateID { get; set; }
	}

	/// <summary>
	/// Every flag is false on a new instance and becomes true only when set and stored.
	/// </summary>
	[DataContract]
	public class UpgradeConfig : BaseConfig
	{
		[DataMember]
		public bool PasswordUpgradeComplete { get; set; }

		[DataMember]
		public bool WorkItemEntryEmployeeDepartmentUpgrade { get; set; }

		[DataMember]
		public bool ExtraEntityColumnsAdded { get; set; }

		[DataMember]
		public bool ExtraMatterColumnsAdded { get; set; }

		[DataMember]
		public bool InvoiceNoteMigration { get; set; }

		[DataMember]
		public bool MoveDistributionItemTypeConfigLocation { get; set; }

		[DataMember]
		public bool MoveSMTPConfig { get; set; }

		[DataMember]
		public bool UpdateBillingPlanChildStagesToHaveParentDate { get; set; }

		[DataMember]
		public bool MatterEmployeeColumnsUpdated { get; set; }

		[DataMember]
		public bool InterestRateBandsTypeSet { get; set; }

		[DataMember]
		public bool SafeCustodyActivityLength { get; set; }

		[DataMember]
		public bool ClientStatusFixComplete { get; set; }

		[DataMember]
		public bool MatterMandatoryStagesMigrationComplete { get; set; }

		[DataMember]
		public bool EFTPurposeCodeUpdate { get; set; }
	}
}
