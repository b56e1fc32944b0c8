/*
 * A report definition that also holds two lists of other reports, Reports and MergeReports.
 */
using System.Collections.Generic;

using CMS.Business.Util;

namespace CMS.Business.Reports
{
	public interface IMultiReportInfo : IReportInfo, IInfo
	{
		List<IReportInfo> Reports { get; set; }
        List<IReportInfo> MergeReports { get; set; }
	}
}
