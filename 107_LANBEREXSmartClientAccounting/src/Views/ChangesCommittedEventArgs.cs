/*
 * Event data that reports which dates and matters a committed change touched.
 */
using System;

namespace LANBEREX.SmartClient.Accounting.Views
{
	public class ChangesCommittedEventArgs : EventArgs
	{
		private DateTime[] datesAffected;
		private long[] mattersAffected;

		public ChangesCommittedEventArgs(DateTime[] datesAffected, long[] mattersAffected)
		{
			// The arrays are kept by reference, not copied, so later edits to the caller's arrays
			// show through the properties.
			this.datesAffected = datesAffected;
			this.mattersAffected = mattersAffected;
		}

		public DateTime[] DatesAffected
		{
			get { return this.datesAffected; }
		}

		public long[] MattersAffected
		{
			get { return this.mattersAffected; }
		}
	}
}
