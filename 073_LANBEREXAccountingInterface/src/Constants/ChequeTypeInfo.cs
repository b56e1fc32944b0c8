/*
 * Metadata entry for ChequeType with a virtual Value that unboxes the enum and narrows it to
 * short.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	public class ChequeTypeInfo : EnumInfo
	{
		public virtual short Value
		{
			get { return (short) (ChequeType) InternalValue; }
		}
	}
}
