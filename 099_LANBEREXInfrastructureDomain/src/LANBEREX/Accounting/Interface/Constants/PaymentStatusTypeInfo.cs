/*
 * Hides EnumInfo's Value with the PaymentStatusType held in InternalValue, returned as its short
 * code; the class is marked serializable.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    [System.Serializable]
    public class PaymentStatusTypeInfo : EnumInfo
    {
        public new short Value
        {
            get { return (short) (PaymentStatusType) InternalValue; }
        }
    }
}
