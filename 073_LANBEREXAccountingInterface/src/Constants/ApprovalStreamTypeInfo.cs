/*
 * Enum metadata entry with only an empty public constructor and no Value property.
 */
using LANBEREX.Infrastructure.Interface;
using System.Xml.Serialization;

namespace LANBEREX.Accounting.Interface.Constants
{
	public class ApprovalStreamTypeInfo : EnumInfo
	{
		public ApprovalStreamTypeInfo()
		{
		}
	}
}
