/*
 * Carries the fee earner summary report. The criteria hold an optional date range, employee,
 * division and matter label filters. The response holds a date range and per-employee rows of
 * hour, amount, budget and write-off totals.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    [DataContract]
    public class FeeEarnerSummaryReportData
    {
        /// <summary>
        /// The response uses Range&lt;DateTime&gt; while the criteria use Range&lt;DateTime?&gt;,
        /// so whatever builds the response must give both ends a concrete date.
        /// </summary>
        [DataMember]
        public Range<DateTime> DateRange { get; set; }

        [DataMember]
        public IList<FeeEarnerSummaryReportDataRow> DataRows { get; set; }
    }

    [DataContract]
    public class FeeEarnerSummaryReportDataRow
    {
        [DataMember]
        public long EmployeeID { get; set; }
        [DataMember]
        public string EmployeeName { get; set; }
        [DataMember]
        public decimal NonChargeableHours { get; set; }
        [DataMember]
        public decimal ChargeableHours { get; set; }
        /// <summary>
        /// Budgets are nullable so that a missing budget stays distinct from zero. The actual
        /// figures are not nullable.
        /// </summary>
        [DataMember]
        public decimal? ChargeableHoursBudget { get; set; }
        [DataMember]
        public decimal ChargeableAmount { get; set; }
        [DataMember]
        public decimal? ChargeableAmountBudget { get; set; }
        [DataMember]
        public decimal BilledAmount { get; set; }
        [DataMember]
        public decimal? BilledAmountBudget { get; set; }
        [DataMember]
        public decimal FeesCollected { get; set; }
        [DataMember]
        public decimal? FeesCollectedBudget { get; set; }
        [DataMember]
        public int NumberOfMatters { get; set; }
        [DataMember]
        public decimal TotalMatterFeeEstimate { get; set; }
        [DataMember]
        public decimal ChargeableAmountBilled { get; set; }
        [DataMember]
        public decimal WIPWrittenUp { get; set; }
        [DataMember]
        public decimal WIPWrittenDown { get; set; }
        [DataMember]
        public decimal WIPWrittenOff { get; set; }
        [DataMember]
        public decimal FeesWrittenOff { get; set; }
        /// <summary>
        /// EffectiveRate is stored as sent, and nothing in this type derives it from the amounts
        /// and hours.
        /// </summary>
        [DataMember]
        public decimal EffectiveRate { get; set; }

    }

    [DataContract]
    public class FeeEarnerSummaryReportCriteria
    {
        [DataMember]
        public Range<DateTime?> DateRange { get; set; }

        /// <summary>
        /// EmployeeID and DivisionID are nullable, so either filter can be left unset.
        /// </summary>
        [DataMember]
        public long? EmployeeID { get; set; }

        [DataMember]
        public long? DivisionID { get; set; }

        /// <summary>
        /// Each label ID array pairs with its own nullable operator, and all of them stay null
        /// unless a caller sets them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long[] IncludedMatterLabelIds { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANBEREX.BusinessCore.Interface.Constants.SelectionCombinationOperator? IncludedMatterLabelsOperator { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long[] ExcludedMatterLabelIds { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANBEREX.BusinessCore.Interface.Constants.SelectionCombinationOperator? ExcludedMatterLabelsOperator { get; set; }
    }
}
