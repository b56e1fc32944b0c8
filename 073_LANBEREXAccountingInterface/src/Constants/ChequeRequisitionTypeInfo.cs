/*
 * Serializable metadata entry whose Value reads the stored value as an int and narrows it to
 * short.
 */
using LANBEREX.Infrastructure.Interface;
using System;

namespace LANBEREX.Accounting.Interface.Constants
{
    [Serializable()]
    public class ChequeRequisitionTypeInfo : EnumInfo
    {
		public short Value
		{
			get { return (short) (int) InternalValue; }
		}
    }
}
