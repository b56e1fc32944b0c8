/*
 * Carries a journal with its office and trust accounting divisions in separate arrays, plus its
 * journal accounts, each wrapped in a JournalAccountAggregate.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes {
	[DataContract]
	public class JournalAggregate {
		[DataMember]
		public Journal Journal { get; set; }
		[DataMember] 
		public AccountingDivision[] OfficeAccountingDivisions { get; set; }
		[DataMember] 
		public AccountingDivision[] TrustAccountingDivisions { get; set; }
		[DataMember] 
		public IList<JournalAccountAggregate> JournalAccounts { get; set; }
	}
} 
