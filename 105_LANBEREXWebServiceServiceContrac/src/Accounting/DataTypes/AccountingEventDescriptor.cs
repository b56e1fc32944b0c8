/*
 * Wraps a single accounting event in a data contract that carries no other data.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
	[DataContract]
	public class AccountingEventDescriptor
	{
		[DataMember]
		public AccountingEvent AccountingEvent { get; set; }
	}
}
