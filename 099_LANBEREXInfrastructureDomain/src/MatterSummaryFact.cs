/*
 * Holds a precomputed snapshot of one matter's financial and activity figures, keyed by MatterID.
 * The client, division and people involved are stored as bare IDs, with no navigation properties.
 * Almost every figure is a non-nullable decimal, so a value missing from a serialized stream reads
 * as 0 rather than null. Nothing in the class computes or cross-checks these totals, so any
 * relation between them depends on the code that fills the record.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Linq.Expressions;

namespace LANBEREX.Infrastructure.Domain
{
	[DataContract]
	public class MatterSummaryFact : EntityBase
	{
		public MatterSummaryFact()
		{
			Initialise();
		}

		[OnDeserializing]
		private void OnDeserializing(StreamingContext sc)
		{
			Initialise();
		}

		/// <summary>
		/// Initialise is empty, so the constructor and the deserialization hook leave each figure
		/// at 0, each DateTime at its default and each string null.
		/// </summary>
		private void Initialise()
		{
		}

		[DataMember]
		public long MatterSummaryFactID { get; set; }

		[DataMember]
		public long MatterID { get; set; }

		/// <summary>
		/// ResponsiblePersonID, ActingPersonID and IntroducerID are nullable, whereas ClientID and
		/// DivisionID are required longs.
		/// </summary>
		[DataMember]
		public long? ResponsiblePersonID { get; set; }

		[DataMember]
		public long? ActingPersonID { get; set; }

		[DataMember]
		public long ClientID { get; set; }

		[DataMember]
		public long DivisionID { get; set; }

		[DataMember]
		public long? IntroducerID { get; set; }

		[DataMember]
		public string MatterCategory { get; set; }

		[DataMember]
		public decimal FeesBilled { get; set; }

		[DataMember]
		public decimal FeesCredited { get; set; }

		[DataMember]
		public decimal FeesTaxBilled { get; set; }

		[DataMember]
		public decimal FeesCollected { get; set; }

		[DataMember]
		public decimal FeesWrittenOff { get; set; }

		[DataMember]
		public decimal DisbursementBilled { get; set; }

		[DataMember]
		public decimal DisbursementCollected { get; set; }

		[DataMember]
		public decimal DisbursementWrittenOff { get; set; }

		[DataMember]
		public decimal WIPWrittenOff { get; set; }

		/// <summary>
		/// Hours are kept as decimals and unit counts as longs, so fractional hours survive while
		/// units stay whole numbers.
		/// </summary>
		[DataMember]
		public decimal NonChargeableHours { get; set; }

		[DataMember]
		public decimal NonChargeableValue { get; set; }

		[DataMember]
		public long NonChargeableUnits { get; set; }

		[DataMember]
		public decimal WrittenOffHours { get; set; }

		[DataMember]
		public long WrittenOffUnits { get; set; }

		[DataMember]
		public decimal WIPBilled { get; set; }

		[DataMember]
		public decimal WIPWrittenUp { get; set; }

		[DataMember]
		public decimal WIPWrittenDown { get; set; }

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
		public decimal OfficeBalance { get; set; }

		[DataMember]
		public decimal DebtorBalance { get; set; }

		[DataMember]
		public decimal ClientCredit { get; set; }

		[DataMember]
		public decimal CreditFunds { get; set; }

		[DataMember]
		public decimal ClearedOfficeBalance { get; set; }

		[DataMember]
		public decimal ClearedOfficeCredit { get; set; }

		[DataMember]
		public decimal TrustBalance { get; set; }

		[DataMember]
		public decimal ClearedTrustBalance { get; set; }

		[DataMember]
		public decimal ControlledMoniesBalance { get; set; }

		/// <summary>
		/// The last-activity dates are nullable, so an unset date is null rather than
		/// DateTime.MinValue.
		/// </summary>
		[DataMember]
		public DateTime? LastOfficeLedgerActivity { get; set; }

		[DataMember]
		public DateTime? LastTrustLedgerActivity { get; set; }

		[DataMember]
		public decimal FeesUnbilled { get; set; }

		[DataMember]
		public decimal FeesTaxUnbilled { get; set; }

		[DataMember]
		public decimal FeesHoursUnbilled { get; set; }

		[DataMember]
		public decimal CostRecoveryUnbilled { get; set; }

		[DataMember]
		public decimal CostRecoveryTaxUnbilled { get; set; }

		[DataMember]
		public decimal CostRecoveryBilled { get; set; }

		[DataMember]
		public decimal CostRecoveryTaxBilled { get; set; }

		[DataMember]
		public decimal DiscountsGiven { get; set; }

		[DataMember]
		public decimal DiscountsGivenTax { get; set; }

		[DataMember]
		public DateTime? LastBilledOn { get; set; }

		/// <summary>
		/// The disbursement figures fall into plain, anticipated, liable and non-liable groups,
		/// each with billed or unbilled amounts and matching tax. They are independent fields, and
		/// the class totals none of them.
		/// </summary>
		[DataMember]
		public decimal DisbursementUnbilled { get; set; }

		[DataMember]
		public decimal DisbursementUnbilledBalance { get; set; }

		[DataMember]
		public decimal DisbursementTaxUnbilled { get; set; }

		[DataMember]
		public decimal DisbursementTaxBilled { get; set; }

		[DataMember]
		public decimal AnticipatedDisbursementUnbilled { get; set; }

		[DataMember]
		public decimal AnticipatedDisbursementTaxUnbilled { get; set; }

		[DataMember]
		public decimal AnticipatedDisbursementBilled { get; set; }

		[DataMember]
		public decimal AnticipatedDisbursementTaxBilled { get; set; }

		[DataMember]
		public decimal LiableDisbursementUnbilled { get; set; }

		[DataMember]
		public decimal LiableDisbursementTaxUnbilled { get; set; }

		[DataMember]
		public decimal LiableDisbursementBilled { get; set; }

		[DataMember]
		public decimal LiableDisbursementTaxBilled { get; set; }

		[DataMember]
		public decimal NonLiableDisbursementUnbilled { get; set; }

		[DataMember]
		public decimal NonLiableDisbursementTaxUnbilled { get; set; }

		[DataMember]
		public decimal NonLiableDisbursementBilled { get; set; }

		[DataMember]
		public decimal NonLiableDisbursementTaxBilled { get; set; }

		[DataMember]
		public decimal ProtectedTrustAmount { get; set; }

		/// <summary>
		/// These four estimate and request amounts are nullable, so null can mark a figure that was
		/// never set, as distinct from an amount of zero.
		/// </summary>
		[DataMember]
		public decimal? EstimatedFee { get; set; }

		[DataMember]
		public decimal? EstimatedDisbursement { get; set; }

		[DataMember]
		public decimal? TrustDepositRequested { get; set; }

		[DataMember]
		public decimal? RetainedAmount { get; set; }

		[DataMember]
		public DateTime? LastOfficeStatementSent { get; set; }

		[DataMember]
		public DateTime? LastTrustStatementSent { get; set; }

		[DataMember]
		public DateTime? LastWorkItemEntryOn { get; set; }

		[DataMember]
		public DateTime? LastActivityOn { get; set; }

		[DataMember]
		public decimal WIPBilledHours { get; set; }

		[DataMember]
		public decimal TotalBilled { get; set; }

		[DataMember]
		public decimal TrustInterest { get; set; }

		[DataMember]
		public decimal TrustInterestAccrued { get; set; }

		[DataMember]
		public decimal TrustInterestPaid { get; set; }

		/// <summary>
		/// Historic is a nullable bool, so it has three states: true, false and unset.
		/// </summary>
		[DataMember]
		public bool? Historic { get; set; }

		[DataMember]
		public decimal CombinedBalance { get; set; }

		/// <summary>
		/// MatterLabelIDs is a single string value rather than a collection of MatterLabel rows;
		/// its format is decided by the code that writes it.
		/// </summary>
		[DataMember]
		public string MatterLabelIDs { get; set; }
	}
}
