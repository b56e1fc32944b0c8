/*
 * Contract for a chart attached to a report, built from report columns and a ChartFormat.
 */
using System.Collections.Generic;

namespace CMS.Business.Reports
{
	public interface IReportChart
	{
		int Id { get; set; }
		int ReportId { get; set; }
		string Title { get; set; }
		List<IReportColumn> Columns { get; set; }
		ChartFormat Format { get; set; }
	}
}
