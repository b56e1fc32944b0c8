using System;

namespace LANBEREX.Accounting.Interface.Constants
{
	/// <summary>
	/// Typed wrapper exposing a ledger type's enum value as a short for display and binding.
	/// </summary>
	public class LedgerTypeInfo : LANBEREX.Infrastructure.Interface.EnumInfo
	{
		public short Value
		{
			// Casting through LedgerType before short means the boxed InternalValue must be a
			// LedgerType (or its underlying type). Any other boxed type throws
			// InvalidCastException on unboxing.
			get { return (short)(LedgerType)InternalValue; }
		}
	}

	public class LodgementStateInfo : LANBEREX.Infrastructure.Interface.EnumInfo
	{
		public short Value
		{
			// Unboxes as int before narrowing, so InternalValue must hold a boxed int. A boxed
			// short or an enum of a different underlying type throws here.
			get { return (short)(int)InternalValue; }
		}
	}

	public class LodgementTypeInfo : LANBEREX.Infrastructure.Interface.EnumInfo
	{
		public short Value
		{
			// Same int unboxing rule as LodgementStateInfo. The narrowing to short is unchecked,
			// so an int outside the short range wraps instead of failing.
			get { return (short)(int)InternalValue; }
		}
	}

	public class MatterLevelReportGroupingInfo : LANBEREX.Infrastructure.Interface.EnumInfo
	{
	}

	/// <summary>
	/// Identifies custom matter properties supported by Accounting module.
	/// Accounting component, similar to other LANBEREX components, can allow the end user to define property values appropriate
	/// to his requirements; with at least one exception - some business logic is built around a specific matter property.
	/// e.g. Matter.TaxFree refers to the ID which was given to the already allocated Tax-Free property.
	/// 
	/// Properties reserved for internal Accounting module use should start at 2000.
	/// </summary>
	public class MatterPropertyID : BusinessCore.Interface.Constants.MatterPropertyID
	{
		/// <summary>
		/// These two ids sit below the 2000 range that the summary reserves for internal Accounting
		/// use. They must not collide with ids defined in the base MatterPropertyID.
		/// </summary>
		public const long ProBonoCase = 19;
		public const long MatterTaxFree = 20;

		/// <summary>
		/// Will be set to a value of Yes-No type.
		/// </summary>
		public const long MatterNonBillable = 2001;
		/// <summary>
		/// Identifies the last date office statement was sent to a client.	
		/// </summary>
		public const long OfficeStatementLastSentOn = 2002;
		/// <summary>
		/// Identifies the last date trust statement was sent to a client.	
		/// </summary>
		public const long TrustStatementLastSentOn = 2003;

		/// <summary>
		/// Value identifies a tax code applied to matter time entries by default.
		/// </summary>
		public const long MatterTimeEntryTaxCode = 2004;

		/// <summary>
		/// Value specifies a matter fee basis.
		/// </summary>
		public const long FeeBasis = 2005;

		/// <summary>
		/// References a Debtor Status selected for overdue invoice debtor.
		/// </summary>
		public const long DebtorStatus = 2006;

		/// <summary>
		/// Value specifies a mandatory stages setting for the specific billing plan.
		/// </summary>
		public const long MandatoryStagesBillingPlan = 2007;
	}

	/// <summary>
	/// Wrapper for payment method types. DisplayName reuses Description so bindings can use a plain
	/// name.
	/// </summary>
	public class PaymentMethodTypeInfo : LANBEREX.Infrastructure.Interface.EnumInfo
	{
		public short Value
		{
			// InternalValue must be a boxed PaymentMethodType, otherwise unboxing throws.
			get { return (short)(PaymentMethodType)InternalValue; }
		}

		public string DisplayName
		{
			get { return Description; }
		}
	}

	public class NotificationNames
	{
		/// <summary>
		/// The attribute text is the user-facing label. The constant string is the stored key, so
		/// renaming the constant's value orphans existing subscriptions while the label can change
		/// freely.
		/// </summary>
		[Infrastructure.Interface.EnumInfo("Fee Estimate Warning")]
		public const string MatterApproachingFeeEstimate = "MatterApproachingFeeEstimate";
		[Infrastructure.Interface.EnumInfo("Disbursement Estimate Warning")]
		public const string MatterApproachingDisbursementEstimate = "MatterApproachingDisbursementEstimate";
		[Infrastructure.Interface.EnumInfo("Fee Estimate Warning Notification")]
		public const string MatterApproachingFeeEstimateEmail = "MatterApproachingFeeEstimateEmail"; // Eg. dedicated user assigned to fee warnings
		[Infrastructure.Interface.EnumInfo("Disbursement Estimate Warning Notification")]
		public const string MatterApproachingDisbursementEstimateEmail = "MatterApproachingDisbursementEstimateEmail"; // Eg. dedicated user assigned to dishursement warnings

