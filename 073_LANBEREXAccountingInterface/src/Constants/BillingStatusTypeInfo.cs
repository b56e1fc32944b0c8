using LANBEREX.Infrastructure.Interface;
using System;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Serializable for serialisers that require the attribute. The value is unboxed via
    /// BillingStatusType.
    /// </summary>
    [Serializable()]
    public class BillingStatusTypeInfo : EnumInfo
    {
		public short Value
		{
			get { return (short) (BillingStatusType) InternalValue; }
		}
    }
}
