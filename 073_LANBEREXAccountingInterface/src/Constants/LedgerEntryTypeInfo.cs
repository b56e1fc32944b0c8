/*
 * Metadata entry for LedgerEntryType with a virtual Value that unboxes the enum and narrows it to
 * short.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	public class LedgerEntryTypeInfo : Infrastructure.Interface.EnumInfo
	{
		public virtual short Value
		{
			get { return (short) (LedgerEntryType) InternalValue; }
		}
	}
}
