/*
 * Carries the fee earner fee review report: criteria go in, and rows come back holding
 * month-to-date and year-to-date fee, budget and WIP figures per employee. Each row's variance and
 * percent properties are recomputed from its fee and budget properties on every read, so a caller
 * fills in fees and budgets and then reads the derived figures. The period type enum travels in
 * the criteria, and an EnumInfo subclass exposes the base's stored value as that enum.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.BusinessCore.Interface.Constants;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// DataContractSerializer rebuilds rows without calling a constructor. Every DataMember
    /// property is written out and read back, including the derived ones.
    /// </summary>
    [DataContract]
    public class FeeEarnerFeeReviewReportDataRow
    {
        public FeeEarnerFeeReviewReportDataRow()
        {
        }

        /// <summary>
        /// Nothing in this class reads ytdOnlyRow or mtdOnlyRow, so the derived figures are
        /// computed the same way whichever flag is set.
        /// </summary>
        [DataMember]
        public bool ytdOnlyRow { get; set; }

        [DataMember]
        public bool mtdOnlyRow { get; set; }

        [DataMember]
        public long EmployeeID { get; set; }
        [DataMember]
        public string EmployeeNumber { get; set; }
        [DataMember]
        public string EmployeeName { get; set; }
        [DataMember]
        public int Rate { get; set; }
        [DataMember]
        public decimal MTDFee { get; set; }
        [DataMember]
        public decimal MTDBudget { get; set; }
        [DataMember]
        public decimal MTDAdjustedBudget { get; set; }
        /// <summary>
        /// Every read of MTDVariance overwrites this field. A value stored through the setter, as
        /// during deserialization, is therefore replaced by MTDFee minus MTDBudget on the next
        /// read.
        /// </summary>
        private decimal mtdVariance;
        [DataMember]
        public decimal MTDVariance
        {
            get
            {
                // For example, MTDFee 1200 and MTDBudget 1500 give -300, so a negative result
                // means the fee is below budget.
                mtdVariance = this.MTDFee - this.MTDBudget;
                return mtdVariance;
            }
            set
            {
                mtdVariance = value;
            }
        }

        private decimal mtdAdjustedVariance;
        [DataMember]
        public decimal MTDAdjustedVariance
        {
            get
            {
                mtdAdjustedVariance = this.MTDFee - this.MTDAdjustedBudget;
                return mtdAdjustedVariance;
            }
            set
            {
                mtdAdjustedVariance = value;
            }
        }

        private decimal mtdPercent;
        [DataMember]
        public decimal MTDPercent
        {
            get
            {
                // A zero budget would make decimal division throw DivideByZeroException, so that
                // case yields 0 instead. A zero fee also yields 0, the same result the division
                // would give. Otherwise the result is a plain ratio, not scaled by 100: a fee of
                // 1500 over a budget of 1000 gives 1.5.
                if (this.MTDBudget == default(decimal) || this.MTDFee == default(decimal))
                {
                    this.mtdPercent = default(decimal);
                }
                else
                {
                    mtdPercent = this.MTDFee / this.MTDBudget;
                }
                return mtdPercent;
            }
            set
            {
                mtdPercent = value;
            }
        }

        private decimal mtdAdjustedPercent;
        [DataMember]
        public decimal MTDAdjustedPercent
        {
            get
            {
                // This follows the same rule as MTDPercent but divides by MTDAdjustedBudget: 900
                // over 1200 gives 0.75, and a zero adjusted budget gives 0.
                if (this.MTDAdjustedBudget == default(decimal) || this.MTDFee == default(decimal))
                {
                    this.mtdAdjustedPercent = default(decimal);
                }
                else
                {
                    mtdAdjustedPercent = this.MTDFee / this.MTDAdjustedBudget;
                }
                return mtdAdjustedPercent;
            }
            set
            {
                mtdAdjustedPercent = value;
            }
        }

        [DataMember]
        public decimal YTDFee { get; set; }
        [DataMember]
        public decimal YTDBudget { get; set; }
        [DataMember]
        public decimal YTDAdjustedBudget { get; set; }
        /// <summary>
        /// The year-to-date variance and percent members below mirror their month-to-date pairs.
        /// They use YTDFee with YTDBudget or YTDAdjustedBudget and are likewise recomputed on every
        /// read.
        /// </summary>
        private decimal ytdVariance;
        [DataMember]
        public decimal YTDVariance
        {
            get
            {
                ytdVariance = this.YTDFee - this.YTDBudget;
                return ytdVariance;
            }
            set
            {
                ytdVariance = value;
            }
        }

        private decimal ytdAdjustedVariance;
        [DataMember]
        public decimal YTDAdjustedVariance
        {
            get
            {
                ytdAdjustedVariance = this.YTDFee - this.YTDAdjustedBudget;
                return ytdAdjustedVariance;
            }
            set
            {
                ytdAdjustedVariance = value;
            }
        }

        private decimal ytdPercent;
        [DataMember]
        public decimal YTDPercent
        {
            get
            {
                if (this.YTDBudget == default(decimal) || this.YTDFee == default(decimal))
                {
                    this.ytdPercent = default(decimal);
                }
                else
                {
                    ytdPercent = this.YTDFee / this.YTDBudget;
                }
                return ytdPercent;
            }
            set
            {
                ytdPercent = value;
            }
        }

        private decimal ytdAdjustedPercent;
        [DataMember]
        public decimal YTDAdjustedPercent
        {
            get
            {
                if (this.YTDAdjustedBudget == default(decimal) || this.YTDFee == default(decimal))
                {
                    this.ytdAdjustedPercent = default(decimal);
                }
                else
                {
                    ytdAdjustedPercent = this.YTDFee / this.YTDAdjustedBudget;
                }
                return ytdAdjustedPercent;
            }
            set
            {
                ytdAdjustedPercent = value;
            }
        }


        [DataMember]
        public decimal WipTotal { get; set; }

        /// <summary>
        /// MonthPeriod is nullable, so a row can carry no month. When it is set, nothing here trims
        /// it to the first of a month.
        /// </summary>
        [DataMember]
        public System.DateTime? MonthPeriod { get; set; }
    }

    [DataContract]
    public class FeeEarnerFeeReviewReportCriteria
    {
        [DataMember]
        public DateTime PeriodStart { get; set; }
        [DataMember]
        public DateTime PeriodEnd { get; set; }
        /// <summary>
        /// PeriodType can be left null. PeriodStart and PeriodEnd are not nullable, so they always
        /// carry a value, which is DateTime.MinValue if never assigned.
        /// </summary>
        [DataMember]
        public FeeEarnerReviewReportPeriodType? PeriodType { get; set; }

        [DataMember]
        public bool HideZeroBudgetFeeEarners { get; set; }
        [DataMember]
        public bool HideZeroWIPFeeEarners { get; set; }
        [DataMember]
        public bool CalculateMonthlyBreakdown { get; set; }
        /// <summary>
        /// Each label ID array pairs with its own nullable operator, and all of them stay null
        /// unless a caller sets them.
        /// </summary>
        [DataMember]
        public long[] IncludedMatterLabelIds { get; set; }
        [DataMember]
        public SelectionCombinationOperator? IncludedMatterLabelsOperator { get; set; }
        [DataMember]
        public long[] ExcludedMatterLabelIds { get; set; }
        [DataMember]
        public SelectionCombinationOperator? ExcludedMatterLabelsOperator { get; set; }


    }

    /// <summary>
    /// There are no explicit values, so Month is 0 through CurrentYear at 4. Inserting a member
    /// shifts the number of every member after it.
    /// </summary>
    public enum FeeEarnerReviewReportPeriodType
    {
        Month,
        Quarter,
        Year,
        Custom,
        CurrentYear
    }

    public class FeeEarnerReviewReportPeriodTypeInfo : EnumInfo
    {
        /// <summary>The value as its enum, as the report views compare it (the base holds it as an object).</summary>
        public new FeeEarnerReviewReportPeriodType InternalValue
        {
            get { return (FeeEarnerReviewReportPeriodType)base.InternalValue; }
            set { base.InternalValue = value; }
        }

        public FeeEarnerReviewReportPeriodTypeInfo()
        {
        }
    }
}
