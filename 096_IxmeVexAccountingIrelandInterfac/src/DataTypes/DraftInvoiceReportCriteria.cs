/*
 * Holds the filters for a draft invoice report: a required as-at date, optional fee earner, matter
 * and client IDs, and department and work type given as strings.
 */
using System;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library.DataTypes;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
	[DataContract]
	public class DraftInvoiceReportCriteria
	{
		[DataMember]
		public DateTime AsAtDate { get; set; }

		[DataMember]
		public long? FeeEarnerID { get; set; }

		[DataMember]
		public long? MatterID { get; set; }

		[DataMember]
		public long? ClientID { get; set; }

        [DataMember]
        public string Department { get; set; }

        [DataMember]
        public string Worktype { get; set; }
    }
}
