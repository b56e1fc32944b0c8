/*
 * Orders ReminderInfo objects by their When time in ticks, earliest first, and returns 0 when the
 * times are equal.
 */
using System;
using System.Collections;

namespace CMS.Business.Reminder
{
	public class ReminderComparer : IComparer
	{
		#region IComparer implementation

		public int Compare(Object x, Object y)
		{
			ReminderInfo infoX = x as ReminderInfo;
			// A null or non-reminder x is checked before y, so it sorts first even when y is also
			// invalid.
			if (null == infoX)
			{
				return -1;	
			}
			ReminderInfo infoY = y as ReminderInfo;
			if (null == infoY)
			{
				return 1;	
			}

			//
			// Compare which reminder comes first
			//
			if (infoX.When.Ticks<infoY.When.Ticks)
			{
				return -1;
			}
			else if (infoX.When.Ticks>infoY.When.Ticks)
			{
				return 1;
			}

			// same ticks
			return 0;
		}
		#endregion
	}
}
