/*
 * Metadata entry for ControlledMoneyTransactionType: Value unboxes the stored enum and widens or
 * converts it to long.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	public class ControlledMoneyTransactionTypeInfo : EnumInfo
	{
		public long Value
		{
			get { return (long)(ControlledMoneyTransactionType)InternalValue; }
		}
	}
}
