/*
 * Shapes the controlled money ledgers report as an array of ledger rows, the criteria that
 * produced them and a labels string. Each row joins one ledger's client, matter, owner,
 * responsible person, bank details, status and balance with its transactions. It also holds
 * optional opening and maturity dates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Reports
{
	[DataContract]
	public class ControlledMoneyLedgersReportData
	{
		[DataMember]
		public ControlledMoneyLedgerReportRow[] Ledgers { get; set; }

		/// <summary>
		/// Carried back alongside the rows, so the result holds its own filter settings.
		/// </summary>
		[DataMember]
		public ControlledMoneyLedgersReportCriteria Criteria { get; set; }

		[DataMember]
		public String Labels { get; set; }
	}

	[DataContract]
	public class ControlledMoneyLedgerReportRow
	{
		[DataMember]
		public Int64 LedgerID { get; set; }

		[DataMember]
		public String ClientName { get; set; }

		[DataMember]
		public String AccountOwner { get; set; }

		[DataMember]
		public String MatterNumber { get; set; }

		[DataMember]
		public String MatterDetails { get; set; } 

		[DataMember]
		public String ResponsiblePerson { get; set; }

		[DataMember]
		public AccountStatusType AccountStatus { get; set; }

		[DataMember]
		public String FinancialInstitution { get; set; }

		[DataMember]
		public String AccountName { get; set; }

		[DataMember]
		public String BSBCode { get; set; }

		[DataMember]
		public String AccountNumber { get; set; }

		[DataMember]
		public Decimal Balance { get; set; }

		[DataMember] // only for cmaccounts
		public DateTime? DateOpened { get; set; }

		/// <summary>
		/// Uses a List rather than an array like the report's ledgers, and stays null unless it is
		/// filled.
		/// </summary>
		[DataMember]
		public List<ControlledMoneyTransactionAggregate> Transactions { get; set; }

		[DataMember]
		public DateTime? MaturesOn { get; set; }
	}
}
