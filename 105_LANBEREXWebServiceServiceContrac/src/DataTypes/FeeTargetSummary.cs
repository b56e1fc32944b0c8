/*
 * Carries chargeable and non-chargeable fee targets beside the amounts recorded so far for a
 * month, a week and a day, as twelve decimal members.
 */
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class FeeTargetSummary
    {
        /// <summary>
        /// The monthly target pair is followed by the month-to-date pair. The day and week groups
        /// below repeat the same four-member layout.
        /// </summary>
        [DataMember]
        public decimal MonthlyChargeableTarget { get; set; }

        [DataMember]
        public decimal MonthlyNonChargeableTarget { get; set; }

        /// <summary>
        /// To-date values are stored as given. Nothing here computes progress against a target, so
        /// a caller has to compare the two pairs itself.
        /// </summary>
        [DataMember]
        public decimal MonthToDateChargeable { get; set; }

        [DataMember]
        public decimal MonthToDateNonChargeable { get; set; }

        [DataMember]
        public decimal DailyChargeableTarget { get; set; }

        [DataMember]
        public decimal DailyNonChargeableTarget { get; set; }

        [DataMember]
        public decimal DayToDateChargeable { get; set; }

        [DataMember]
        public decimal DayToDateNonChargeable { get; set; }

        [DataMember]
        public decimal WeeklyChargeableTarget { get; set; }

        [DataMember]
        public decimal WeeklyNonChargeableTarget { get; set; }

        [DataMember]
        public decimal WeekToDateChargeable { get; set; }

        [DataMember]
        public decimal WeekToDateNonChargeable { get; set; }
    }
}
