/*
 * Account status codes, Active as 0 and Closed as 1, each with an EnumInfo display name.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	public enum AccountStatusType
	{
        [EnumInfo("Active")]
        Active = 0,
        [EnumInfo("Closed")]
        Closed = 1
    }
}
