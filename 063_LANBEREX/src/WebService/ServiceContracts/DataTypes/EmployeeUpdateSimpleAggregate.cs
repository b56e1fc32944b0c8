using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    /// <summary>
    /// Update request carrying the employee ID and the fields to change, not the whole employee
    /// graph.
    /// </summary>
    [DataContract]
    public class EmployeeUpdateSimpleAggregate
    {
        [DataMember]
        public Int64 EmployeeID { get; set; }

        [DataMember]
        public Int64? RateSetID { get; set; }

        /// <summary>
        /// Plain Boolean, so an omitted value arrives as false.
        /// </summary>
        [DataMember]
        public Boolean ReallocateFees { get; set; }

        [DataMember]
        public Int64? CostCentreID { get; set; }

        /// <summary>Gets or sets the value of the daily target
        /// of how many units this employee should cover each
        /// weekday. </summary>
        [DataMember]
        public Int32? DailyTargetUnits { get; set; }

        /// <summary>
        /// WCF Supplementary property formatting value of the daily target
        /// of how many units this employee should cover each
        /// weekday. Binding 'PerDayTargetUnits' ="[expand((Day:)),DailyTargetUnits]"
        /// i.e. expression = "Day: 3"
        /// </summary>
        [DataMember]
        public String PerDayTargetUnits { get; set; }

        /// <summary>
        /// Gets or sets the target value of units.
        /// To having reached in a week excluding the weekend.
        /// </summary>
        [DataMember]
        public Int32? WeeklyTargetUnits { get; set; }

        /// <summary>
        /// Gets or sets the value of the daily target
        /// of how many units this employee should cover each
        /// weekday. 
        /// </summary>
        [DataMember]
        public Decimal? DailyTargetAmount { get; set; }

        /// <summary>
        /// WCF Supplementary property formatting value of the daily target
        /// of how many units this employee should cover each
        /// weekday. Binding 'PerDayTargetAmount' ="[expand((Day:)),DailyTargetAmount]"
        /// </summary>
        [DataMember]
        public String PerDayTargetAmount { get; set; }

        /// <summary>
        /// Gets or sets the target value of amount.
        /// To having reached in a week excluding the weekend.
        /// </summary>
        [DataMember]
        public Decimal? WeeklyTargetAmount { get; set; }

        /// <summary>Gets or sets the value of the daily target
        /// of how many units this employee should cover each
        /// weekday. </summary>
        [DataMember]
        public Int32? DailyNonChargeableTargetUnits { get; set; }

        /// <summary>
        /// WCF Supplementary property formatting value of the daily target
        /// of how many units this employee should cover each
        /// weekday. Binding 'PerDayNonChargeableTargetUnits' ="[expand((Day:)),DailyNonChargeableTargetUnits]"
        /// </summary>
        [DataMember]
        public String PerDayNonChargeableTargetUnits { get; set; }

        /// <summary>
        /// Gets or sets the target value of units.
        /// To having reached in a week excluding the weekend.
        /// </summary>
        [DataMember]
        public Int32? WeeklyNonChargeableTargetUnits { get; set; }

        /// <summary>
        /// Gets or sets the value of the daily target
        /// of how many units this employee should cover each
        /// weekday. 
        /// </summary>
        [DataMember]
        public Decimal? DailyNonChargeableTargetAmount { get; set; }

        /// <summary>
        /// WCF Supplementary property formatting value of the daily target
        /// of how many units this employee should cover each
        /// weekday. Binding 'PerDayNonChargeableTargetAmount' ="[expand((Day:)),DailyNonChargeableTargetAmount]"
        /// </summary>
        [DataMember]
        public String PerDayNonChargeableTargetAmount { get; set; }

        /// <summary>
        /// Gets or sets the target value of amount.
        /// To having reached in a week excluding the weekend.
        /// </summary>
        [DataMember]
        public Decimal? WeeklyNonChargeableTargetAmount { get; set; }

        /// <summary>
        /// Sent as a plain string.
        /// </summary>
        [DataMember]
        public String StorageID { get; set; }

        /// <summary>
        /// LEDES Job Title Code (up to 4 digits)
        /// </summary>
        [DataMember]
        public String LedesJobTitleCode { get; set; }
    }
}
