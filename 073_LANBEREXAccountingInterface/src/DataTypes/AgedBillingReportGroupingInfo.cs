/*
 * Enum metadata type for aged billing report groupings; every member is inherited from EnumInfo.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	public class AgedBillingReportGroupingInfo : EnumInfo
	{
	}
}
