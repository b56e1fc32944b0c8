// Stand-in for DevExpress (DevExpress.XtraScheduler): the date navigator, a month calendar (the editors'
// CalendarControl) whose selection can be read, overridden and set day by day, with hit information for a
// mouse position.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Calendar;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Calendar
{
    public enum CalendarHitInfoType { Unknown, CalendarCell, Header, LeftArrow, RightArrow, WeekNumber, Today }

    public class CalendarHitInfo
    {
        internal CalendarHitInfo(CalendarHitInfoType infoType, DateTime hitDate) { InfoType = infoType; HitDate = hitDate; }
        public CalendarHitInfoType InfoType { get; private set; }
        /// <summary>The day under the point; DateTime.MinValue off the day cells.</summary>
        public DateTime HitDate { get; private set; }
    }
}

namespace DevExpress.XtraScheduler
{
    /// <summary>The selected days of a date navigator; changing it changes the navigator's selection.</summary>
    public class DatesCollection
    {
        readonly DateNavigator owner;
        readonly List<DateTime> dates = new List<DateTime>();

        internal DatesCollection(DateNavigator owner) { this.owner = owner; }

        public int Count { get { return dates.Count; } }
        public DateTime this[int index] { get { return dates[index]; } }

        public void Add(DateTime date)
        {
            if (dates.Contains(date.Date)) return;
            dates.Add(date.Date);
            owner.SelectRange(dates.Min(), dates.Max());
        }

        public void Clear() { dates.Clear(); }
    }

    public class DateNavigator : CalendarControl, ISupportInitialize
    {
        readonly DatesCollection selection;

        public DateNavigator()
        {
            selection = new DatesCollection(this);
            MaxSelectionCount = 366;
        }

        public DatesCollection Selection { get { return selection; } }
        /// <summary>Whether days with appointments are shown bold (kept; bold days come from CustomDrawDayNumberCell).</summary>
        public bool BoldAppointmentDates { get; set; }

        public new virtual DateTime SelectionStart { get { return base.SelectionStart; } set { base.SelectionStart = value; } }
        /// <summary>The day after the last selected day.</summary>
        public new virtual DateTime SelectionEnd { get { return base.SelectionEnd; } set { base.SelectionEnd = value; } }

        internal void SelectRange(DateTime first, DateTime last) { SetSelectionRange(first, last); }

        public CalendarHitInfo GetHitInfo(MouseEventArgs e)
        {
            var hit = HitTest(e.X, e.Y);
            switch (hit.HitArea)
            {
                case HitArea.Date: return new CalendarHitInfo(CalendarHitInfoType.CalendarCell, hit.Time.Date);
                case HitArea.PrevMonthButton: return new CalendarHitInfo(CalendarHitInfoType.LeftArrow, DateTime.MinValue);
                case HitArea.NextMonthButton: return new CalendarHitInfo(CalendarHitInfoType.RightArrow, DateTime.MinValue);
                case HitArea.TitleMonth:
                case HitArea.TitleYear:
                case HitArea.TitleBackground: return new CalendarHitInfo(CalendarHitInfoType.Header, DateTime.MinValue);
                case HitArea.WeekNumbers: return new CalendarHitInfo(CalendarHitInfoType.WeekNumber, DateTime.MinValue);
                case HitArea.TodayLink: return new CalendarHitInfo(CalendarHitInfoType.Today, DateTime.MinValue);
                default: return new CalendarHitInfo(CalendarHitInfoType.Unknown, DateTime.MinValue);
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
