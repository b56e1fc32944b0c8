/*
 * Carries a trust journal's name with its CashAccountBalance and StatDepositAccountBalance as
 * plain decimals.
 */
using System.Runtime.Serialization;
namespace LANBEREX.WebService.ServiceContracts.DataTypes {
		[DataContract] 
		public class FormattedTrustJournal {
			[DataMember]
			public string Name { get; set; }
			[DataMember]
			public decimal CashAccountBalance { get; set; }
			[DataMember]
			public decimal StatDepositAccountBalance { get; set; }
		}
}
