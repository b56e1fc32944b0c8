/*
 * Holds the filters for a budget lookup: a journal, a budget set and a financial-year start held
 * as a plain Int32.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
	[DataContract]
	public class AccountBudgetCriteria
	{
		[DataMember]
		public Int64 JournalID { get; set; }

		[DataMember]
		public Int32 FinancialYearStart { get; set; }

		[DataMember]
		public Int64 BudgetSetID { get; set; }

		public AccountBudgetCriteria()
		{
		}
	}
}