		/// <summary>
		/// Labels say "Payment Requisition" but the keys keep the Cheque prefix. Only the labels
		/// can be reworded without changing stored keys.
		/// </summary>
		[Infrastructure.Interface.EnumInfo("Payment Requisition Created")]
		public const string ChequeRequisitionCreated = "ChequeRequisitionCreated";
		[Infrastructure.Interface.EnumInfo("Payment Requisition Updated")]
		public const string ChequeRequisitionUpdated = "ChequeRequisitionUpdated";
		[Infrastructure.Interface.EnumInfo("Payment Requisition Approved")]
		public const string ChequeRequisitionApproved = "ChequeRequisitionApproved";
		[Infrastructure.Interface.EnumInfo("Payment Requisition Cancelled")]
		public const string ChequeRequisitionCancelled = "ChequeRequisitionCancelled";
		[Infrastructure.Interface.EnumInfo("Payment Requisition Issued")]
		public const string ChequeRequisitionIssued = "ChequeRequisitionIssued";
		[Infrastructure.Interface.EnumInfo("Payment Requisition Rejected")]
		public const string ChequeRequisitionRejected = "ChequeRequisitionRejected";

		[Infrastructure.Interface.EnumInfo("Draft Bill Created")]
		public const string DraftBillCreated = "DraftBillCreated";

		[Infrastructure.Interface.EnumInfo("Approval Requested")]
		public const string ApprovalRequested = "ApprovalRequested";
		[Infrastructure.Interface.EnumInfo("Approved")]
		public const string ApprovalApproved = "ApprovalApproved";
		[Infrastructure.Interface.EnumInfo("Rejected")]
		public const string ApprovalRejected = "ApprovalRejected";
		[Infrastructure.Interface.EnumInfo("Cancelled")]
		public const string ApprovalCancelled = "ApprovalCancelled";
	}

	/// <summary>
	/// Describes numbers, sequences and transaction types.
	/// </summary>
	public class SequenceNames : Infrastructure.Interface.Constants.SequenceNames
	{
		/// <summary>
		/// Concatenation of TransactionCode and minimumWidth of 8.
		/// This rule was changed so that this number would be used as a running number.
		/// </summary>
		public const string TransactionNumberTemplate = "sequence://SelbeRa/Accounting/TransactionNumber";
		public const string InvoiceNumber = "InvoiceNumber";
		public const string DraftInvoiceNumber = "DraftInvoiceNumber";
		/// <summary>
		/// The {0} placeholder is filled with string.Format before use. Each distinct argument
		/// yields its own independent counter.
		/// </summary>
		public const string DepositNumber = "sequence://SelbeRa/Accounting/DepositNumber/{0}";
        /// <summary>
        ///  Concatenation of TransactionCode and minimumWidth of 8.
        /// </summary>
        public const string ReceiptNumberTemplate = "sequence://SelbeRa/Accounting/ReceiptNumber";
        /// <summary>
        /// Concatenation of TransactionCode and minimumWidth of 8.
        /// </summary>
        public const string PaymentNumberTemplate = "sequence://SelbeRa/Accounting/PaymentNumber";
        public const string LedgerTransferNumberTemplate = "sequence://SelbeRa/Accounting/LedgerTransfer";
        public const string ChequeNumber = "sequence://SelbeRa/Accounting/ChequeNumber";
		public const string ChequePrintRunNumber = "ChequePrintRunNumber";
		/// <summary>
		/// PurchaseNumber maps to the stored name "DisbursementNumber", and DisbursementNumber maps
		/// to "AnticipatedDisbursementNumber". Code must go by the string values, not the member
		/// names.
		/// </summary>
		public const string PurchaseNumber = "DisbursementNumber";
		public const string DisbursementNumber = "AnticipatedDisbursementNumber";
		/// <summary>
		/// One sequence per journal. For example, with argument 5 this gives a counter at
		/// ".../ControlledMoney/Journal[5]".
		/// </summary>
		public const string ControlledMoneyTransactionNumber = "sequence://SelbeRa/Accounting/ControlledMoney/Journal[{0}]";
        /// <summary>
        /// The report start-page counters are keyed per journal through {0}, so each journal keeps
        /// its own page numbering.
        /// </summary>
        public const string LedgerTransferReportStartPage = "sequence://LedgerTransferReportStartPage/Journal[{0}]";
        public const string TrustTrialBalanceReportStartPage = "sequence://TrustTrialBalanceReportStartPage/Journal[{0}]";
        public const string CashBookReportStartPage = "sequence://CashBookReportStartPage/Journal[{0}]";
        public const string CashPaymentReportStartPage = "sequence://CashPaymentReportStartPage/Journal[{0}]";
        public const string CashReceiptReportStartPage = "sequence://CashReceiptReportStartPage/Journal[{0}]";
        public const string TrustAuditReportStartPage = "sequence://TrustAuditReportStartPage/Journal[{0}]";
        /// <summary>
        /// Keyed per account rather than per journal, so each account gets a separate EFT payment
        /// run number.
        /// </summary>
        public const string EFTPaymentNumber = "sequence://EFTPaymentNumber/Account[{0}]";
    }

