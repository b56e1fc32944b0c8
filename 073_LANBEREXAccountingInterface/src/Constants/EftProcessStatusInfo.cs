/*
 * Serializable metadata entry for EftProcessStatus; Value is typed nullable but is filled from the
 * unboxed enum, narrowed to short.
 */
using LANBEREX.Infrastructure.Interface;
using System;

namespace LANBEREX.Accounting.Interface.Constants
{
	[Serializable()]
	public class EftProcessStatusInfo : EnumInfo
	{
		public short? Value
		{
			get { return (short) (EftProcessStatus) InternalValue; }
		}
	}
}
