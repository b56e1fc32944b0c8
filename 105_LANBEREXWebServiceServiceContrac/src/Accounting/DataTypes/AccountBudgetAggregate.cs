/*
 * Defines the payload for account budget figures. An aggregate carries a list of rows, each one
 * decimal value for an account, budget set, optional division and cost centre, and period. It also
 * carries the affected account, periods and budget sets and a journal ID. Neither constructor sets
 * anything, so every list starts null.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
	[DataContract]
	public class AccountBudgetAggregate
	{
		[DataMember]
		public IList<AccountBudgetAggregateRow> AccountBudgets { get; set; }

		[DataMember]
		public Int64? AffectedAccountID { get; set; }

		[DataMember]
		public IList<DateTime> AffectedPeriods { get; set; }

		[DataMember]
		public IList<Int64?> AffectedBudgetSetIDs { get; set; }

		[DataMember]
		public Int64 JournalID { get; set; }
		
		public AccountBudgetAggregate()
		{
		}
	}

	[DataContract]
	public class AccountBudgetAggregateRow
	{
		[DataMember]
		public Int64 AccountID { get; set; }

		[DataMember]
		public Int64 AccountBudgetSetID { get; set; }

		[DataMember]
		public Int64? DivisionID { get; set; }

		[DataMember]
		public Int64? CostCentreID { get; set; }

		[DataMember]
		public DateTime Period { get; set; }

		[DataMember]
		public Decimal Value { get; set; }

		public AccountBudgetAggregateRow()
		{
		}
	}
}
