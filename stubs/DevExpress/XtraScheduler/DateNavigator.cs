// Stand-in for DevExpress (DevExpress.XtraScheduler): the date navigator, a month calendar (the editors'
// CalendarControl) whose selection can be read, overridden and set day by day, with hit information for a
// mouse position.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Calendar;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Calendar
{
    public enum CalendarHitInfoType { Unknown, CalendarCell }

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
            LookAndFeel = new UserLookAndFeel(this);
            MaxSelectionCount = 366;
        }

        public DatesCollection Selection { get { return selection; } }

        /// <summary>Raised when the selected days change.</summary>
        public event EventHandler SelectionChanged;

        protected override void OnDateChanged(DateRangeEventArgs drevent)
        {
            base.OnDateChanged(drevent);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
        public UserLookAndFeel LookAndFeel { get; }
        /// <summary>Whether days with appointments are shown bold (kept; bold days come from CustomDrawDayNumberCell).</summary>
        public bool BoldAppointmentDates { get; set; }

        public new virtual DateTime SelectionStart { get { return base.SelectionStart; } set { base.SelectionStart = value; } }
        /// <summary>The day after the last selected day.</summary>
        public new virtual DateTime SelectionEnd { get { return base.SelectionEnd; } set { base.SelectionEnd = value; } }

        internal void SelectRange(DateTime first, DateTime last) { SetSelectionRange(first, last); }

        public CalendarHitInfo GetHitInfo(MouseEventArgs e)
        {
            var hit = HitTest(e.X, e.Y);
            return hit.HitArea == HitArea.Date ? new CalendarHitInfo(CalendarHitInfoType.CalendarCell, hit.Time.Date)
                : new CalendarHitInfo(CalendarHitInfoType.Unknown, DateTime.MinValue);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
