/*
 * Who an approval is assigned to, with implicit values running from 0 for ActingPerson to 2 for
 * UserOrGroup.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	public enum ApprovalAssigneeType
	{
		[EnumInfo("Acting Person")]
		ActingPerson,
		[EnumInfo("Responsible Person")]
		ResponsiblePerson,
		[EnumInfo("User or Group")]
		UserOrGroup
	}
}
