// Stand-in for DevExpress (DevExpress.XtraScheduler): appointments, recurrence and time intervals. An
// appointment keeps its times, texts and custom fields; a pattern appointment keeps its recurrence and its
// changed or deleted occurrences, and the occurrence calculator works out the occurrences of a pattern
// (daily, weekly, monthly, yearly; every n-th period; on given week days, day number or week of the month;
// with no end, a number of occurrences or an end date).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DevExpress.XtraScheduler
{
    public enum AppointmentType { Normal = 0, Pattern = 1, Occurrence = 2, ChangedOccurrence = 3, DeletedOccurrence = 4 }
    public enum RecurrenceType { Daily = 0, Weekly = 1, Monthly = 2, Yearly = 3 }
    public enum RecurrenceRange { NoEndDate = 0, OccurrenceCount = 1, EndByDate = 2 }
    public enum WeekOfMonth { None = 0, First = 1, Second = 2, Third = 3, Fourth = 4, Last = 5 }

    [Flags]
    public enum WeekDays
    {
        Sunday = 1, Monday = 2, Tuesday = 4, Wednesday = 8, Thursday = 16, Friday = 32, Saturday = 64,
        WeekendDays = Sunday | Saturday, WorkDays = Monday | Tuesday | Wednesday | Thursday | Friday, EveryDay = 127
    }

    public enum FirstDayOfWeek { System, Sunday, Monday }

    public class TimeInterval
    {
        public TimeInterval(DateTime start, DateTime end) { Start = start; End = end < start ? start : end; }
        public TimeInterval(DateTime start, TimeSpan duration) : this(start, start + duration) { }

        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }
        public TimeSpan Duration { get { return End - Start; } }

        /// <summary>Whether an appointment from start to end falls (partly) in this interval.</summary>
        internal bool Intersects(DateTime start, DateTime end)
        {
            return start < End && (end > Start || (start == end && start >= Start));
        }
    }

    public class TimeIntervalCollection : List<TimeInterval>
    {
        public DateTime Start { get { return Count == 0 ? DateTime.MinValue : this.Min(i => i.Start); } }
        public DateTime End { get { return Count == 0 ? DateTime.MinValue : this.Max(i => i.End); } }
    }

    public class TimeOfDayInterval
    {
        public TimeOfDayInterval(TimeSpan start, TimeSpan end) { Start = start; End = end; }
        public TimeSpan Start { get; set; }
        public TimeSpan End { get; set; }
    }

    public interface IRecurrenceInfo
    {
        RecurrenceType Type { get; set; }
        RecurrenceRange Range { get; set; }
        DateTime Start { get; set; }
        DateTime End { get; set; }
        TimeSpan Duration { get; set; }
        bool AllDay { get; set; }
        int Periodicity { get; set; }
        int OccurrenceCount { get; set; }
        int DayNumber { get; set; }
        int Month { get; set; }
        WeekDays WeekDays { get; set; }
        WeekOfMonth WeekOfMonth { get; set; }
    }

    public class RecurrenceInfo : IRecurrenceInfo
    {
        public RecurrenceType Type { get; set; }
        public RecurrenceRange Range { get; set; }
        public DateTime Start { get; set; } = DateTime.Today;
        public DateTime End { get; set; } = DateTime.Today;
        public TimeSpan Duration { get; set; }
        public bool AllDay { get; set; }
        public int Periodicity { get; set; } = 1;
        public int OccurrenceCount { get; set; } = 1;
        public int DayNumber { get; set; } = 1;
        public int Month { get; set; } = 1;
        public WeekDays WeekDays { get; set; } = WeekDays.Monday;
        public WeekOfMonth WeekOfMonth { get; set; }

        internal void Assign(IRecurrenceInfo source)
        {
            Type = source.Type; Range = source.Range; Start = source.Start; End = source.End; Duration = source.Duration; AllDay = source.AllDay;
            Periodicity = source.Periodicity; OccurrenceCount = source.OccurrenceCount; DayNumber = source.DayNumber; Month = source.Month;
            WeekDays = source.WeekDays; WeekOfMonth = source.WeekOfMonth;
        }
    }

    public class Reminder
    {
        internal Reminder(Appointment appointment) { Appointment = appointment; }
        public Appointment Appointment { get; private set; }
        public TimeSpan TimeBeforeStart { get; set; } = TimeSpan.FromMinutes(15);
    }

    /// <summary>The custom field values of an appointment, by name (the storage's mappings come first, in order).</summary>
    public class CustomFieldCollection
    {
        readonly List<string> names = new List<string>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal CustomFieldCollection(IEnumerable<string> mappedNames) { names.AddRange(mappedNames); }

        public int Count { get { return names.Count; } }
        public object this[int index] { get { object value; values.TryGetValue(names[index], out value); return value; } }
        public object this[string name]
        {
            get { object value; values.TryGetValue(name, out value); return value; }
            set { if (!names.Contains(name)) names.Add(name); values[name] = value; }
        }

        internal void Assign(CustomFieldCollection source)
        {
            foreach (var name in source.names) this[name] = source[name];
        }
    }

    public class Appointment
    {
        CustomFieldCollection customFields;
        readonly List<Appointment> exceptions = new List<Appointment>();
        RecurrenceInfo recurrenceInfo;
        DateTime start = DateTime.Today, end = DateTime.Today.AddMinutes(30);

        internal Appointment(AppointmentType type, IEnumerable<string> customFieldNames)
        {
            Type = type;
            customFields = new CustomFieldCollection(customFieldNames);
            RecurrenceIndex = -1;
            if (type == AppointmentType.Pattern) recurrenceInfo = new RecurrenceInfo();
        }

        public AppointmentType Type { get; private set; }
        public string Subject { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string Location { get; set; } = string.Empty;
        public bool AllDay { get; set; }
        public DateTime Start { get { return start; } set { var duration = end - start; start = value; end = value + duration; } }
        public DateTime End { get { return end; } set { end = value < start ? start : value; } }
        public TimeSpan Duration { get { return end - start; } set { end = start + value; } }
        public CustomFieldCollection CustomFields { get { return customFields; } }

        /// <summary>The recurrence of a pattern; an occurrence gives its pattern's; others have none.</summary>
        public IRecurrenceInfo RecurrenceInfo { get { return RecurrencePattern != null ? RecurrencePattern.RecurrenceInfo : recurrenceInfo; } }
        public bool IsRecurring { get { return Type != AppointmentType.Normal; } }
        /// <summary>For an occurrence or exception, the pattern it belongs to; else null.</summary>
        public Appointment RecurrencePattern { get; private set; }
        /// <summary>For an occurrence or exception, its place in the pattern's series (from 0); else -1.</summary>
        public int RecurrenceIndex { get; private set; }
        internal Reminder Reminder { get; private set; }

        internal SchedulerStorage Storage { get; set; }
        internal IEnumerable<Appointment> Exceptions { get { return exceptions; } }

        public Reminder CreateNewReminder() { return Reminder = new Reminder(this); }

        /// <summary>
        /// Makes the occurrence with this index of a pattern a changed or deleted occurrence (an exception of
        /// the series); it starts with the occurrence's times and fields.
        /// </summary>
        public Appointment CreateException(AppointmentType type, int recurrenceIndex)
        {
            if (Type != AppointmentType.Pattern) throw new InvalidOperationException("Only a pattern appointment has exceptions.");
            if (type != AppointmentType.ChangedOccurrence && type != AppointmentType.DeletedOccurrence) throw new ArgumentException("An exception is a changed or deleted occurrence.", "type");
            exceptions.RemoveAll(e => e.RecurrenceIndex == recurrenceIndex);
            var exception = NewOccurrence(type, recurrenceIndex, OccurrenceCalculator.StartOf(this, recurrenceIndex));
            exceptions.Add(exception);
            return exception;
        }

        /// <summary>The occurrence of a pattern with this index (its exception where it has one).</summary>
        public Appointment GetOccurrence(int recurrenceIndex)
        {
            if (Type != AppointmentType.Pattern) return null;
            return exceptions.FirstOrDefault(e => e.RecurrenceIndex == recurrenceIndex)
                ?? NewOccurrence(AppointmentType.Occurrence, recurrenceIndex, OccurrenceCalculator.StartOf(this, recurrenceIndex));
        }

        internal Appointment NewOccurrence(AppointmentType type, int index, DateTime occurrenceStart)
        {
            var occurrence = new Appointment(type, Enumerable.Empty<string>())
            {
                Subject = Subject, Description = Description, Location = Location, AllDay = AllDay,
                RecurrencePattern = this, RecurrenceIndex = index, Storage = Storage
            };
            occurrence.customFields.Assign(customFields);
            occurrence.start = occurrenceStart;
            occurrence.end = occurrenceStart + Duration;
            return occurrence;
        }

        /// <summary>
        /// Deletes the appointment from its storage. An occurrence becomes a deleted occurrence of its pattern,
        /// and an exception goes back to being a plain occurrence.
        /// </summary>
        public void Delete()
        {
            if (RecurrencePattern != null)
            {
                if (Type == AppointmentType.Occurrence) RecurrencePattern.CreateException(AppointmentType.DeletedOccurrence, RecurrenceIndex);
                else RecurrencePattern.exceptions.Remove(this);
                RecurrencePattern.Storage?.OnChanged();
                return;
            }
            Storage?.Appointments.Remove(this);
        }

        /// <summary>A detached copy with the same times, texts and fields (what drag and resize edit).</summary>
        internal Appointment Copy()
        {
            var copy = (Appointment)MemberwiseClone();
            copy.customFields = new CustomFieldCollection(Enumerable.Empty<string>());
            copy.customFields.Assign(customFields);
            return copy;
        }
    }

    public class AppointmentBaseCollection : List<Appointment>
    {
        public AppointmentBaseCollection() { }
        internal AppointmentBaseCollection(IEnumerable<Appointment> appointments) : base(appointments) { }
    }

    /// <summary>Works out the occurrences of a recurrence pattern.</summary>
    public class OccurrenceCalculator
    {
        const int MaxOccurrences = 100000;
        readonly IRecurrenceInfo info;

        OccurrenceCalculator(IRecurrenceInfo info) { this.info = info; }

        public static OccurrenceCalculator CreateInstance(IRecurrenceInfo info) { return new OccurrenceCalculator(info); }

        /// <summary>The occurrences of the pattern that fall in the interval, with their exceptions in their place (deleted ones left out).</summary>
        public AppointmentBaseCollection CalcOccurrences(TimeInterval interval, Appointment pattern)
        {
            var result = new AppointmentBaseCollection();
            var duration = pattern.Duration;
            int index = 0;
            foreach (var start in Starts(pattern))
            {
                if (start >= interval.End) break;
                if (interval.Intersects(start, start + duration))
                    result.Add(pattern.Exceptions.FirstOrDefault(e => e.RecurrenceIndex == index) ?? pattern.NewOccurrence(AppointmentType.Occurrence, index, start));
                index++;
            }
            // Changed occurrences show where they were moved to.
            result.RemoveAll(a => a.Type == AppointmentType.DeletedOccurrence || (a.Type == AppointmentType.ChangedOccurrence && !interval.Intersects(a.Start, a.End)));
            foreach (var exception in pattern.Exceptions.Where(e => e.Type == AppointmentType.ChangedOccurrence && interval.Intersects(e.Start, e.End)))
                if (!result.Contains(exception)) result.Add(exception);
            result.Sort((a, b) => a.Start.CompareTo(b.Start));
            return result;
        }

        /// <summary>The start of the first occurrence after the given time; DateTime.MaxValue when there is none.</summary>
        public DateTime FindNextOccurrenceTimeAfter(DateTime time, Appointment pattern)
        {
            foreach (var start in Starts(pattern)) if (start > time) return start;
            return DateTime.MaxValue;
        }

        internal static DateTime StartOf(Appointment pattern, int index)
        {
            var start = new OccurrenceCalculator(pattern.RecurrenceInfo).Starts(pattern).Skip(index).FirstOrDefault();
            return start == default(DateTime) ? pattern.Start : start;
        }

        /// <summary>The start times of the series, in order, at the pattern's time of day.</summary>
        IEnumerable<DateTime> Starts(Appointment pattern)
        {
            var timeOfDay = pattern.Start.TimeOfDay;
            var first = info.Start.Date;
            int count = 0;
            foreach (var day in Days(first))
            {
                if (info.Range == RecurrenceRange.EndByDate && day > info.End.Date) yield break;
                if (info.Range == RecurrenceRange.OccurrenceCount && count >= Math.Max(1, info.OccurrenceCount)) yield break;
                if (++count > MaxOccurrences) yield break;
                yield return day + timeOfDay;
            }
        }

        IEnumerable<DateTime> Days(DateTime first)
        {
            int period = Math.Max(1, info.Periodicity);
            switch (info.Type)
            {
                case RecurrenceType.Daily:
                    for (var day = first; day.Year < 9999; day = day.AddDays(info.WeekDays == WeekDays.WorkDays ? 1 : period))
                        if (info.WeekDays != WeekDays.WorkDays || IsIn(day, WeekDays.WorkDays)) yield return day;
                    break;
                case RecurrenceType.Weekly:
                    var weekStart = first.AddDays(-(int)first.DayOfWeek);
                    for (var week = weekStart; week.Year < 9999; week = week.AddDays(7 * period))
                        for (int i = 0; i < 7; i++)
                        {
                            var day = week.AddDays(i);
                            if (day >= first && IsIn(day, info.WeekDays)) yield return day;
                        }
                    break;
                case RecurrenceType.Monthly:
                    for (var month = new DateTime(first.Year, first.Month, 1); month.Year < 9999; month = month.AddMonths(period))
                    {
                        var day = DayInMonth(month);
                        if (day >= first) yield return day;
                    }
                    break;
                default:
                    for (int year = first.Year; year < 9999; year += period)
                    {
                        var day = DayInMonth(new DateTime(year, Math.Min(12, Math.Max(1, info.Month)), 1));
                        if (day >= first) yield return day;
                    }
                    break;
            }
        }

        /// <summary>The day number of the month, or the n-th (or last) of the week days in it.</summary>
        DateTime DayInMonth(DateTime month)
        {
            int days = DateTime.DaysInMonth(month.Year, month.Month);
            if (info.WeekOfMonth == WeekOfMonth.None) return month.AddDays(Math.Min(days, Math.Max(1, info.DayNumber)) - 1);
            var matching = Enumerable.Range(0, days).Select(d => month.AddDays(d)).Where(d => IsIn(d, info.WeekDays)).ToList();
            if (matching.Count == 0) return month;
            return info.WeekOfMonth == WeekOfMonth.Last ? matching[matching.Count - 1] : matching[Math.Min(matching.Count, (int)info.WeekOfMonth) - 1];
        }

        static bool IsIn(DateTime day, WeekDays days) { return (days & (WeekDays)(1 << (int)day.DayOfWeek)) != 0; }
    }
}

namespace DevExpress.XtraScheduler.Compatibility
{
    /// <summary>Creates appointments that belong to no storage.</summary>
    public static class StaticAppointmentFactory
    {
        public static Appointment CreateAppointment(AppointmentType type) { return new Appointment(type, System.Linq.Enumerable.Empty<string>()); }

        public static Appointment CreateAppointment(AppointmentType type, DateTime start, DateTime end)
        {
            var appointment = CreateAppointment(type);
            appointment.Start = start;
            appointment.End = end;
            return appointment;
        }
    }
}
