/*
 * Hides EnumInfo's Value with a nullable short: null when InternalValue is null, otherwise the
 * InvoiceStatusType's code.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    public class InvoiceStatusTypeInfo : EnumInfo
    {
        public new short? Value
        {
            get { return InternalValue != null ? (short?) (InvoiceStatusType) InternalValue : null; }
        }
    }
}
