using LANBEREX.Infrastructure.Library.DataTypes;
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
    /// <summary>
    /// Filter for the firm snapshot. Only the date range is carried.
    /// </summary>
    [DataContract]
    public class DashboardFirmSnapshotCriteria
    {
        /// <summary>
        ///     A start and end date for the criteria
        /// </summary>
        [DataMember]
        public Range<DateTime> Period { get; set; }
    }
}
