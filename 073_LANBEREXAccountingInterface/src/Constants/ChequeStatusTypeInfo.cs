/*
 * Serializable metadata entry for ChequeStatusType; Value is typed nullable but is filled from the
 * unboxed enum.
 */
using LANBEREX.Infrastructure.Interface;
using System;

namespace LANBEREX.Accounting.Interface.Constants
{
	[Serializable()]
	public class ChequeStatusTypeInfo : EnumInfo
	{
		public short? Value
		{
			get { return (short) (ChequeStatusType) InternalValue; }
		}
	}
}
