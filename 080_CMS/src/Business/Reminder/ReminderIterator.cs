/*
 * Passes an ArrayList of reminders to IteratorBase and adds no behaviour.
 */
using System.Collections;

using CMS.Business.Util;


namespace CMS.Business.Reminder
{
	public class ReminderIterator : IteratorBase
	{
		public ReminderIterator(ArrayList objects) : base(objects)
		{
		}
	}
}
