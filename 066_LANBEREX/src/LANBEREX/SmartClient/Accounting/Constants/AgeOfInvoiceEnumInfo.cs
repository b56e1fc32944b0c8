/*
 * Exposes the inherited InternalValue, narrowed to a short, through the read-only Value property.
 */
#region

using LANBEREX.Infrastructure.Interface;

#endregion

namespace LANBEREX.SmartClient.Accounting.Constants
{
    public class AgeOfInvoiceEnumInfo : EnumInfo
    {
        public short Value
        {
            get { return (short)InternalValue; }
        }
    }
}
