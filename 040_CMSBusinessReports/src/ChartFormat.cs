/*
 * Chart styles a report chart can take; ReportChart defaults to Pie.
 */
namespace CMS.Business.Reports
{
	public enum ChartFormat
	{
		Pie				= 0,
		Bar				= 1,
		Column			= 2,
		Line			= 3
	}
}
