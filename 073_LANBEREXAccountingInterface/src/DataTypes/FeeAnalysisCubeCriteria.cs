#region Using Directives

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library.DataTypes;
using System;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// Provides criteria for building a Fee Analysis Cube
    /// </summary>
    [DataContract]
    public class FeeAnalysisCubeCriteria
    {
        /// <summary>
        /// Gets or sets the period to use in the FAC.
        /// </summary>
        [DataMember]
        public Range<DateTime>? Period { get; set; }

        /// <summary>
        /// Gets or sets the matter label ids.
        /// </summary>
        /// <value>The matter label ids.</value>
        [DataMember]
        public long[] MatterLabelIds { get; set; }
    }
}
