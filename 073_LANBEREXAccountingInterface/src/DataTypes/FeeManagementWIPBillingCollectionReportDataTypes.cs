/*
 * Carries the fee earner WIP, billing and collection report. The report object holds the criteria
 * as strings and nullable period dates, plus report rows and per-department percent summaries. A
 * separate aggregate type holds totals keyed by fee earner, matter and month period, covering
 * hours, units, values, write-offs and balances. Its keyed constructor fills only the key members
 * and leaves every total at zero.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    [DataContract]
    public class FeeEarnerWIPBillingCollectionReportData
    {
        /// <summary>
        /// The criteria members are plain strings and the period bounds are nullable, so any of
        /// them can be absent.
        /// </summary>
        [DataMember]
        public string CriteriaFeeEarner { get; set; }

        [DataMember]
        public string CriteriaActingPerson { get; set; }

        [DataMember]
        public string CriteriaResponsiblePerson { get; set; }

        [DataMember]
        public string CriteriaClientPartner { get; set; }

        [DataMember]
        public string CriteriaClientName { get; set; }

        [DataMember]
        public string CriteriaDivisionName { get; set; }

        [DataMember]
        public string CriteriaIntroducer { get; set; }

        [DataMember]
        public string CriteriaDepartment { get; set; }
        [DataMember]
        public string CriteriaMatterNumber { get; set; }
        [DataMember]
        public string GroupBy { get; set; }
        [DataMember]
        public DateTime? CriteriaPeriodStart { get; set; }
        [DataMember]
        public DateTime? CriteriaPeriodEnd { get; set; }

        [DataMember]
        public List<FeeEarnerWIPBillingCollectionReportDataRow> Rows { get; set; }

        [DataMember]
        public List<FeeEarnerPerformanceReportDepartmentRow> DepartmentSummaries { get; set; }

    }

    [DataContract]
    public class FeeEarnerPerformanceReportDepartmentRow
    {
        [DataMember]
        public string DepartmentName { get; set; }
        /// <summary>
        /// Both percents are nullable, so a department can lack either figure. No range is
        /// enforced, so a 0 to 1 ratio and a 0 to 100 value look alike here.
        /// </summary>
        [DataMember]
        public decimal? PercentWIP { get; set; }
        [DataMember]
        public decimal? PercentFee { get; set; }
    }

    [DataContract]
    public class FeeEarnerWIPBillingCollectionReportDataRowAggregate
    {
        /// <summary>
        /// The parameterless constructor leaves every member at its default. DataContractSerializer
        /// rebuilds instances without calling any constructor.
        /// </summary>
        public FeeEarnerWIPBillingCollectionReportDataRowAggregate() { }
        /// <summary>
        /// A null matterID leaves MatterID at its default of 0. For example, (null, 42, a month)
        /// gives MatterID 0, FeeEarnerID 42 and that month.
        /// </summary>
        public FeeEarnerWIPBillingCollectionReportDataRowAggregate(long? matterID, long feeEarnerID, DateTime? monthPeriod)
        {
            if (matterID.HasValue)
                this.MatterID = matterID.Value;

            this.FeeEarnerID = feeEarnerID;
            this.MonthPeriod = monthPeriod;
        }

        [DataMember]
        public long FeeEarnerID { get; set; }
        [DataMember]
        public string MatterCategory { get; set; }
        [DataMember]
        public DateTime? MonthPeriod { get; set; }

        [DataMember]
        public long MatterID { get; set; }

        [DataMember]
        public long DivisionID { get; set; }

        [DataMember]
        public long ClientID { get; set; }

        /// <summary>
        /// Client and matter labels are carried as single strings, unlike the long arrays in the
        /// criteria types, and these types fix no format for them.
        /// </summary>
        [DataMember]
        public string ClientLabelIDs { get; set; }

        [DataMember]
        public string MatterLabelIDs { get; set; }

        [DataMember]
        public long ActingPersonID { get; set; }

        [DataMember]
        public long ResponsiblePersonID { get; set; }

        /// <summary>
        /// IntroducerID is nullable but ActingPersonID and ResponsiblePersonID are not. A missing
        /// introducer is therefore null, while a missing acting or responsible person would be 0.
        /// </summary>
        [DataMember]
        public long? IntroducerID { get; set; }

        [DataMember]
        public string FeeEarnerDepartment { get; set; }

        [DataMember]
        public string FeeEarnerJobTitle { get; set; }

        [DataMember]
        public decimal BilledFees { get; set; }
        [DataMember]
        public decimal CreditedFees { get; set; }

        [DataMember]
        public decimal BilledDisbursements { get; set; }

        [DataMember]
        public decimal CollectedFees { get; set; }

        [DataMember]
        public decimal CollectedDisbursements { get; set; }

        [DataMember]
        public decimal ChargeableHours { get; set; }

        [DataMember]
        public decimal ChargeableValue { get; set; }

        [DataMember]
        public decimal ChargeableBillingValue { get; set; }

        /// <summary>
        /// ChargeableUnits, NonChargeableUnits, WrittenOffUnits and BillableUnits are long, but
        /// ChargeableBillingUnits is decimal. Summing the mixed unit members widens the result to
        /// decimal.
        /// </summary>
        [DataMember]
        public long ChargeableUnits { get; set; }

        [DataMember]
        public decimal ChargeableBillingUnits { get; set; }

        [DataMember]
        public decimal NonChargeableHours { get; set; }

        [DataMember]
        public decimal NonChargeableValue { get; set; }

        [DataMember]
        public long NonChargeableUnits { get; set; }

        [DataMember]
        public decimal WrittenOffWIP { get; set; }

        [DataMember]
        public decimal WrittenOffFees { get; set; }

        [DataMember]
        public decimal WrittenOffDisbursements { get; set; }

        [DataMember]
        public decimal WrittenOffHours { get; set; }

        [DataMember]
        public long WrittenOffUnits { get; set; }

        [DataMember]
        public long BillableUnits { get; set; }

        [DataMember]
        public decimal BillableValue { get; set; }

        [DataMember]
        public decimal WIPBilled { get; set; }

        [DataMember]
        public decimal WIPBilledHours { get; set; }

        [DataMember]
        public decimal WIPWrittenUp { get; set; }

        [DataMember]
        public decimal WIPWrittenDown { get; set; }

        /// <summary>
        /// The four balance members are stored values with no link to the flow totals above.
        /// Nothing here checks that they agree with the billed, collected or written-off amounts.
        /// </summary>
        [DataMember]
        public decimal CumulativeWIPBalance { get; set; }

        [DataMember]
        public decimal DebtorBalance { get; set; }

        [DataMember]
        public decimal CurrentDebtorBalance { get; set; }

        [DataMember]
        public decimal CurrentWIPBalance { get; set; }

        [DataMember]
        public int IntroducerMatters { get; set; }

        [DataMember]
        public int NumOfWorkDays { get; set; }



    }

}
