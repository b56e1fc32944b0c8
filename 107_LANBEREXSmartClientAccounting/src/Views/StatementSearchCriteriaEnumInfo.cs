/*
 * Exposes the enum entry's internal value cast to a short.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class StatementSearchCriteriaEnumInfo : EnumInfo
    {
        public short Value => (short)InternalValue;
    }
}
