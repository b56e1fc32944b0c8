/*
 * Serializable metadata entry for InterestType: Value unboxes the stored enum and narrows it to
 * short.
 */
using LANBEREX.Infrastructure.Interface;
using System;

namespace LANBEREX.Accounting.Interface.Constants
{
    [Serializable()]
    public class InterestTypeInfo : EnumInfo
    {
		public short Value
		{
			get { return (short) (InterestType) InternalValue; }
		}
    }
}
