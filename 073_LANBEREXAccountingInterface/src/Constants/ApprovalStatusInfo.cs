/*
 * Metadata entry for ApprovalStatus: Value unboxes the stored enum and narrows it to short.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	public class ApprovalStatusInfo : EnumInfo
	{
		public short Value
		{
			get { return (short) (ApprovalStatus) InternalValue; }
		}
	}
}
