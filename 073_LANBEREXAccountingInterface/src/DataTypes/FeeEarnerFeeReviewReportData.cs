#region Using Directives

using LANBEREX.Infrastructure.Domain;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// Provides the criteria/data used to produce the fee earner fee review report.
    /// </summary>
    [DataContract]
    public class FeeEarnerFeeReviewReportData
    {
        /// <summary>
        /// Gets or sets the date the fee earner fee review period begins.
        /// </summary>
        [DataMember]
        public DateTime PeriodStart { get; set; }

        /// <summary>
        /// Gets or sets the date/time to end the review - ie as at the date/00.00.00.000 hrs
        /// </summary>
        [DataMember]
        public DateTime AsAtDate { get; set; }

        /// <summary>
        /// Gets or sets the period type to which the data applies.
        /// Quarter or Month
        /// </summary>
        [DataMember]
        public string PeriodType { get; set; }

        /// <summary>
        /// Gets or sets the number of working days the user has completed so far thus far this month.
        /// </summary>
        [DataMember]
        public int WorkdaysCompleted { get; set; }

        /// <summary>
        /// Gets or sets the total number of working days in this month.
        /// </summary>
        [DataMember]
        public int WorkdaysThisMonth { get; set; }

        /// <summary>
        /// Gets or sets the rows of data to show.
        /// </summary>
        [DataMember]
        public IList<FeeEarnerFeeReviewReportDataRow> DataRows { get; set; }
    }
}
