/*
 * Enum metadata entry for CM account types, adding no members to EnumInfo.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	public class CMAccountTypeInfo : EnumInfo
	{
	}
}
