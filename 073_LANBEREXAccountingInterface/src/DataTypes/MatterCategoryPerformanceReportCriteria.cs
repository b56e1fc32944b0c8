/*
 * Filter for a matter category performance report, as a data contract. It holds a period, an
 * optional division id, client label ids and a grouping choice. Included and excluded matter label
 * id arrays each come with a nullable SelectionCombinationOperator, so each label filter and its
 * operator can be omitted.
 */
namespace LANBEREX.Accounting.Interface.DataTypes
{
    using System;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Library.DataTypes;

    [DataContract]
    public class MatterCategoryPerformanceReportCriteria
    {
        [DataMember]
        public Range<DateTime> Period { get; set; }

        [DataMember]
        public long? DivisionID { get; set; }

        [DataMember]
        public long[] ClientLabelIDs { get; set; }

        [DataMember]
        public MatterCategoryPerformanceReportGroupBy GroupBy { get; set; }

        [DataMember]
        public long[] IncludedMatterLabelIds { get; set; }

        [DataMember]
        public LANBEREX.BusinessCore.Interface.Constants.SelectionCombinationOperator? IncludedMatterLabelsOperator { get; set; }

        [DataMember]
        public long[] ExcludedMatterLabelIds { get; set; }

        [DataMember]
        public LANBEREX.BusinessCore.Interface.Constants.SelectionCombinationOperator? ExcludedMatterLabelsOperator { get; set; }
    }
}
