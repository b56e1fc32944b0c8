/*
 * Wraps one FeeEarnerWIPBillingCollectionReportData result for the dashboard, together with the
 * time it was made.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
    [DataContract]
    public class DashboardPeriodWBCData : IDashboardData
    {
        /// <summary>
        /// Set to local time at construction and not recomputed on deserialization.
        /// </summary>
        public DashboardPeriodWBCData()
        {
            UpdatedOn = DateTime.Now;
        }

        [DataMember]
        public FeeEarnerWIPBillingCollectionReportData Data { get; set; }

        [DataMember]
        public DateTime UpdatedOn { get; set; }
    }
}