	public class PermissionNames
	{
		/// <summary>
		/// The path before "/" in the label groups permissions in a hierarchy. The "P:" string is
		/// the stored permission key and must stay stable.
		/// </summary>
		[Infrastructure.Interface.EnumInfo("Accounting", "All accounting operations")]
		public const string Accounting = "P:Accounting.GeneralAccounting";

		[Infrastructure.Interface.EnumInfo("Accounting/Work Items", "Manage work item entries (timesheets)")]
		public const string WorkItemEntries = "P:Accounting.WorkItemEntry";

		[Infrastructure.Interface.EnumInfo("Accounting/Configuration", "Manage accounting configuration")]
		public const string AccountingConfig = "P:Accounting.AccountingConfig";

		/// <summary>
		/// The key "AccountingGeneral" differs from the member name AccountingClientsMatters.
		/// Persisted grants reference the key.
		/// </summary>
		[Infrastructure.Interface.EnumInfo("Accounting/Clients & Matters", "Manage client and matter settings")]
		public const string AccountingClientsMatters = "P:Accounting.AccountingGeneral";

		[Infrastructure.Interface.EnumInfo("Accounting/Manage Journals", "Manage manage journals")]
		public const string ManageJournals = "P:Accounting.ManageJournals";

		/// <summary>
		/// Posting covers all journals, while OfficePosting and TrustPosting cover a single journal
		/// kind each.
		/// </summary>
		[Infrastructure.Interface.EnumInfo("Accounting/Posting", "Operations that writes to all journals")]
		public const string Posting = "P:Accounting.PostingPermission";

		[Infrastructure.Interface.EnumInfo("Accounting/Posting/Office", "Operations that writes to an office journal")]
		public const string OfficePosting = "P:Accounting.OfficePosting";

		[Infrastructure.Interface.EnumInfo("Accounting/Posting/Trust", "Operations that writes to an trust journal")]
		public const string TrustPosting = "P:Accounting.TrustPosting";

		[Infrastructure.Interface.EnumInfo("Accounting/Posting/Investment and CMA", "Investment and CMA operations")]
		public const string InvestmentPosting = "P:Accounting.InvestmentPosting";

		[Infrastructure.Interface.EnumInfo("Trust Accounting", "Trust accounting operations")]
		public const string TrustAccounting = "P:Accounting.TrustAccounting";

		[Infrastructure.Interface.EnumInfo("Accounting/Invoicing", "Invoicing operations")]
		public const string Invoicing = "P:Accounting.Invoicing";

		[Infrastructure.Interface.EnumInfo("Accounting/Payment Requisition", "Work with payment requisitions")]
		public const string ChequeRequisition = "P:Accounting.ChequeRequisition";

		[Infrastructure.Interface.EnumInfo("Accounting/Lodgement", "Work with lodgements")]
		public const string Lodgement = "P:Accounting.Lodgement";

		[Infrastructure.Interface.EnumInfo("Accounting/Anticipate Disbursement", "Record anticipated disbursement")]
		public const string AnticipateDisbursement = "P:Accounting.AnticipateDisbursement";

		[Infrastructure.Interface.EnumInfo("Accounting/Matter Based Cube", "Access matter-based data analysis cube data")]
		public const string MatterBasedCube = "P:Accounting.MatterBasedCube";

		[Infrastructure.Interface.EnumInfo("Accounting/Billing Plan", "Access to the Billing Plan screen on the matter")]
		public const string BillingPlan = "P:Accounting.BillingPlan";

		[Infrastructure.Interface.EnumInfo("Approvals", "Manage Approvals")]
		public const string Approvals = "P:Approvals";

		[Infrastructure.Interface.EnumInfo("Accounting/Suppliers", "Access to Edit the Suppliers Account")]
		public const string Suppliers = "P:Accounting.Suppliers";

