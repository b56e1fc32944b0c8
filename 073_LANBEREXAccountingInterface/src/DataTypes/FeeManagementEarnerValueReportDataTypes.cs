/*
 * Carries the request and response for one fee earner's profile report. The criteria name one
 * employee and an assessment month, plus matter label filters. The response holds targets, one
 * actual row for the period and one for year to date, a list of comparative rows of that same
 * type, and lists of workload, aged billing and top fees-billed rows. These types are plain data
 * contracts with no logic, so every figure comes from whatever builds the response.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    [DataContract]
    public class FeeEarnerProfileReportCriteria
    {
        [DataMember]
        public long EmployeeID { get; set; }
        /// <summary>
        /// AssessmentMonth is a full DateTime, and nothing here restricts it to the first day of a
        /// month.
        /// </summary>
        [DataMember]
        public DateTime AssessmentMonth { get; set; }
        /// <summary>
        /// The included and excluded label ID arrays each pair with their own nullable operator,
        /// and all four members stay null unless set.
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

    [DataContract]
    public class FeeEarnerProfileReportData
    {
        [DataMember]
        public long EmployeeID { get; set; }
        [DataMember]
        public string EmployeeName { get; set; }
        [DataMember]
        public int FeeTargetUnits { get; set; }
        [DataMember]
        public decimal FeeTargetAmount { get; set; }
        /// <summary>
        /// PeriodActual, YTDPeriodActual and each ComparativePeriods entry share one row type, so a
        /// member added to FeeEarnerProfileReportDataRow appears in all three.
        /// </summary>
        [DataMember]
        public FeeEarnerProfileReportDataRow PeriodActual { get; set; }
        [DataMember]
        public FeeEarnerProfileReportDataRow YTDPeriodActual { get; set; }
        /// <summary>
        /// List members are null until assigned, and DataContractSerializer leaves them null when
        /// they are absent from the message, so readers can meet null as well as empty lists.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<FeeEarnerProfileReportDataRow> ComparativePeriods { get; set; }
        [DataMember]
        public System.Collections.Generic.List<FeeEarnerProfileReportWorkloadRow> MatterWorkloads { get; set; }
        [DataMember]
        public System.Collections.Generic.List<AgedBillingReportDataRow> AgingItems { get; set; }
        /// <summary>
        /// Both top lists use FeeEarnerProfileReportFeesBilledRow. Nothing in these types enforces
        /// the counts in their names, so list length depends on the code that fills them.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<FeeEarnerProfileReportFeesBilledRow> Top20ClientsFeesBilled { get; set; }
        [DataMember]
        public System.Collections.Generic.List<FeeEarnerProfileReportFeesBilledRow> Top10MattersFeesBilled { get; set; }
    }

    [DataContract]
    public class FeeEarnerProfileReportDataRow
    {
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public string PeriodName { get; set; }
        [DataMember]
        public string MonthCode { get; set; }
        [DataMember]
        public DateTime PeriodStart { get; set; }
        [DataMember]
        public DateTime PeriodEnd { get; set; }
        [DataMember]
        public string MatterCategory { get; set; }
        [DataMember]
        public decimal NonChargeableHours { get; set; }
        [DataMember]
        public decimal FeeNonChargeableAmount { get; set; }
        [DataMember]
        public decimal FeeNonChargeableHoursDailyAvg { get; set; }
        [DataMember]
        public decimal ChargeableHours { get; set; }
        /// <summary>
        /// The budget members are nullable while their actual counterparts are not, so a period
        /// with no budget stays distinct from a budget of zero.
        /// </summary>
        [DataMember]
        public decimal? ChargeableHoursBudget { get; set; }
        [DataMember]
        public decimal FeeChargeableHoursDailyAvg { get; set; }
        [DataMember]
        public decimal ChargeableAmount { get; set; }
        [DataMember]
        public decimal? ChargeableAmountBudget { get; set; }
        [DataMember]
        public decimal FeeChargeableAmountBilled { get; set; }
        [DataMember]
        public decimal BilledAmount { get; set; }
        [DataMember]
        public decimal? BilledAmountBudget { get; set; }
        [DataMember]
        public decimal FeesCollected { get; set; }
        [DataMember]
        public decimal? FeesCollectedBudget { get; set; }
        [DataMember]
        public decimal WIPWrittenUp { get; set; }
        [DataMember]
        public decimal WIPWrittenDown { get; set; }
        [DataMember]
        public decimal WIPWrittenOff { get; set; }
        [DataMember]
        public decimal FeesWrittenOff { get; set; }
        [DataMember]
        public decimal DisbursementRecorded { get; set; }
        [DataMember]
        public decimal DisbursementBilled { get; set; }
        [DataMember]
        public decimal DisbursementReceived { get; set; }
        [DataMember]
        public decimal DisbursementWrittenOff { get; set; }
        [DataMember]
        public int NumberOfMattersActingFor { get; set; }
        [DataMember]
        public decimal TotalMatterFeeEstimate { get; set; }
        [DataMember]
        public int NumOfIntroductions { get; set; }
        [DataMember]
        public int NumOfInProgressMatters { get; set; }
        [DataMember]
        public int NumOfCompletedMatters { get; set; }
        [DataMember]
        public decimal DebtorsCurrentAmount { get; set; }
        [DataMember]
        public decimal Debtors30DayAmount { get; set; }
        [DataMember]
        public decimal Debtors60DayAmount { get; set; }
        [DataMember]
        public decimal Debtors90DayAmount { get; set; }
        [DataMember]
        public decimal DebtorsWrittenOff { get; set; }
        [DataMember]
        public System.Collections.Generic.IList<decimal> BillingRates { get; set; }
        /// <summary>
        /// DaysOnLeave and DaysWorked are double, while the money and hour members are decimal.
        /// Combining them in arithmetic needs an explicit conversion.
        /// </summary>
        [DataMember]
        public double DaysOnLeave { get; set; }
        [DataMember]
        public double DaysWorked { get; set; }
    }

    [DataContract]
    public class FeeEarnerProfileReportWorkloadRow
    {
        [DataMember]
        public string MatterCategory { get; set; }

        /// <summary>
        /// The counts form a grid of three roles (acting for, responsible for and introduced) by
        /// three time columns named ThisMonth, LastMonth and SMLY.
        /// </summary>
        [DataMember]
        public int ActingForInProgressThisMonth { get; set; }
        [DataMember]
        public int ResponsibleForInProgressThisMonth { get; set; }
        [DataMember]
        public int IntroducedInProgressThisMonth { get; set; }

        [DataMember]
        public int ActingForInProgressLastMonth { get; set; }
        [DataMember]
        public int ResponsibleForInProgressLastMonth { get; set; }
        [DataMember]
        public int IntroducedInProgressLastMonth { get; set; }

        [DataMember]
        public int ActingForInProgressSMLY { get; set; }
        [DataMember]
        public int ResponsibleForInProgressSMLY { get; set; }
        [DataMember]
        public int IntroducedInProgressSMLY { get; set; }
    }

    [DataContract]
    public class FeeEarnerProfileReportFeesBilledRow
    {
        [DataMember]
        public string MatterName { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string MatterCategory { get; set; }
        /// <summary>
        /// FeesBilled is the only figure in the row. MatterName, ClientName and MatterCategory
        /// identify what it was billed against.
        /// </summary>
        [DataMember]
        public decimal FeesBilled { get; set; }
    }
}
