/*
 * Hides EnumInfo's Value with a short, read by casting InternalValue through int.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    public class AccountTypeInfo : EnumInfo
    {
        public new short Value
        {
            get { return (short)(int)InternalValue; }
        }
    }
}
