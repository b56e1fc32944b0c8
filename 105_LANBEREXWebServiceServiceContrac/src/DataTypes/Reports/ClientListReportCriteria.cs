/*
 * Extends the client search filters with one flag, ShowMatters, for the client list report; it
 * defaults to false.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Reports
{
	[DataContract]
	public class ClientListReportCriteria : ClientSearchCriteria
	{
		[DataMember]
		public Boolean ShowMatters { get; set; }

		public ClientListReportCriteria()
		{
		}
	}
}
