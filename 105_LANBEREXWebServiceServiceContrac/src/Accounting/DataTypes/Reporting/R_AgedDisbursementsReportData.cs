/*
 * Defines the result, row and criteria contracts for the aged disbursements report. The criteria
 * filter by division, responsible and acting person, department, disbursement type, and included
 * or excluded matter labels, and they choose a grouping and age ranges. The result repeats the
 * chosen filters as names next to the rows. Each row keeps its per-period amounts both as a
 * serialized list and as four flat totals. Setting the list fills the flat totals, and the last
 * total takes in every period from the fourth on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class AgedDisbursementsReportData
    {
        [DataMember] public string DivisionName { get; set; }
        [DataMember] public DateTime BalanceAsAt { get; set; }
        [DataMember] public IList<Range<DateTime?>> AgeRanges { get; set; }
        [DataMember] public string FeeEarner { get; set; }
        [DataMember] public string ActingPerson { get; set; }
        [DataMember] public string ResponsiblePerson { get; set; }
        [DataMember] public string DepartmentName { get; set; }
        [DataMember] public IList<AgedDisbursementsReportDataRow> Rows { get; set; }
    }

    [DataContract]
    public class AgedDisbursementsReportDataRow
    {
        #region private properties
        /// <summary>
        /// Serialized under the public name AgingPeriodTotals. The field itself is the data member,
        /// so deserialization fills it directly and does not run the property setter. The four flat
        /// totals therefore arrive from their own members.
        /// </summary>
        [DataMember(Name = "AgingPeriodTotals")]
        private IList<decimal> _agingPeriodTotals;
        #endregion

        #region public properties
        [DataMember]
        public long MatterID { get; set; }
        [DataMember]
        public string MatterNumber { get; set; }
        [DataMember]
        public long ClientID { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string MatterDetails { get; set; }
        [DataMember]
        public decimal FeeEstimate { get; set; }
        [DataMember]
        public string ResponsiblePerson { get; set; }
        [DataMember]
        public long? ResponsiblePersonID { get; set; }
        [DataMember]
        public string ActingPerson { get; set; }
        [DataMember]
        public long? ActingPersonID { get; set; }
        [DataMember]
        public string ActingPersonDepartment { get; set; }
        [DataMember]
        public decimal AgingPeriod0Total { get; set; }
        [DataMember]
        public decimal AgingPeriod1Total { get; set; }
        [DataMember]
        public decimal AgingPeriod2Total { get; set; }
        [DataMember]
        public decimal AgingPeriod3Total { get; set; }
        /// <summary>
        /// Setting the list copies it into the four flat totals. Indexes 0 to 2 go to the first
        /// three, and index 3 plus every later entry are summed into AgingPeriod3Total. For
        /// example, [10, 20, 30, 40, 50] gives 10, 20, 30 and 90.
        /// </summary>
        public IList<decimal> AgingPeriodTotals
        {
            get { return _agingPeriodTotals; }
            set
            {
                // A null list resets all four totals to zero, while an empty list changes none of
                // them.
                if (value != null)
                {
                    // A shorter list overwrites only as many totals as it has entries. With [5,
                    // 6], the third and fourth totals keep whatever they held before.
                    if (value.Count >= 1) AgingPeriod0Total = value[0];
                    if (value.Count >= 2) AgingPeriod1Total = value[1];
                    if (value.Count >= 3) AgingPeriod2Total = value[2];
                    if (value.Count >= 4) AgingPeriod3Total = value.Skip(3).Sum(v => v);
                }
                else AgingPeriod0Total = AgingPeriod1Total = AgingPeriod2Total = AgingPeriod3Total = 0;
                // The list is stored by reference as given. Later changes to it are not reflected
                // in the flat totals, which are computed only here.
                _agingPeriodTotals = value;
            }
        }
        [DataMember]
        public long? DisbursementID { get; set; }
        [DataMember]
        public DateTime? EntryDate { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public long DivisionID { get; set; }
        #endregion
    }

    [DataContract]
    public class AgedDisbursementsReportCriteria
    {
        /// <summary>
        /// Rows expose four flat totals no matter how many ranges are given here.
        /// </summary>
        [DataMember] public IList<Range<DateTime?>> AgeRanges { get; set; }
        [DataMember] public long? DivisionID { get; set; }
        [DataMember] public long? ResponsiblePersonID { get; set; }
        [DataMember] public long? ActingPersonID { get; set; }
        [DataMember] public string Department { get; set; }
        [DataMember] public DateTime? BalanceAsAt { get; set; }
        [DataMember] public AgedDisbursementsReportGrouping Grouping { get; set; }
        [DataMember] public DisbursementType? DisbursementType { get; set; }
        [DataMember] public bool ShowListing { get; set; }
        /// <summary>
        /// Matter label filters come as ID arrays, each with its own nullable combining operator:
        /// one pair for labels to include and one for labels to exclude.
        /// </summary>
        [DataMember] public long[] IncludedMatterLabelIds { get; set; }
        [DataMember] public LANBEREX.BusinessCore.Interface.Constants.SelectionCombinationOperator? IncludedMatterLabelsOperator { get; set; }
        [DataMember] public long[] ExcludedMatterLabelIds { get; set; }
        [DataMember] public LANBEREX.BusinessCore.Interface.Constants.SelectionCombinationOperator? ExcludedMatterLabelsOperator { get; set; }
        [DataMember] public bool Recalculate { get; set; }
    }
}
