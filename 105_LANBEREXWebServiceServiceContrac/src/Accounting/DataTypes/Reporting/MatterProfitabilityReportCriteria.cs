/*
 * Gathers the filters and options for a matter profitability report. It takes optional division,
 * client, matter and employee identifiers, opening and activity date ranges, matter
 * characteristics and statuses, label selections and grouping. Switches cover billable-only or all
 * active matters, comments and breakdown, and name fields such as client name and matter number
 * travel beside the identifiers as text. MatterProfitabilityReportGroupByEnumInfo only forwards to
 * the EnumInfo base constructor.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class MatterProfitabilityReportCriteria
    {
        [DataMember]
        public Int64? DivisionID { get; set; }
        [DataMember]
        public Int64? ClientID { get; set; }
        [DataMember]
        public Int64? MatterID { get; set; }
        /// <summary>
        /// IncludeOnlyBillableMatters and IncludeAllActiveMatters are independent flags, and
        /// nothing here stops both from being true.
        /// </summary>
        [DataMember]
        public Boolean IncludeOnlyBillableMatters { get; set; }
        [DataMember]
        public Boolean IncludeAllActiveMatters { get; set; }
        [DataMember]
        public Int64? ResponsibleEmployeeID { get; set; }
        [DataMember]
        public Int64? ActingEmployeeID { get; set; }
        [DataMember]
        public Int64? ClientPartnerEmployeeID { get; set; }
        [DataMember]
        public Int64? FeeEarnerID { get; set; }
        /// <summary>
        /// The two ranges may each be null on their own, so a request can filter by opening date,
        /// by activity date, by both or by neither.
        /// </summary>
        [DataMember]
        public Range<DateTime>? OpenPeriod { get; set; }
        [DataMember]
        public Range<DateTime>? ActivityPeriod { get; set; }
        [DataMember]
        public LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.MatterCharacteristics? Characteristics { get; set; }

        [DataMember]
        public String ClientName { get; set; }
        [DataMember]
        public String MatterNumber { get; set; }
        [DataMember]
        public String MatterCategory { get; set; }
        [DataMember]
        public MatterStatusType[] MatterStatuses { get; set; }
        [DataMember]
        public Boolean IncludeMatterComments { get; set; }
        [DataMember]
        public Boolean ShowBreakDown { get; set; }
        /// <summary>
        /// Each label list pairs with its own nullable operator for combining the chosen labels.
        /// </summary>
        [DataMember]
        public Int64[] IncludedMatterLabelIds { get; set; }
        [DataMember]
        public SelectionCombinationOperator? IncludedMatterLabelsOperator { get; set; }
        [DataMember]
        public Int64[] ExcludedMatterLabelIds { get; set; }
        [DataMember]
        public SelectionCombinationOperator? ExcludedMatterLabelsOperator { get; set; }
        [DataMember]
        public MatterProfitabilityReportGroupBy GroupBy { get; set; }
    }

    public class MatterProfitabilityReportGroupByEnumInfo : EnumInfo
    {
        public MatterProfitabilityReportGroupByEnumInfo()
            : base()
        {
        }
    }
}
