/*
 * Metadata entry for DisbursementType: Value unboxes the stored enum and narrows it to short.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	public class DisbursementTypeInfo : EnumInfo
	{
		public short Value
		{
			get { return (short) (DisbursementType) InternalValue; }
		}
	}
}
