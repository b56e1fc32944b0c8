/*
 * Carries a detailed matter summary report: descriptive header strings, header totals for trade
 * debtors, disbursements, disbursement recovery and office credits, account ID lists grouped by
 * role, and one row per matter. Each row holds the matter's people, dates, time and billing
 * figures, WIP adjustments, balances and credits. Extra columns travel apart from the fixed
 * properties, as a list of header names plus a string-keyed dictionary on each row, so columns can
 * be added without changing the contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Interface;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
	[DataContract]
	public class DetailedMatterSummaryReportData
	{
		[DataMember]
		public string MatterCategory { get; set; }

		[DataMember]
		public string MatterStatuses { get; set; }

		[DataMember]
		public string DivisionName { get; set; }

		[DataMember]
		public string ClientName { get; set; }

		[DataMember]
		public string ReponsiblePerson { get; set; }

		/// <summary>
		/// Nullable, so the report may carry no activity period end.
		/// </summary>
		[DataMember]
		public DateTime? ActivityPeriodEnd { get; set; }

		[DataMember]
		public decimal TradeDebtors { get; set; }

		[DataMember]
		public decimal Disbursements { get; set; }

		[DataMember]
		public decimal DisbursementsRecovery { get; set; }

		[DataMember]
		public decimal OfficeCredits { get; set; }

		[DataMember]
		public List<DetailedMatterSummaryReportRow> Rows { get; set; }

		/// <summary>
		/// Account IDs are split into four lists by the role in each property name, and each list
		/// can hold several accounts.
		/// </summary>
		[DataMember]
		public List<long> AcccountsReceivableAccountIds { get; set; }

		[DataMember]
		public List<long> DisbursementsAccountIds { get; set; }

		[DataMember]
		public List<long> DisbursementsRecoveryAccountIds { get; set; }

		[DataMember]
		public List<long> ClientFundsAccountIds { get; set; }

		/// <summary>
		/// Names of the extra columns. This has the same shape as the list returned by
		/// IrishMatterListingReportFieldsPlugin.GetHeaders.
		/// </summary>
		[DataMember]
		public List<string> AdditionalHeaders { get; set; }
	}

	[DataContract]
	public class DetailedMatterSummaryReportRow
	{
		[DataMember]
		public long MatterID { get; set; }

		[DataMember]
		public string MatterNumber { get; set; }

		[DataMember]
		public string ActingPerson { get; set; }

		/// <summary>
		/// Nullable, so a row can carry an acting person name with no ID.
		/// </summary>
		[DataMember]
		public long? ActingPersonID { get; set; }

		[DataMember]
		public string ResponsiblePerson { get; set; }

		[DataMember]
		public string MatterCategory { get; set; }

		[DataMember]
		public string ClientName { get; set; }

		[DataMember]
		public string Details { get; set; }

		[DataMember]
		public DateTime? InstructionDate { get; set; }

		/// <summary>
		/// InstructionDate, EstimatedFee and ExpectedEndDate are nullable, so a matter without an
		/// estimate stays distinct from one estimated at zero.
		/// </summary>
		[DataMember]
		public decimal? EstimatedFee { get; set; }

		[DataMember]
		public DateTime? ExpectedEndDate { get; set; }

		[DataMember]
		public decimal ChargeableHours { get; set; }

		[DataMember]
		public decimal ChargeableValue { get; set; }

		[DataMember]
		public decimal DebtorBalance { get; set; }

		[DataMember]
		public decimal BilledFees { get; set; }

		[DataMember]
		public decimal CollectedValue { get; set; }

		[DataMember]
		public decimal UnbilledDisbursements { get; set; }

		[DataMember]
		public decimal UnbilledDisbursementsTax { get; set; }

		[DataMember]
		public decimal MatterCredits { get; set; }

		[DataMember]
		public decimal UnbilledFees { get; set; }

		[DataMember]
		public decimal OfficeBalance { get; set; }

		[DataMember]
		public decimal ClientBalance { get; set; }

		[DataMember]
		public decimal DepositBalance { get; set; }

		[DataMember]
		public DateTime? LastTimeEntry { get; set; }

		[DataMember]
		public string MatterStatus { get; set; }

		[DataMember]
		public decimal WIPWrittenOffValue { get; set; }

		[DataMember]
		public decimal WIPWrittenUpValue { get; set; }

		[DataMember]
		public decimal WIPWrittenDownValue { get; set; }

		[DataMember]
		public decimal WIPWrittenOffHours { get; set; }

		/// <summary>
		/// Values for the extra columns, keyed by string and typed as object. This has the same
		/// shape as each inner dictionary returned by
		/// IrishMatterListingReportFieldsPlugin.GetValues.
		/// </summary>
		[DataMember]
		public Dictionary<string, object> AdditionalFields { get; set; }

		[DataMember]
		public decimal CreditFunds { get; set; }

		[DataMember]
		public decimal CreditNotes { get; set; }

		[DataMember]
		public decimal BilledUnpaidAD { get; set; }

		[DataMember]
		public DateTime? LastBilledDate { get; set; }
	}
}
