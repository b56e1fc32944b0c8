/*
 * Shapes the matters opened report. Each row is keyed by category, client label and division
 * columns and carries five financial-year totals and twelve monthly counts, and the result also
 * holds the financial year start and the criteria used. The criteria set an as-at date, a
 * grouping, and included and excluded matter label IDs, each list with its own combination
 * operator.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Reports
{
	[DataContract]
	public class MattersOpenedReportData
	{
		[DataMember]
		public MattersOpenedReportRow[] Rows { get; set; }

		/// <summary>
		/// This is a required DateTime, so when left unset it is DateTime.MinValue.
		/// </summary>
		[DataMember]
		public DateTime FinancialYearStart { get; set; }

		[DataMember]
		public MattersOpenedReportCriteria Criteria { get; set; }

		public MattersOpenedReportData() { }
	}

	[DataContract]
	public class MattersOpenedReportRow
	{
		[DataMember]
		public String MatterCategory { get; set; }
        /// <summary>
        /// Client label IDs and names each arrive as a single string, not as arrays.
        /// </summary>
        [DataMember]
        public String ClientLabelIDs { get; set; }
        [DataMember]
        public String ClientLabelNames { get; set; }
        [DataMember]
        public Int64 DivisionID { get; set; }
        [DataMember]
        public String DivisionName { get; set; }
		/// <summary>
		/// The five yearly totals are double while the monthly figures are int, so the two kinds of
		/// value use separate number types.
		/// </summary>
		[DataMember]
		public double SelectedFinancialYearTotal { get; set; }
		[DataMember]
		public double LastFinancialYearTotal { get; set; }
		[DataMember]
		public double SecondLastFinancialYearTotal { get; set; }
		[DataMember]
		public double ThirdLastFinancialYearTotal { get; set; }
		[DataMember]
		public double FourthLastFinancialYearTotal { get; set; }
		/// <summary>
		/// These are twelve fixed fields rather than an array, so code that reads a month by index
		/// must map that index to one of these names.
		/// </summary>
		[DataMember]
		public int Month01 { get; set; }
		[DataMember]
		public int Month02 { get; set; }
		[DataMember]
		public int Month03 { get; set; }
		[DataMember]
		public int Month04 { get; set; }
		[DataMember]
		public int Month05 { get; set; }
		[DataMember]
		public int Month06 { get; set; }
		[DataMember]
		public int Month07 { get; set; }
		[DataMember]
		public int Month08 { get; set; }
		[DataMember]
		public int Month09 { get; set; }
		[DataMember]
		public int Month10 { get; set; }
		[DataMember]
		public int Month11 { get; set; }
		[DataMember]
		public int Month12 { get; set; }

		public MattersOpenedReportRow() { }
	}

	public class MattersOpenedReportGroupByEnumInfo : LANBEREX.Infrastructure.Interface.EnumInfo
	{
		public MattersOpenedReportGroupByEnumInfo()
		{
		}
	}

	/// <summary>
	/// The label ID arrays and their operators are separate members, so an operator may be set
	/// beside a null list, or left null beside a filled one.
	/// </summary>
	[DataContract]
	public class MattersOpenedReportCriteria
	{
		// the date desired
		[DataMember]
		public DateTime DateAsAt { get; set; }

		// how grouped
		[DataMember]
		public MattersOpenedReportGroupBy GroupBy { get; set; }

		// either null or the IDs of any selected matter labels
		[DataMember]
		public Int64[] IncludedMatterLabelIds { get; set; }

        // above list combinator
        [DataMember]
        public LANBEREX.BusinessCore.Interface.Constants.SelectionCombinationOperator? IncludedMatterLabelsOperator { get; set; }

		// either null or the IDs of any excluded matter labels
		[DataMember]
		public Int64[] ExcludedMatterLabelIds { get; set; }

        // above list combinator
        [DataMember]
        public LANBEREX.BusinessCore.Interface.Constants.SelectionCombinationOperator? ExcludedMatterLabelsOperator { get; set; }

		public MattersOpenedReportCriteria() { }
	}
}
