using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    /// <summary>
    /// Recovery rates report header and rows. The name fields echo the filters that were applied.
    /// </summary>
    [DataContract]
    public class RecoveryRatesReportData
    {
		/// <summary>
		/// Division for which the report is generated. Will be null for reports spanning the whole firm
		/// </summary>
		[DataMember]
		public string DivisionName { get; set; }

		/// <summary>
		/// Department for which the report is generated. Will be null for reports spanning the whole firm or a single division only
		/// </summary>
		[DataMember]
		public string DepartmentName { get; set; }

		/// <summary>
		/// Matter associated with the report. Will be null unless report is for a single matter
		/// </summary>
		[DataMember]
		public string MatterNumber { get; set; }

		/// <summary>
		/// Fee earner for which the report is being run. Will be null unless report is being run for a single fee earner
		/// </summary>
		[DataMember]
		public string FeeEarnerName { get; set; }

		/// <summary>
		/// Client for which the report is being run. Will be null unless a matter is not provided, and a client is provided.
		/// </summary>
		[DataMember]
		public string ClientName { get; set; }

		/// <summary>
		/// Representation of how the rows are grouped.
		/// "Firm" signifies that the report summarises the whole firm
		/// "Division" signifies one row per division appearing in the report
		/// "Department" signifies one row per department appearing in the report (optionally within one division only, if division filter is applied)
		/// "FilteredDepartment" signifies one row only, summarisicng the entire department only - this is the option when department filter is applied
		/// "FeeEarner" signifies one row per fee earner appearing in the report
		/// "Client" signifies one row per client appearing in the report
		/// "Matter" signifies one row per matter appearing in the report
		/// </summary>
		[DataMember]
		public string GroupBy { get; set; }

		/// <summary>
		/// inclusive lower bound on dates included in the calculations
		/// </summary>
		[DataMember]
		public DateTime? PeriodStart { get; set; }

		/// <summary>
		/// exclusive upper bound on dates included in the calculations
		/// </summary>
		[DataMember]
		public DateTime? PeriodEnd { get; set; }

        /// <summary>
        /// Row granularity follows GroupBy. For example, "Matter" gives one row per matter and
        /// "Firm" gives one summary row.
        /// </summary>
        [DataMember]
        public RecoveryRatesReportDataRow[] Rows { get; set; }
    }
}
