/*
 * Orders TimestampedEvent objects by ascending Timestamp for non-generic ArrayList sorting.
 */
using System;
using System.Collections;

namespace CMS.Business.Notification
{
    /// <summary>
    /// Helper comparison utility used for sorting the hierarchical timestamped events.
    /// </summary>
	public class TimestampedEventComparer : IComparer
	{
		public int Compare(object x, object y)
		 {
			TimestampedEvent timestampedEventX = x as TimestampedEvent;
			TimestampedEvent timestampedEventY = y as TimestampedEvent;
            // An argument that is null or not a TimestampedEvent compares equal to everything, so
            // it gets no defined position.
            if (timestampedEventX == null || timestampedEventY == null)
            {
                return 0;
            }
            else
                return timestampedEventX.Timestamp.CompareTo(timestampedEventY.Timestamp);

		 }
	}
}
