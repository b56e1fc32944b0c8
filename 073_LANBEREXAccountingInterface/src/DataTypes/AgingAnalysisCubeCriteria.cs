/*
 * Filters an aging analysis cube by one optional period; Period is a nullable range, so it can be
 * left unset.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class AgingAnalysisCubeCriteria
	{
		[DataMember]
		public Range<DateTime>? Period { get; set; }
	}
}
