using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Invoice Item type info wrapper class for MVVM purposes
    /// </summary>
    public class InvoiceItemTypeInfo : EnumInfo
    {
        /// <summary>
        /// Virtual, so derived wrappers can map item types differently. It unboxes as
        /// InvoiceItemType and then narrows to short.
        /// </summary>
        public new virtual short Value
        {
            get { return (short) (InvoiceItemType) InternalValue; }
        }
    }
}
