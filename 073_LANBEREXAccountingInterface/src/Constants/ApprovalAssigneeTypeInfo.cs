/*
 * Metadata entry whose Value reads the stored value as an int and narrows it to short.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	public class ApprovalAssigneeTypeInfo : EnumInfo
	{
		public short Value
		{
			get { return (short) (int) InternalValue; }
		}
	}
}
