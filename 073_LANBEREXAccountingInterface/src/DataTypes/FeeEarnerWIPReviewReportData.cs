/*
 * Holds a fee earner WIP review report result: the as-at date, completed and total workday counts
 * for the month, and a list of FeeEarnerWIPReviewReportDataRow entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;


namespace LANBEREX.Accounting.Interface.DataTypes
{
    [DataContract]
    public class FeeEarnerWIPReviewReportData
    {
        [DataMember]
        public DateTime AsAtDate { get; set; }

        [DataMember]
        public int WorkdaysCompleted { get; set; }

        [DataMember]
        public int WorkdaysThisMonth { get; set; }

        [DataMember]
        public IList<FeeEarnerWIPReviewReportDataRow> DataRows { get; set; }
    }
}
