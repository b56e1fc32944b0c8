namespace LANBEREX.Accounting.Interface.DataTypes
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a row of fee earner WIP, billing and collection report data.
    /// </summary>
    [DataContract]
    public class FeeEarnerWIPBillingCollectionReportDataRow : FeeEarnerWIPBillingCollectionReportDataRowAggregate
    {
        /// <summary>
        /// Passes the matter, fee earner and month period straight to the aggregate base; a null
        /// matter or month is allowed through unchanged.
        /// </summary>
        public FeeEarnerWIPBillingCollectionReportDataRow(long? matterID, long feeEarnerID, DateTime? monthPeriod) :
            base(matterID, feeEarnerID, monthPeriod)
        {
        }

        /// <summary>
        /// Parameterless constructor for callers that fill the row through its setters.
        /// </summary>
        public FeeEarnerWIPBillingCollectionReportDataRow()
        {
        }

        [DataMember]
        public string MatterNumber { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string MatterTitle { get; set; }

        [DataMember]
        public string FeeEarnerNumber { get; set; }

        [DataMember]
        public string FeeEarnerName { get; set; }

        [DataMember]
        public string ResponsiblePerson { get; set; }

        [DataMember]
        public string ActingPerson { get; set; }

        [DataMember]
        public string IntroducerName { get; set; }

        /// <summary>
        /// Fee Earner's Chargeable Target -- from the Resource
        /// </summary>
        [DataMember]
        public decimal? FeeEarnerChargeableTarget { get; set; }

        /// <summary>
        /// Fee Earner's Adjusted Chargeable Target -- adjusted for approved leave
        /// </summary>
        [DataMember]
        public decimal? FeeEarnerAdjustedChargeableTarget { get; set; }

        /// <summary>
        /// Fee EArner's Chargeable Hours target
        /// </summary>
        [DataMember]
        public decimal? FeeEarnerChargeableHoursTarget { get; set; }

        /// <summary>
        /// Fee Earner's Adjusted Chargeable Hours target -- adjusted for leave
        /// </summary>
        [DataMember]
        public decimal? FeeEarnerAdjustedChargeableHoursTarget { get; set; }

        /// <summary>
        /// Fee Earner's Billing Target -- from the Resource
        /// </summary>
        [DataMember]
        public decimal? FeeEarnerBillingTarget { get; set; }

        /// <summary>
        /// Fee EArners Billing Target -- adjusted for leave
        /// </summary>
        [DataMember]
        public decimal? FeeEarnerAdjustedBillingTarget { get; set; }

        /// <summary>
        /// Fee Earner's Collection Target -- from Resource
        /// </summary>
        [DataMember]
        public decimal? FeeEarnerCollectionTarget { get; set; }

        /// <summary>
        /// Fee Earner's Collection Target -- adjusted for leave
        /// </summary>
        [DataMember]
        public decimal? FeeEarnerAdjustedCollectionTarget { get; set; }

        /// <summary>
        /// Fee Earner's Non Chargeable Target -- from the Resource
        /// </summary>
        [DataMember]
        public decimal? FeeEarnerNonChargeableTarget { get; set; }

        /// <summary>
        /// Fee Earner's Non Chargeable Target -- adjusted for leave
        /// </summary>
        [DataMember]
        public decimal? FeeEarnerAdjustedNonChargeableTarget { get; set; }

        /// <summary>
        /// Non-nullable, so a row with no client date carries DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime ClientOpenedOn { get; set; }

        [DataMember]
        public DateTime MatterInstructionDate { get; set; }

        /// <summary>
        /// Nullable because a matter that is still open has no completion date.
        /// </summary>
        [DataMember]
        public DateTime? MatterCompletionDate { get; set; }

        /// <summary>
        /// Matter counts are plain ints and read as zero when nothing was set.
        /// </summary>
        [DataMember]
        public int MattersActingOpened { get; set; }

        [DataMember]
        public int MattersActingClosed { get; set; }

        [DataMember]
        public int MattersResponsibleOpened { get; set; }

        [DataMember]
        public int MattersResponsibleClosed { get; set; }

        /// <summary>
        /// Indicates the fee earner's Billable Fees entered against the matter
        /// - "what the fee earner billed" for the matter, includes Nb and Nc
        /// </summary>
        [DataMember]
        public decimal BillableBillingValue { get; set; }

        /// <summary>
        /// Indicates the fee earner's Billable Fees entered against the matter
        /// - "what the fee earner billed" for the matter, includes Nb and Nc
        /// </summary>
        [DataMember]
        public long BillableBillingUnits { get; set; }

        /// <summary>
        /// Nullable double, unlike the decimal money fields, so "no leave figure" stays distinct
        /// from zero days.
        /// </summary>
        [DataMember]
        public double? LeaveDays { get; set; }
    }
}
