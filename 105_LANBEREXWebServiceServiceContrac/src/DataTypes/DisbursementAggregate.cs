/*
 * Bundles one disbursement with its supplier, set, matter, account, billing stage and category for
 * transfer.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
	[DataContract]
	public class DisbursementAggregate
	{
		[DataMember]
		public Disbursement Disbursement { get; set; }
		[DataMember]
		public SupplierSimpleAggregate Supplier { get; set; }
		[DataMember] 
		public DisbursementSet DisbursementSet { get; set; }
		[DataMember]
		public MatterSimpleAggregate MatterAggregate { get; set; }
		[DataMember]
		public Account Account { get; set; }
		/// <summary>
		/// MatterBalance and InvoiceBalance are nullable, so either one can be sent as null when no
		/// figure is supplied.
		/// </summary>
		[DataMember]
		public decimal? MatterBalance { get; set; }
		[DataMember]
		public decimal? InvoiceBalance { get; set; }
		[DataMember]
		public MatterBillingStage BillingStage { get; set; }
		[DataMember]
		public DisbursementCategory Category { get; set; }
		[DataMember] 
		public string StorageID { get; set; }
	} 
}
