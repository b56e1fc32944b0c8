/*
 * Metadata entry for AccountingEventType: Value unboxes the stored enum and narrows it to short.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	public class AccountingEventTypeInfo : EnumInfo
	{
		public short Value
		{
			get { return (short) (AccountingEventType) InternalValue; }
		}
	}
}
