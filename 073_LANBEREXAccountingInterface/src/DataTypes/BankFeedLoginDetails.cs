/*
 * Carries bank feed login values as a dictionary of strings keyed by string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class BankFeedLoginDetails
	{
		[DataMember]
		public Dictionary<string, string> Data { get; set; }
	}
}
