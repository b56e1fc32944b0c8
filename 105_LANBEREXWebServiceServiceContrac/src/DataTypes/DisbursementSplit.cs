/*
 * Holds one disbursement split as a description plus TotalAmount, Amount and Tax decimals.
 */
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes {
	public class DisbursementSplit {
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public decimal TotalAmount { get; set; }
		[DataMember]
		public decimal Amount { get; set; }
		[DataMember]
		public decimal Tax { get; set; }
	}
}
