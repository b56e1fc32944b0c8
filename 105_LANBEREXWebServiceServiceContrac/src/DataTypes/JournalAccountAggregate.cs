/*
 * Bundles a journal account with its journal, account and list of account budgets for
 * serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes {
	[DataContract]
	public class JournalAccountAggregate {
		[DataMember]
		public JournalAccount JournalAccount { get; set; }
		[DataMember] 
		public Journal Journal { get; set; }
		[DataMember] 
		public Account Account { get; set; }
		[DataMember] 
		public IList<AccountBudget> Budgets { get; set; } 
	}
}
