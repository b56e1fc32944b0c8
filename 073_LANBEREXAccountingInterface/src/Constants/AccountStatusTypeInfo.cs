/*
 * Metadata entry for AccountStatusType: Value unboxes the stored enum, then narrows it to short.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants {
    public class AccountStatusTypeInfo : EnumInfo {
        public virtual short Value { get { return (short) (AccountStatusType) InternalValue; } }
    }
}
