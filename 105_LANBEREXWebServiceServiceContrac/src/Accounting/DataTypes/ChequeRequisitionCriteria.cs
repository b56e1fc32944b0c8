using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
	/// <summary>
	/// Cheque requisition search. Each Min/Max date pair bounds one lifecycle date, and either end
	/// may be left null to stay open.
	/// </summary>
	[DataContract]
	public class ChequeRequisitionCriteria
	{
		[DataMember]
		public long? MatterID { get; set; }

		[DataMember]
		public long? JournalID { get; set; }

		[DataMember]
		public long? AccountID { get; set; }

		
		[DataMember]
		public DateTime? ApprovedMinDate { get; set; }

		[DataMember]
		public DateTime? ApprovedMaxDate { get; set; }

		
		[DataMember]
		public DateTime? IssuedMinDate { get; set; }

		[DataMember]
		public DateTime? IssuedMaxDate { get; set; }

		
		[DataMember]
		public DateTime? RequestedMinDate { get; set; }

		[DataMember]
		public DateTime? RequestedMaxDate { get; set; }


		[DataMember]
		public DateTime? RequiredOnMinDate { get; set; }

		[DataMember]
		public DateTime? RequiredOnMaxDate { get; set; }

		
		/// <summary>
		/// A status list. Null means no status filter.
		/// </summary>
		[DataMember]
		public LANBEREX.Accounting.Interface.Constants.ChequeRequisitionStatus[] RequisitionStatuses { get; set; }

		/// <summary>
		/// returns results where the pending action is by a particular employee (and automatically includes those where the approver and/or issuer is unset)
		/// </summary>
		[DataMember]
		public long? PendingActionByID { get; set; }

		
		/// <summary>
		/// returns results where the requester is a particular employee
		/// </summary>
		[DataMember]
		public long? RequesterEmployeeID { get; set; }

		/// <summary>
		/// returns results where the approver is a particular employee
		/// </summary>
		[DataMember]
		public long? ApproverEmployeeID { get; set; }

		/// <summary>
		/// returns results where the issuer is a particular employee
		/// </summary>
		[DataMember]
		public long? IssuerEmployeeID { get; set; }
	}
}
