/*
 * Metadata entry with a virtual Value that reads the stored int and narrows it to short.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	public class JournalTypeInfo : EnumInfo
	{
		public virtual short Value
		{
			get { return (short) (int) InternalValue; }
		}
	}
}
