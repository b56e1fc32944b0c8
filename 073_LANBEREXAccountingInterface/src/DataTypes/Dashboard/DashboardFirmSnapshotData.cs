/*
 * Holds a firm-wide dashboard snapshot: billed and collected amounts as actual-versus-budget pairs
 * for this month and last month, counts of matters opened and completed in each month, and the
 * time the snapshot was produced.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
    [DataContract]
    public class DashboardFirmSnapshotData : IDashboardData
    {
        /// <summary>
        /// UpdatedOn is stamped with local time only when the object is built through this
        /// constructor; DataContractSerializer skips constructors, so a deserialized copy keeps the
        /// serialized UpdatedOn.
        /// </summary>
        public DashboardFirmSnapshotData()
        {
            UpdatedOn = DateTime.Now;
        }

        [DataMember]
        public decimal BilledThisMonthActual { get; set; }

        [DataMember]
        public decimal BilledThisMonthBudget { get; set; }

        [DataMember]
        public decimal BilledLastMonthActual { get; set; }

        [DataMember]
        public decimal BilledLastMonthBudget { get; set; }

        [DataMember]
        public decimal CollectedThisMonthActual { get; set; }

        [DataMember]
        public decimal CollectedThisMonthBudget { get; set; }

        [DataMember]
        public decimal CollectedLastMonthActual { get; set; }

        [DataMember]
        public decimal CollectedLastMonthBudget { get; set; }

        [DataMember]
        public int MattersOpenedThisMonth { get; set; }

        [DataMember]
        public int MattersCompletedThisMonth { get; set; }

        [DataMember]
        public int MattersOpenedLastMonth { get; set; }

        [DataMember]
        public int MattersCompletedLastMonth { get; set; }

        [DataMember]
        public DateTime UpdatedOn { get; set; }
    }
}
