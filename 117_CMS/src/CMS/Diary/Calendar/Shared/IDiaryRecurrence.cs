/*
 * A recurrence rule for appointments: start, end and duration, plus integer-coded values for type,
 * week days, week of month, month, day number, count, periodicity and range.
 */
using System;

namespace CMS.Diary.Calendar.Shared
{
    public interface IDiaryRecurrence : ICloneable
    {
        int ID { get; set; }
        int DayNumber { get; set; }
        DateTime RecurrenceStart { get; set; }
        DateTime RecurrenceEnd { get; set; }
        TimeSpan Duration { get; set; }
        int RecurrenceType { get; set; }
        int WeekDays { get; set; }
        int WeekOfMonth { get; set; }
        int Month { get; set; }
        int OccurrenceCount { get; set; }
        int Periodicity { get; set; }
        int Range { get; set; }
        /// <summary>
        /// Compares this rule with another one; Clone comes from ICloneable.
        /// </summary>
        bool IsDifferent(IDiaryRecurrence recurrence);
    }
}
