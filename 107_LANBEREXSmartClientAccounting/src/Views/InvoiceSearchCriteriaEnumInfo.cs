using System;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Wraps an enum entry whose underlying value fits in a short.
    /// </summary>
    public class InvoiceSearchCriteriaEnumInfo:EnumInfo
    {
        /// <summary>
        /// Gets the Enum value
        /// </summary>
        public short Value { get { return (short)InternalValue; } }
    }
}
