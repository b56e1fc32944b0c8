/*
 * Defines the result, row and criteria contracts for the aged WIP report. The criteria choose age
 * ranges, people, a department, a grouping, work item entry types, and client and matter label
 * filters. The result repeats the chosen names and flags next to its rows. Each row carries
 * per-period amounts as a serialized list plus four flat totals, and also a list and four totals
 * for adjusted amounts. Only the plain list fills its flat totals through a setter. The adjusted
 * list and the adjusted totals are independent auto properties.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class AgedWIPReportData
    {
        #region constructors
        #endregion

        #region private properties
        #endregion

        #region public properties
        [DataMember]
        public string DivisionName { get; set; }
        [DataMember]
        public IList<Range<System.DateTime?>> AgeRanges { get; set; }
        [DataMember]
        public string FeeEarner { get; set; }
        [DataMember]
        public string ActingPerson { get; set; }
        [DataMember]
        public string ResponsiblePerson { get; set; }
        [DataMember]
        public string ClientPartner { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public System.DateTime? BalanceAsAt { get; set; }
        [DataMember]
        public bool ReportOnBillingAmount { get; set; }
        [DataMember]
        public IList<AgedWIPReportDataRow> Rows { get; set; }
        /// <summary>
        /// Client and matter label names travel as single strings rather than lists.
        /// </summary>
        [DataMember]
        public string ClientlabelNames { get; set; }
        [DataMember]
        public string MatterLabelNames { get; set; }

        #endregion
    }

    [DataContract]
    public class AgedWIPReportDataRow
    {
        #region constructors
        #endregion

        #region private properties
        /// <summary>
        /// Serialized under the public name AgingPeriodTotals. Deserialization writes this field
        /// directly, so the property setter does not run, and the flat totals come from their own
        /// members.
        /// </summary>
        [DataMember(Name = "AgingPeriodTotals")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        private IList<decimal> _agingPeriodTotals;
        #endregion

        #region public properties
        [DataMember]
        public long MatterID { get; set; }
        [DataMember]
        public long FeeEarnerID { get; set; }
        [DataMember]
        public string MatterNumber { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string MatterDetails { get; set; }
        [DataMember]
        public decimal FeeEstimate { get; set; }
        [DataMember]
        public string FeeBasis { get; set; }
        [DataMember]
        public string FeeEarner { get; set; }
        [DataMember]
        public string FeeEarnerDepartment { get; set; }
        [DataMember]
        public string ResponsiblePerson { get; set; }
        [DataMember]
        public string ActingPerson { get; set; }
        [DataMember]
        public decimal AgingPeriod0Total { get; set; }
        [DataMember]
        public decimal AgingPeriod1Total { get; set; }
        [DataMember]
        public decimal AgingPeriod2Total { get; set; }
        [DataMember]
        public decimal AgingPeriod3Total { get; set; }
        [DataMember]
        public decimal AgingPeriod0AdjustedTotal { get; set; }
        [DataMember]
        public decimal AgingPeriod1AdjustedTotal { get; set; }
        [DataMember]
        public decimal AgingPeriod2AdjustedTotal { get; set; }
        [DataMember]
        public decimal AgingPeriod3AdjustedTotal { get; set; }
        /// <summary>
        /// Entries 0 to 2 fill the first three totals, and entry 3 onward is summed into
        /// AgingPeriod3Total, as in the aged disbursements row. For example, [1, 2, 3, 4, 5] gives
        /// 1, 2, 3 and 9.
        /// </summary>
        public IList<decimal> AgingPeriodTotals
        {
            get { return _agingPeriodTotals; }
            set
            {
                // Null zeroes all four totals. A list with fewer than four entries leaves the
                // totals past its length unchanged.
                if (value != null)
                {
                    if (value.Count >= 1) AgingPeriod0Total = value[0];
                    if (value.Count >= 2) AgingPeriod1Total = value[1];
                    if (value.Count >= 3) AgingPeriod2Total = value[2];
                    if (value.Count >= 4) AgingPeriod3Total = value.Skip(3).Sum(v => v);
                }
                else AgingPeriod0Total = AgingPeriod1Total = AgingPeriod2Total = AgingPeriod3Total = 0;
                // Stored by reference, so editing the list afterwards does not update the flat
                // totals.
                _agingPeriodTotals = value;
            }
        }
        /// <summary>
        /// Unlike AgingPeriodTotals, setting this list does not touch the four adjusted totals;
        /// they are set on their own.
        /// </summary>
        [DataMember]
        public IList<decimal> AgingPeriodAdjustedTotals { get; set; }
        #endregion
    }

    [DataContract]
    public class AgedWIPReportCriteria
    {
        [DataMember] public IList<Range<System.DateTime?>> AgeRanges { get; set; }
        [DataMember] public long? DivisionID { get; set; }
        [DataMember] public long? FeeEarnerID { get; set; }
        [DataMember] public long? ResponsiblePersonID { get; set; }
        [DataMember] public long? ActingPersonID { get; set; }
        [DataMember] public long? ClientPartnerID { get; set; }
        [DataMember] public System.DateTime? BalanceAsAt { get; set; }
        /// <summary>
        /// The criteria carry two separate optional dates, a balance date and a report date, and
        /// either may be left null.
        /// </summary>
        [DataMember] public System.DateTime? ReportAsAt { get; set; }
        [DataMember] public bool ReportOnBillingAmount { get; set; }
        [DataMember] public AgedWIPReportGrouping Grouping { get; set; }
        [DataMember] public string FeeEarnerDepartment { get; set; }
        [DataMember] public short[] WorkItemEntryTypes { get; set; }
        [DataMember] public bool Recalculate { get; set; }
        [DataMember] public long[] IncludedMatterLabelIds { get; set; }
        [DataMember] public LANBEREX.BusinessCore.Interface.Constants.SelectionCombinationOperator? IncludedMatterLabelsOperator { get; set; }
        [DataMember] public long[] ExcludedMatterLabelIds { get; set; }
        [DataMember] public LANBEREX.BusinessCore.Interface.Constants.SelectionCombinationOperator? ExcludedMatterLabelsOperator { get; set; }
        /// <summary>
        /// Client labels come as IDs only, with no combining operator, unlike the matter label
        /// filters above.
        /// </summary>
        [DataMember] public long[] ClientLabelIds { get; set; }
    }
}
