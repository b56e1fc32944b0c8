/*
 * Hides EnumInfo's Value with the LabelType held in InternalValue, returned as its short code
 * written as text.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    [System.Serializable]
    public class LabelTypeInfo : EnumInfo
    {
        public new string Value
        {
            get { return ((short) (LabelType) InternalValue).ToString(); }
        }
    }
}
