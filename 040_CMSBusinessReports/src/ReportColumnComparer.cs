/*
 * Sorts report columns by Index in ascending order and puts null entries first; two nulls count as
 * equal.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Reports
{
	public class ReportColumnComparer : IComparer<IReportColumn>
	{
		public int Compare(IReportColumn x, IReportColumn y)
		{
			if(x == null && y == null)	return 0;
			else if(x == null)			return -1;
			else if(y == null)			return 1;
			else						return x.Index.CompareTo(y.Index);
		}
	}
}
