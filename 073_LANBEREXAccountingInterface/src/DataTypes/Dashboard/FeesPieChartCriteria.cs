using LANBEREX.Infrastructure.Library.DataTypes;
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
    /// <summary>
    /// Filter for the fees pie chart. Both members are serialised, so client and service must agree
    /// on the Range and SegmentationMethod contracts.
    /// </summary>
    [DataContract]
    public class FeesPieChartCriteria
    {
        /// <summary>
        ///     Specifies the date period
        /// </summary>
        [DataMember]
        public Range<DateTime> Period { get; set; }

        /// <summary>
        ///     Specifies how data should be segmented
        /// </summary>
        [DataMember]
        public SegmentationMethod SegmentBy { get; set; }
    }
}
