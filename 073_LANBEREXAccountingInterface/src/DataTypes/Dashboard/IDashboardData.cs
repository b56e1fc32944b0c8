using System;

namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
    /// <summary>
    /// Represent the basic type of dashboard data that has <see cref="UpdatedOn"/> property for client side to check if it needs to refresh some grids which are affected.
    /// </summary>
    public interface IDashboardData
    {
        /// <summary>
        /// Gets or sets the last updated datetime.
        /// </summary>
        DateTime UpdatedOn { get; set; }
    }
}
