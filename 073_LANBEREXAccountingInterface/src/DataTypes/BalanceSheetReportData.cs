/*
 * Carries a balance sheet report. It holds header details and account summaries split into assets,
 * liabilities and equities. It also holds comparison periods, each of which contains a nested
 * report of this same type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class BalanceSheetReportData
	{
		[DataMember]
		public string PeriodName { get; set; }

		[DataMember]
		public DateTimeOffset PointInTime { get; set; }

		[DataMember]
		public string JournalName { get; set; }

		[DataMember]
		public bool AccrualBasis { get; set; }

		[DataMember]
		public string DivisionNames { get; set; }

		[DataMember]
		public string CostCentresNames { get; set; }

		[DataMember]
		public IList<GLAccountSummaryData> Assets { get; set; }

		[DataMember]
		public IList<GLAccountSummaryData> Liabilities { get; set; }

		[DataMember]
		public IList<GLAccountSummaryData> Equities { get; set; }

		[DataMember]
		public IList<BalanceSheetComparisonData> ComparisonPeriods { get; set; }

		public IList<GLAccountSummaryData> GetAllRows()
		{
			// Joins assets, liabilities and then equities in that order. Union drops rows that are
			// equal under the summary type's default equality, so a row found in two lists appears
			// only once. A null list throws ArgumentNullException.
			return Assets
					.Union(Liabilities)
					.Union(Equities)
					.ToList();
		}
	}

	[DataContract]
	public class BalanceSheetComparisonData
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public BalanceSheetReportData ComparisonData { get; set; }
	}

	public class GLReportPointInTimeTypeInfo : Infrastructure.Interface.EnumInfo
	{
	}
}
