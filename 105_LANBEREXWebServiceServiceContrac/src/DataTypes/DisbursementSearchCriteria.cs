/*
 * Collects the filters a client can send for a disbursement search: identifiers, a supplier
 * reference, amount and date bounds, type and status sets, keywords, sort specifications and
 * matter status. Nullable members can arrive as null. EFTPurchasesOnly is a plain bool, so it is
 * false unless the caller sets it.
 */
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;
using System.Collections.Generic;
using System;
using LANBEREX.BusinessCore.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.DataTypes {
	[DataContract]
	public class DisbursementSearchCriteria {
		[DataMember]
		public IList<long> DisbursementSetIDs { get; set; }
		[DataMember]
		public long? DivisionID { get; set; }
		[DataMember]
		public long? JournalID { get; set; }
		[DataMember]
		public long? DisbursementID { get; set; } 
		[DataMember]
		public long? SupplierID { get; set; }
		[DataMember]
		public string SupplierRef { get; set; }
		[DataMember]
		public long? MatterID { get; set; }
		[DataMember]
		public long? ClientID { get; set; }
		[DataMember]
		public decimal? AmountMin { get; set; }
		[DataMember]
		public decimal? AmountMax { get; set; }
		[DataMember]
		public DisbursementType? DisbursementType { get; set; }
		/// <summary>
		/// BillingStatus and PaymentStatus are arrays, so one request can list several statuses.
		/// </summary>
		[DataMember]
		public BillingStatusType[] BillingStatus { get; set; } 
		[DataMember]
		public PaymentStatusType[] PaymentStatus { get; set; }
		[DataMember]
		public DateTime? EntryMinDate { get; set; }
		[DataMember]
		public DateTime? EntryMaxDate { get; set; } 
		[DataMember]
		public DateTime? DueDate { get; set; }
		[DataMember]
		public bool EFTPurchasesOnly { get;set; }
		[DataMember]
		public string Keywords { get; set; }
		[DataMember]
		public IList<SortSpec> SortSpecs { get; set; }
		/// <summary>
		/// Each Range has nullable DateTime ends, and the range itself is nullable, so a caller can
		/// omit it or send only one end.
		/// </summary>
		[DataMember]
		public Range<DateTime?>? CreatedBetween { get; set; }
		[DataMember]
		public Range<DateTime?>? UpdatedBetween { get; set; }
		[DataMember]
		public MatterStatusType? MatterStatus { get; set; }

	}
}
