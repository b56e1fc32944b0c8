/*
 * Carries a single flag for budget set queries; left unset it is false.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
	[DataContract]
	public class AccountBudgetSetCriteria
	{
		[DataMember]
		public Boolean ShowDeleted { get; set; }

		public AccountBudgetSetCriteria()
		{
		}
	}
}
