/*
 * Carries the per-matter values used when applying interest: fee, disbursement and cost recovery
 * values, invoice and office balances, the matter's invoices with their balances, and the interest
 * figure.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class ApplyInterestTarget
	{
		Dictionary<long, decimal> _disbursementInterestAmounts;
		
		[DataMember]
		public long MatterID { get; set; }

		[DataMember]
		public decimal FeeValue { get; set; }

		[DataMember]
		public decimal DisbursementValue { get; set; }

		[DataMember]
		public Dictionary<long, decimal> DisbursementInterestAmounts
		{
			// Creates an empty dictionary on the first read, so callers can add entries without a
			// null check. If null is assigned, the next read creates a fresh empty dictionary.
			get
			{
				if (_disbursementInterestAmounts == null)
					return _disbursementInterestAmounts = new Dictionary<long, decimal>();
				else
					return _disbursementInterestAmounts;
			}
			// The setter keeps its value, so assigned or deserialized entries are retained alongside
			// mutation through the getter.
			set { _disbursementInterestAmounts = value; }
		}

		[DataMember]
		public decimal CostRecoveryValue { get; set; }

		[DataMember]
		public decimal InvoiceBalance { get; set; }

		[DataMember]
		public IList<ApplyInterestInvoiceTarget> Invoices { get; set; }

		[DataMember]
		public decimal OfficeBalance { get; set; }

		[DataMember]
		public decimal Interest { get; set; }
	}

	/// <summary>
	/// One invoice and its balance within the target's Invoices list.
	/// </summary>
	[DataContract]
	public class ApplyInterestInvoiceTarget
	{
		[DataMember]
		public long InvoiceID { get; set; }

		[DataMember]
		public string InvoiceNumber { get; set; }

		[DataMember]
		public decimal Balance { get; set; }
	}
}
