/*
 * Orders diary user calendars by calling CompareTo on their Name values, for use when sorting.
 */
using CMS.Business.Util;
using System.Collections.Generic;

namespace CMS.Diary.Calendar.Shared
{
    public class DiaryUserCalendarComparer : IComparer<IDiaryUserCalendar>
    {

        public int Compare(IDiaryUserCalendar x, IDiaryUserCalendar y)
        {
            return x.Name.CompareTo(y.Name);
        }
    }
}
