/*
 * Shapes a control report: an opening and a closing balance around a list of transaction rows.
 * Each row names its client, matter or supplier, its date, type, reference and description, and
 * its debit, credit, delta and balance figures.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
	[DataContract]
	public class ControlReportData
	{
		[DataMember]
		public decimal OpeningBalance { get; set; }

		[DataMember]
		public decimal ClosingBalance { get; set; }

		[DataMember]
		public IList<ControlReportDataRow> Transactions { get; set; }
	}

	[DataContract]
	public class ControlReportDataRow
	{
		/// <summary>
		/// Client, matter and supplier IDs are nullable, so a row need not belong to any of them.
		/// </summary>
		[DataMember]
		public long? ClientID
		{
			get;
			set;
		}

		[DataMember]
		public long? MatterID
		{
			get;
			set;
		}

		[DataMember]
		public long? SupplierID { get; set; }


		[DataMember]
		public string SupplierName { get; set; }

		[DataMember]
		public string MatterNumber
		{
			get;
			set;
		}

		[DataMember]
		public string MatterTitle
		{
			get;
			set;
		}

		[DataMember]
		public string ClientName
		{
			get;
			set;
		}

		[DataMember]
		public long TransactionID
		{
			get;
			set;
		}

		[DataMember]
		public DateTime TransactionDate
		{
			get;
			set;
		}

		[DataMember]
		public string TransactionType
		{
			get;
			set;
		}

		[DataMember]
		public string Reference
		{
			get;
			set;
		}

		[DataMember]
		public string Description
		{
			get;
			set;
		}

		[DataMember]
		public string OtherEntityName
		{
			get;
			set;
		}

		/// <summary>
		/// Debit and Credit are nullable, so either side can be left empty on a row, while Delta
		/// and Balance always hold a value.
		/// </summary>
		[DataMember]
		public decimal? Debit
		{
			get;
			set;
		}

		[DataMember]
		public decimal? Credit
		{
			get;
			set;
		}

		[DataMember]
		public decimal Delta
		{
			get;
			set;
		}

		[DataMember]
		public decimal Balance
		{
			get;
			set;
		}
	}
}