		[Infrastructure.Interface.EnumInfo("Accounting/Security Template", "Work with security templates")]
		public const string SecurityTemplate = "P:Accounting.SecurityTemplate";
	}

	/// <summary>
	/// Definition of custom properties exposed by Accounting component classes.
	/// </summary>
	public class PropertyNames
	{
		/// <summary>
		/// This property contains Payment method name which requires clearance. 
		/// Property refers to payment method name and clearance time (in days). 
		/// All payment methods which require clearance should be configured in indentical value.
		/// </summary>
		public const long ChequeClearanceTimes = 1L;
	}

    public class ReallocatedFeesItemTitles
    {
        /// <summary>
        /// Both titles share the same text. Changing one alone makes reallocated fee items no
        /// longer match their task type by name.
        /// </summary>
        public const string WorkItemAndInvoiceItemTitle = "Professional Fees";
        public const string TaskTypeName = "Professional Fees";
    }

	public class ReconciliationAdjustmentTypeInfo : LANBEREX.Infrastructure.Interface.EnumInfo
	{
	}

	public class ScheduledJobNames
	{
        /// <summary>
        /// Job names are stored identifiers for scheduled jobs, so changing a value detaches
        /// existing schedules.
        /// </summary>
        public const string OfficePayment = "OfficePayment";
        public const string Purchase = "Purchase";
        public const string DebtorNoticeSummary = "DebtorNoticeSummary";
        public const string ClientInterestCalculation = "ClientInterestCalculation";
        public const string ScheduledReport = "ScheduledReport";
        public const string GeneralJournal = "GeneralJournal";
        public const string ApplyInterest = "ApplyInterest";
        public const string SupplierCreditNote = "SupplierCreditNote";
        public const string EmailBudgetAlert = "EmailBudgetAlert";
        public const string AutoBillingSchedule = "AutoBillingSchedule";
	}

	public class NotificationTypeNames
	{
		public const string ChequeRequisition = "ChequeRequisition";
        public const string OfficePayment = "OfficePayment";
        public const string MatterApproachingEstimateNotification = "MatterApproachingEstimateNotification";
		/// <summary>
		/// These values equal the NotificationNames keys for the same events. Keep both in step.
		/// </summary>
		public const string MatterApproachingFeeEstimateNotification = "MatterApproachingFeeEstimate";
		public const string MatterApproachingDisbursementEstimateNotification = "MatterApproachingDisbursementEstimate";
		public const string Invoice = "Invoice";
		public const string Approval = "Approval";
	}

	/// <summary>
	/// Well known names of SOAP services.
	/// </summary>
	public class ServiceNames
	{
		/// <summary>
		/// The version segment is part of the service path. Clients must use the same string as the
		/// host for the endpoint to resolve.
		/// </summary>
		public const string AccountingService = "3.2.9/accounting";
        public const string DataAnalysisService = "3.2.9/data-analysis";

        /// <summary>
        /// This second accounting endpoint carries a different version prefix, so both paths can be
        /// reachable side by side.
        /// </summary>
        public const string AccountingService1 = "3.1.0.95/accounting";

        public const string BankFeedService = "3.2.9/bank-feed";
	}

	/// <summary>
	/// Well-known transaction table property ids.
	/// </summary>
	public class TransactionPropertyID
	{
		/// <summary>
		/// Ids start at 7000 for transaction properties, which keeps them apart from the matter
		/// property ids.
		/// </summary>
		public const long MemoAutoTextCategory = 7000;
		public const long MemoAutoText = 7001;
	}

	/// <summary>
	/// Serializable so the wrapper can cross serialization boundaries, unlike the unmarked wrappers
	/// above.
	/// </summary>
	[Serializable]
	public class TaskTypeInfo : Infrastructure.Interface.EnumInfo
	{
		public short Value
		{
			get { return (short)(TaskTypeID)InternalValue; }
		}
	}

	public class TaxReportTypeInfo : LANBEREX.Infrastructure.Interface.EnumInfo
	{
		public short Value
		{
			get { return (short)(TaxReportType)InternalValue; }
		}
	}

	[Serializable]
	public class WorkItemStatusTypeInfo : Infrastructure.Interface.EnumInfo
	{
		public short Value
		{
			get { return (short)(WorkItemStatusType)InternalValue; }
		}
	}

	[Serializable]
	public class WorkItemTypeInfo : Infrastructure.Interface.EnumInfo
	{
		/// <summary>The value as its enum, as the report views compare it (the base holds it as an object).</summary>
		public new WorkItemType InternalValue
		{
			get { return (WorkItemType)base.InternalValue; }
			set { base.InternalValue = value; }
		}

		public short Value
		{
			get { return (short)InternalValue; }
		}
	}
}
