/*
 * Defines the new matters opened report: a criteria object with a From/To range and optional
 * department, worktype, client and fee earner values, and a result object. The result object holds
 * display strings for client, department, worktype and fee earner, its own date range and a list
 * of rows, one per matter.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace IxmeVex.Accounting.Ireland.Interface
{
	[DataContract]
	public class NewMattersOpenedReportData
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
		/// Not initialized, so null unless set by the producer or present in the message.
		/// </summary>
		[DataMember]
		public List<NewMattersOpenedReportDataRow> Rows { get; set; }
	}

	[DataContract]
	public class NewMattersOpenedReportCritera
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
		/// The nullable IDs can be left unset, unlike From and To, which always hold a value and
		/// default to DateTime.MinValue.
		/// </summary>
		[DataMember]
		public long? ClientID { get; set; }
		[DataMember]
		public long? FeeEarnerID { get; set; }
	}

	[DataContract]
	public class NewMattersOpenedReportDataRow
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
		public DateTime DateOpened { get; set; }

		[DataMember]
		public long? ActingPersonID { get; set; }

		[DataMember]
		public string ActingPersonName { get; set; }

		/// <summary>
		/// Nullable here, so a matter can have no estimate; the closed matters row uses a
		/// non-nullable decimal for the same member.
		/// </summary>
		[DataMember]
		public decimal? EstimatedFees { get; set; }
	}
}
