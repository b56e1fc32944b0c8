/*
 * Orders diary entries by start time for non-generic sorts. Anything that is not a DiaryEntryInfo,
 * null included, ties with other such objects and sorts before every entry.
 */
using System.Collections.Generic;
using System.Collections;

namespace CMS.Business.Diary
{
	public class DiaryEntryComparer : IComparer
	{
		public int Compare( object x, object y )
		{
			DiaryEntryInfo xDiaryEntry = x as DiaryEntryInfo;
			DiaryEntryInfo yDiaryEntry = y as DiaryEntryInfo;

			if (xDiaryEntry == null && yDiaryEntry == null)
			{
				return 0;
			}
			else if (xDiaryEntry == null)
			{
				return -1;
			}
			else if (yDiaryEntry == null)
			{
				return 1;
			}

			// DiaryEntryInfo stores start dates converted to UTC, so comparing ticks compares the
			// actual instants. Equal starts return 0, leaving their relative order to the sort.
			if (xDiaryEntry.StartDate.Ticks < yDiaryEntry.StartDate.Ticks)
			{
				return -1;
			}
			else if (xDiaryEntry.StartDate.Ticks > yDiaryEntry.StartDate.Ticks)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}
	}
}
