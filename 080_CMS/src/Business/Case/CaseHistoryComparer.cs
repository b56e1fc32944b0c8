using CMS.Business.DataDriven.Case;
using CMS.Business.Util;
using System;
using System.Collections;

namespace CMS.Business.Case
{
	/// <summary>
	/// Sorts by case, then by timestamp.
	/// </summary>
	public class CaseHistoryComparer : IComparer
	{
		#region IComparer Members

		/// <summary>
		/// Comparer function.
		/// </summary>
		/// <param name="a">InfoBase object.</param>
		/// <param name="b">InfoBase object.</param>
		/// <returns>Sorting value.</returns>
		public int Compare(object a, object b)
		{
			// Both arguments must be CaseHistoryInfo instances; anything else becomes null and
			// throws on the next line.
			CaseHistoryInfo noteInfoA = a as CaseHistoryInfo;
			CaseHistoryInfo noteInfoB = b as CaseHistoryInfo;
			int comp = 0;
			// Entries without a case sort after all others and compare equal among themselves. For
			// example, case ids 5, INVALID_ID, 3 sort as 3, 5, INVALID_ID.
			if( noteInfoA.CaseId == InfoBase.INVALID_ID)
			{
				if( noteInfoB.CaseId == InfoBase.INVALID_ID)
					return 0;
				else
					return 1;
			}
			else
			{
				if( noteInfoB.CaseId == InfoBase.INVALID_ID)
					return -1;

				// Within one case, entries are ordered oldest first by timestamp.
				if( noteInfoA.CaseId == noteInfoB.CaseId)
					comp = noteInfoA.Timestamp.CompareTo(noteInfoB.Timestamp);
				else
					comp = noteInfoA.CaseId.CompareTo(noteInfoB.CaseId);

				return comp;
			}
		}

		#endregion
	}
}
