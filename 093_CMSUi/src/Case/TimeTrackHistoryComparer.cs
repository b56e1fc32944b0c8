/*
 * Orders case history entries by ascending timestamp, for use with non-generic sorts such as
 * ArrayList.Sort.
 */
using System;
using System.Collections; 

using CMS.Business.Case;
using CMS.Business.DataDriven.Case;

namespace CMS.Ui.Case
{
	public class TimeTrackHistoryComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			CaseHistoryInfo xChi = x as CaseHistoryInfo;
			CaseHistoryInfo yChi = y as CaseHistoryInfo;

			return xChi.Timestamp.CompareTo(yChi.Timestamp);
		}
	}
}
