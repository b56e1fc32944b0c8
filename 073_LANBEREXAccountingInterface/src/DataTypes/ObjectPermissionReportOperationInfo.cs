/*
 * EnumInfo subtype for operations, with no typed InternalValue override.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	public class ObjectPermissionReportOperationInfo : EnumInfo
	{
		public ObjectPermissionReportOperationInfo()
		{
		}
	}
}
