using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Contains metadata about <see cref="DefaultDashboardStartDate"/> enumeration.
    /// </summary>
    public class DefaultDashboardStartDateInfo : EnumInfo
    {
        /// <summary>
        /// Gets the value associated with this row.
        /// </summary>
        public short Value
        {
            // Unboxed via DefaultDashboardStartDate and narrowed to short.
            get { return (short) (DefaultDashboardStartDate) InternalValue; }
        }
    }
}
