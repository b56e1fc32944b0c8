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
        /// <summary>The value as its enum, as the report views compare it (the base holds it as an object).</summary>
        public new BillingStatusType InternalValue
        {
            get { return (BillingStatusType)base.InternalValue; }
            set { base.InternalValue = value; }
        }

		public short Value
		{
			get { return (short)InternalValue; }
		}
    }
}
