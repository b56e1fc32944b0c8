/*
 * Defines the matters closed report with the same layout as the new matters report: a criteria
 * object with a date range and optional department, worktype, client and fee earner values, and a
 * result object. The result object holds display strings, the range and a list of rows, each a
 * closed matter with its client, department, worktype, closing date and acting person.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace IxmeVex.Accounting.Ireland.Interface
{
	[DataContract]
	public class MattersClosedReportData
	{
		[DataMember]
		public string ClientName { get; set; }

		[DataMember]
		public string DepartmentName { get; set; }

		[DataMember]
		public string Worktype { get; set; }

		[DataMember]
		public string FeeEarner { get; set; }

		[DataMember]
		public DateTime From { get; set; }

		[DataMember]
		public DateTime To { get; set; }

		/// <summary>
		/// Not initialized, so null unless set or present in the message.
		/// </summary>
		[DataMember]
		public List<MattersClosedReportDataRow> Rows { get; set; }
	}

	[DataContract]
	public class MattersClosedReportCriteria
	{
		[DataMember]
		public DateTime From { get; set; }

		[DataMember]
		public DateTime To { get; set; }

		[DataMember]
		public string Department { get; set; }

		[DataMember]
		public string Worktype { get; set; }

		/// <summary>
		/// Nullable, so either ID can be left unset, while From and To always carry a date.
		/// </summary>
		[DataMember]
		public long? ClientID { get; set; }

		[DataMember]
		public long? FeeEarnerID { get; set; }
	}

	[DataContract]
	public class MattersClosedReportDataRow
	{
		[DataMember]
		public int Number { get; set; }

		[DataMember]
		public long ClientID { get; set; }

		[DataMember]
		public string ClientName { get; set; }

		[DataMember]
		public string ClientNumber { get; set; }

		[DataMember]
		public long MatterID { get; set; }

		[DataMember]
		public string MatterNumber { get; set; }

		[DataMember]
		public string Department { get; set; }

		[DataMember]
		public string MatterName { get; set; }

		[DataMember]
		public string Worktype { get; set; }

		[DataMember]
		public DateTime DateClosed { get; set; }

		[DataMember]
		public long? ActingPersonID { get; set; }

		[DataMember]
		public string ActingPersonName { get; set; }

		/// <summary>
		/// Not nullable, so a missing estimate reads as 0 and cannot be told apart from a zero
		/// estimate.
		/// </summary>
		[DataMember]
		public decimal EstimatedFees { get; set; }
	}
}
