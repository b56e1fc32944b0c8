/*
 * Holds the filters for an aged billing report: a list of age ranges with nullable bounds,
 * optional division and person IDs, a balance date, a grouping and matter label filters. The
 * included label IDs and the excluded label IDs each have their own nullable combining operator,
 * so the two sets are combined independently.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class AgedBillingReportCriteria
	{
		[DataMember]
		public IList<Range<DateTime?>> AgeRanges { get; set; }

		[DataMember]
		public long? DivisionID { get; set; }

		[DataMember]
		public long? ResponsiblePersonID { get; set; }

		[DataMember]
		public long? ActingPersonID { get; set; }

		[DataMember]
		public long? AssistingPersonID { get; set; }

		[DataMember]
		public DateTime? BalanceAsAt { get; set; }

		[DataMember]
		public AgedBillingReportGrouping Grouping { get; set; }

		[DataMember]
		public bool ReportOnBillingAmount { get; set; }
        /// <summary>
        /// The label ID arrays may be null, and each operator is nullable, so an operator can be
        /// left unset even when its IDs are given.
        /// </summary>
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
