/*
 * Holds the settings of a recurring diary entry as a serializable value that can be compared and
 * cloned: start and end dates, a duration, and integer codes for the pattern. RecurrenceStart and
 * RecurrenceEnd store their values after passing them through SetUtcValue, which treats
 * Unspecified kinds as local time before converting. IsDifferent compares every pattern field,
 * using ticks for the dates and duration, and Clone copies all of them plus the ID.
 */
using System;
using System.Xml.Serialization;
using CMS.Diary.Calendar.Shared;
using CMS.Business;
using System.Data.SqlClient;
using CMS.Business.Util;

namespace CMS.Diary.Calendar.Shared
{
    /// <SUMMARY>
    /// Stores data about a diary recurrence
    /// </SUMMARY>
    [Serializable()]
    public class DiaryRecurrence : IDiaryRecurrence, ICloneable
    {
        // Member Variables
        private int _id = -1;
        /// <summary>
        /// These initial MinValue defaults are assigned directly, so they skip the UTC conversion
        /// the property setters apply.
        /// </summary>
        private DateTime _recurrenceStart = DateTime.MinValue;
		private DateTime _recurrenceEnd = DateTime.MinValue;


        /// <SUMMARY>
        /// This is the default constructor for the class.
        /// </SUMMARY>
        public DiaryRecurrence()
        {
        }

        /// <summary>
        /// Assigns through the properties, so the start and end dates get the same UTC conversion
        /// as direct property sets.
        /// </summary>
        public DiaryRecurrence(
			int dayNumber,
			DateTime recurrenceStart, 
			DateTime recurrenceEnd, 
			TimeSpan duration, 
			int recurrenceType, 
			int weekDays, 
			int weekOfMonth, 
			int month, 
			int occurrenceCount, 
			int periodicity, 
			int range)
        {
            this.DayNumber = dayNumber;
            this.RecurrenceStart = recurrenceStart;
            this.RecurrenceEnd = recurrenceEnd;
            this.Duration = duration;
            this.RecurrenceType = recurrenceType;
            this.WeekDays = weekDays;
            this.WeekOfMonth = weekOfMonth;
            this.Month = month;
            this.OccurrenceCount = occurrenceCount;
            this.Periodicity = periodicity;
            this.Range = range;
        }

        /// <summary>
        /// ID stays -1 until it is assigned.
        /// </summary>
        public int ID 
        { 
            get { return _id; } 
            set { _id = value; }
        }

        public int DayNumber { get; set; }

        public DateTime RecurrenceStart 
        {
            get { return _recurrenceStart; } 
            set { _recurrenceStart = SetUtcValue(value); }
        }

        public DateTime RecurrenceEnd 
        {
            get { return _recurrenceEnd; } 
            set { _recurrenceEnd = SetUtcValue(value); }
        }

        public TimeSpan Duration { get; set; }

        public int RecurrenceType { get; set; }

        public int WeekDays { get; set; }

        public int WeekOfMonth { get; set; }

        public int Month { get; set; }

        public int OccurrenceCount { get; set; }

        public int Periodicity { get; set; }

        public int Range { get; set; }

		/// <summary>
		/// Returns true when any pattern field differs. ID is not compared. Comparing Ticks ignores
		/// DateTimeKind, so two dates with the same ticks but different kinds count as equal.
		/// </summary>
		public bool IsDifferent(IDiaryRecurrence recurrence)
		{
			return !(
				DayNumber == recurrence.DayNumber &&
				Duration.Ticks == recurrence.Duration.Ticks &&
				Month == recurrence.Month &&
				OccurrenceCount == recurrence.OccurrenceCount &&
				Periodicity == recurrence.Periodicity &&
				Range == recurrence.Range &&
				RecurrenceEnd.Ticks == recurrence.RecurrenceEnd.Ticks &&
				RecurrenceStart.Ticks == recurrence.RecurrenceStart.Ticks &&
				RecurrenceType == recurrence.RecurrenceType &&
				WeekDays == recurrence.WeekDays && 
				WeekOfMonth == recurrence.WeekOfMonth
			);
		}

        #region ICloneable Members

        /// <summary>
        /// Builds the copy through the full constructor, so its dates pass through SetUtcValue
        /// again, then carries the ID over.
        /// </summary>
        public object Clone()
        {
            DiaryRecurrence temp = new DiaryRecurrence(this.DayNumber, this.RecurrenceStart, this.RecurrenceEnd, this.Duration, this.RecurrenceType, this.WeekDays, this.WeekOfMonth, this.Month, this.OccurrenceCount, this.Periodicity, this.Range);
            temp.ID = this.ID;
            temp.RecurrenceType = this.RecurrenceType;

            return temp;
        }

        #endregion

		/// <summary>
		/// Local values are converted directly, and Unspecified ones are first marked local through
		/// DateTimeUtil.AsLocalDt; any other kind is returned as given.
		/// </summary>
		private DateTime SetUtcValue(DateTime dateTime)
		{
			if (dateTime.Kind == DateTimeKind.Local)
			{
				return DateTimeUtil.ToUtcDT(dateTime);
			}
			else if (dateTime.Kind == DateTimeKind.Unspecified)
			{
				return DateTimeUtil.ToUtcDT(DateTimeUtil.AsLocalDt(dateTime));
			}
            else
				return dateTime;
		}
	}
}
