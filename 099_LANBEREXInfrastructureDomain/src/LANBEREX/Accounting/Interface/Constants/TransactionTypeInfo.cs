/*
 * Hides EnumInfo's Value with the TransactionType held in InternalValue, returned as its short
 * code written as text.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    [System.Serializable]
    public class TransactionTypeInfo : EnumInfo
    {
        public new string Value
        {
            get { return ((short) (TransactionType) InternalValue).ToString(); }
        }
    }
}
