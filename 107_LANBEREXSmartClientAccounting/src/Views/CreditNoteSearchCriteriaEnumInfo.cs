/*
 * Exposes the base EnumInfo's InternalValue, cast to short, through the read-only Value property.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Library;
namespace LANBEREX.SmartClient.Accounting.Views
{
    public class CreditNoteSearchCriteriaEnumInfo : EnumInfo
    {
        public short Value
        {
            get
            {
                return (short)InternalValue;
            }
        }
    }
}
