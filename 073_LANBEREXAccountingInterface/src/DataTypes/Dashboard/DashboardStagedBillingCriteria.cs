using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
    /// <summary>
    /// Filter for the staged billing panel. The start of Period serves both as a payment window
    /// bound and as the anchor for scheduled dates.
    /// </summary>
    [DataContract]
    public class DashboardStagedBillingCriteria
    {
        /// <summary>
        ///     Specifies the date period for things like payments received in the period. used
        ///     also as start date for determinenting scheduled events e.g invoice issue date
        /// </summary>
        [DataMember]
        public Range<DateTime> Period { get; set; }

        /// <summary>
        ///     Specifies how formatter should group staged transactions on the dashboard.
        /// </summary>
        [DataMember]
        public SegmentationMethod SegmentBy { get; set; }
    }
}
