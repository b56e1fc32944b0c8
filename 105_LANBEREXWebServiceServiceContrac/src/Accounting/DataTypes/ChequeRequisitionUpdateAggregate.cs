/*
 * Describes a requested change to a cheque requisition as one message. It carries the action to
 * perform, the requisition and payment entities, the target ID and status with a reason, and
 * optional transaction details in a nested ChequeRequisitionTransaction.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
	/// <summary>
	/// DataContract controls the shape of the object on the wire through DataContractSerializer,
	/// while Serializable also allows the runtime's field-based serializers to handle it.
	/// </summary>
	[Serializable, DataContract]
	public class ChequeRequisitionUpdateAggregate
	{
        [DataMember]
        public ChequeRequisitionAction Action { get; set; }

		[DataMember]
		public ChequeRequisition ChequeRequisition { get; set; }
		
		[DataMember]
		public Payment Payment { get; set; }

		[DataMember]
		public long? ChequeRequisitionID { get; set; }

		[DataMember]
		public ChequeRequisitionStatus Status { get; set; }

		[DataMember]
		public string StatusReason { get; set; }

		/// <summary>
		/// This is null unless the caller supplies transaction details; its class is declared
		/// below.
		/// </summary>
		[DataMember]
		public ChequeRequisitionTransaction TransactionInfo { get; set; }
	}

	/// <summary>
	/// Both this class and ChequeRequisitionUpdateAggregate carry their own Payment member, so one
	/// update message can hold two separate payment objects.
	/// </summary>
	[DataContract]
	public class ChequeRequisitionTransaction
	{
		[DataMember]
		public long? AccountID { get; set; }

		[DataMember]
		public DateTime? TransactionDate { get; set; }

		[DataMember]
		public long? TransactionID { get; set; }

		/// <summary>
		/// Unlike the nullable IDs beside it, this is a plain long, so an omitted value arrives as
		/// 0 rather than null.
		/// </summary>
		[DataMember]
		public long PaymentMethodID { get; set; }

		[DataMember]
		public Payment Payment { get; set; }
	}
}
