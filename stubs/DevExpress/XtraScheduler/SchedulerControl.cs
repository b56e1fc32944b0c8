// Stand-in for DevExpress (DevExpress.XtraScheduler): the scheduler control, drawn on a WinForms Control.
// It shows its storage's appointments (occurrences of patterns worked out) in day columns with a time ruler
// (day, work week and week views) or in a month grid, and raises what the code handles: the appointment
// look (AppointmentViewInfoCustomizing), the edit form (double click), the popup menus (right click), drag
// and drop and resizing of appointments (with their Allow events), and VisibleIntervalChanged when the
// view moves (view type, navigation buttons, Page Up/Down). Delete deletes the selected appointments.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraScheduler
{
    /// <summary>
    /// Only these view types exist in this stub; DevExpress also has a Timeline view and others,
    /// which this control cannot show.
    /// </summary>
    public enum SchedulerViewType { Day = 0, Week = 1, Month = 2, WorkWeek = 4, FullWeek = 5 }
    public enum UsedAppointmentType { None, Recurring, NonRecurring, All }
    public enum NavigationButtonVisibility { Auto, Always, Never }
    public enum SchedulerMenuItemId { DefaultMenu, AppointmentMenu, ObjectMenu }

    public class TimeRuler
    {
        public string Caption { get; set; }
    }

    public class TimeRulerCollection : List<TimeRuler> { }

    public abstract class SchedulerViewBase
    {
        internal SchedulerViewBase(SchedulerControl control) { Control = control; }
        internal SchedulerControl Control { get; private set; }

        public abstract SchedulerViewType Type { get; }

        /// <summary>The appointments (and occurrences of patterns) shown in the view.</summary>
        public AppointmentBaseCollection GetAppointments() { return Control.AppointmentsIn(Control.VisibleInterval); }

        /// <summary>One interval for each day shown.</summary>
        public TimeIntervalCollection GetVisibleIntervals()
        {
            var intervals = new TimeIntervalCollection();
            foreach (var day in Control.VisibleDays) intervals.Add(new TimeInterval(day, day.AddDays(1)));
            return intervals;
        }

        /// <summary>Moves the view so that it shows the interval's start.</summary>
        public void GotoTimeInterval(TimeInterval interval) { Control.MoveTo(interval.Start, null); }

        /// <summary>Shows exactly the days the intervals cover.</summary>
        public void SetVisibleIntervals(TimeIntervalCollection intervals)
        {
            if (intervals.Count > 0) Control.MoveTo(intervals.Start, intervals);
        }
    }

    public class DayView : SchedulerViewBase
    {
        internal DayView(SchedulerControl control) : base(control) { }
        public override SchedulerViewType Type { get { return SchedulerViewType.Day; } }
        public TimeRulerCollection TimeRulers { get; } = new TimeRulerCollection();
        public TimeSpan TimeScale { get; set; } = TimeSpan.FromMinutes(30);
        public TimeOfDayInterval VisibleTime { get; } = new TimeOfDayInterval(TimeSpan.Zero, TimeSpan.FromDays(1));
        public TimeOfDayInterval WorkTime { get; } = new TimeOfDayInterval(TimeSpan.FromHours(8), TimeSpan.FromHours(17));
    }

    public class WorkWeekView : DayView
    {
        internal WorkWeekView(SchedulerControl control) : base(control) { }
        public override SchedulerViewType Type { get { return SchedulerViewType.WorkWeek; } }
    }

    public class FullWeekView : DayView
    {
        internal FullWeekView(SchedulerControl control) : base(control) { }
        public override SchedulerViewType Type { get { return SchedulerViewType.FullWeek; } }
    }

    public class WeekView : SchedulerViewBase
    {
        internal WeekView(SchedulerControl control) : base(control) { }
        public override SchedulerViewType Type { get { return SchedulerViewType.Week; } }
    }

    public class MonthView : SchedulerViewBase
    {
        internal MonthView(SchedulerControl control) : base(control) { }
        public override SchedulerViewType Type { get { return SchedulerViewType.Month; } }
    }

    public class SchedulerViewRepository
    {
        internal SchedulerViewRepository(SchedulerControl control)
        {
            DayView = new DayView(control); WorkWeekView = new WorkWeekView(control); FullWeekView = new FullWeekView(control);
            WeekView = new WeekView(control); MonthView = new MonthView(control);
        }

        public DayView DayView { get; private set; }
        public WorkWeekView WorkWeekView { get; private set; }
        public FullWeekView FullWeekView { get; private set; }
        /// <summary>
        /// In DevExpress the week and month views are public on the view repository, like the day
        /// views; here code outside the library cannot reach them.
        /// </summary>
        internal WeekView WeekView { get; private set; }
        internal MonthView MonthView { get; private set; }

        internal SchedulerViewBase this[SchedulerViewType type]
        {
            get
            {
                switch (type)
                {
                    case SchedulerViewType.WorkWeek: return WorkWeekView;
                    case SchedulerViewType.FullWeek: return FullWeekView;
                    case SchedulerViewType.Week: return WeekView;
                    case SchedulerViewType.Month: return MonthView;
                    default: return DayView;
                }
            }
        }
    }

    public class SchedulerOptionsCustomization
    {
        public UsedAppointmentType AllowAppointmentDrag { get; set; } = UsedAppointmentType.All;
        public UsedAppointmentType AllowAppointmentResize { get; set; } = UsedAppointmentType.All;
        public UsedAppointmentType AllowInplaceEditor { get; set; } = UsedAppointmentType.All;

        internal static bool Allows(UsedAppointmentType used, Appointment appointment)
        {
            return used == UsedAppointmentType.All || (used == UsedAppointmentType.Recurring && appointment.IsRecurring)
                || (used == UsedAppointmentType.NonRecurring && !appointment.IsRecurring);
        }
    }

    public class NavigationButtonOptions
    {
        public NavigationButtonVisibility Visibility { get; set; }
    }

    public class SchedulerOptionsView
    {
        public NavigationButtonOptions NavigationButtons { get; } = new NavigationButtonOptions();
    }

    public class AppointmentOperationEventArgs : EventArgs
    {
        public AppointmentOperationEventArgs(Appointment appointment) { Appointment = appointment; }
        public Appointment Appointment { get; private set; }
        public bool Allow { get; set; } = true;
    }

    public delegate void AppointmentOperationEventHandler(object sender, AppointmentOperationEventArgs e);

    public class AppointmentDragEventArgs : EventArgs
    {
        public AppointmentDragEventArgs(Appointment editedAppointment) { EditedAppointment = editedAppointment; }
        /// <summary>The appointment as it would be after the drop.</summary>
        public Appointment EditedAppointment { get; private set; }
        public bool Allow { get; set; } = true;
    }

    public delegate void AppointmentDragEventHandler(object sender, AppointmentDragEventArgs e);

    public class AppointmentResizeEventArgs : AppointmentDragEventArgs
    {
        public AppointmentResizeEventArgs(Appointment editedAppointment) : base(editedAppointment) { }
    }

    public delegate void AppointmentResizeEventHandler(object sender, AppointmentResizeEventArgs e);

    public class AppointmentFormEventArgs : EventArgs
    {
        public AppointmentFormEventArgs(Appointment appointment) { Appointment = appointment; }
        public Appointment Appointment { get; private set; }
        /// <summary>Set when the handler showed its own form.</summary>
        public bool Handled { get; set; }
    }

    public delegate void AppointmentFormEventHandler(object sender, AppointmentFormEventArgs e);

    /// <summary>How one appointment is drawn: its colours and whether a reminder bell shows.</summary>
    public class AppointmentViewInfo
    {
        internal AppointmentViewInfo(Appointment appointment) { Appointment = appointment; }
        public Appointment Appointment { get; private set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool ShowBell { get; set; }
    }

    public class AppointmentViewInfoCustomizingEventArgs : EventArgs
    {
        public AppointmentViewInfoCustomizingEventArgs(AppointmentViewInfo viewInfo) { ViewInfo = viewInfo; }
        public AppointmentViewInfo ViewInfo { get; private set; }
    }

    public delegate void AppointmentViewInfoCustomizingEventHandler(object sender, AppointmentViewInfoCustomizingEventArgs e);

    public class SchedulerPopupMenu : DXPopupMenu
    {
        public SchedulerPopupMenu(SchedulerMenuItemId id) { Id = id; }
        public SchedulerMenuItemId Id { get; private set; }
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(SchedulerPopupMenu menu) { Menu = menu; }
        public SchedulerPopupMenu Menu { get; private set; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class SchedulerControl : Control, ISupportInitialize
    {
        const int HeaderHeight = 22, RulerWidth = 48, ButtonWidth = 20, LineHeight = 16, ResizeGrip = 5;

        readonly SchedulerViewRepository views;
        readonly UserLookAndFeel lookAndFeel;
        readonly List<KeyValuePair<Appointment, Rectangle>> shown = new List<KeyValuePair<Appointment, Rectangle>>();
        SchedulerStorage storage;
        SchedulerViewType activeViewType = SchedulerViewType.Day;
        DateTime start = DateTime.Today;
        TimeIntervalCollection customIntervals;
        AppointmentBaseCollection selectedAppointments = new AppointmentBaseCollection();
        TimeInterval selectedInterval;
        int updateCount;
        // Drag and resize in progress: the appointment, the edited copy, the mouse-down point and the kind.
        Appointment dragged, edited;
        Point dragFrom;
        bool resizing, dragAllowed;

        public event AppointmentOperationEventHandler AllowAppointmentDrag;
        public event AppointmentOperationEventHandler AllowAppointmentResize;
        public event AppointmentOperationEventHandler AllowInplaceEditor;
        public event AppointmentDragEventHandler AppointmentDrop;
        public event AppointmentResizeEventHandler AppointmentResized;
        public event AppointmentViewInfoCustomizingEventHandler AppointmentViewInfoCustomizing;
        public event AppointmentFormEventHandler EditAppointmentFormShowing;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event EventHandler VisibleIntervalChanged;

        public SchedulerControl()
        {
            views = new SchedulerViewRepository(this);
            lookAndFeel = new UserLookAndFeel(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = Color.White;
            selectedInterval = new TimeInterval(DateTime.Today.AddHours(8), TimeSpan.FromMinutes(30));
        }

        public SchedulerViewRepository Views { get { return views; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public SchedulerOptionsCustomization OptionsCustomization { get; } = new SchedulerOptionsCustomization();
        public SchedulerOptionsView OptionsView { get; } = new SchedulerOptionsView();
        public AppointmentBaseCollection SelectedAppointments { get { return selectedAppointments; } }
        public TimeInterval SelectedInterval { get { return selectedInterval; } }
        public SchedulerViewBase ActiveView { get { return views[activeViewType]; } }

        public SchedulerStorage Storage
        {
            get { return storage; }
            set
            {
                if (storage != null) storage.Changed -= OnStorageChanged;
                storage = value;
                if (storage != null) storage.Changed += OnStorageChanged;
                OnStorageChanged(this, EventArgs.Empty);
            }
        }

        public SchedulerViewType ActiveViewType
        {
            get { return activeViewType; }
            set
            {
                if (activeViewType == value) return;
                activeViewType = value;
                customIntervals = null;
                OnVisibleIntervalChanged();
            }
        }

        /// <summary>The first day shown.</summary>
        public DateTime Start { get { return VisibleDays.First(); } set { MoveTo(value, null); } }

        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) Invalidate(); }
        public void BeginInit() { }
        public void EndInit() { }

        void OnStorageChanged(object sender, EventArgs e)
        {
            selectedAppointments = new AppointmentBaseCollection(selectedAppointments.Where(a => storage != null && IsStored(a)));
            if (updateCount == 0) Invalidate();
        }

        bool IsStored(Appointment appointment) { return !storage.Appointments.IsNewAppointment(appointment); }

        internal void MoveTo(DateTime date, TimeIntervalCollection intervals)
        {
            start = date.Date;
            customIntervals = intervals;
            OnVisibleIntervalChanged();
        }

        void OnVisibleIntervalChanged()
        {
            if (updateCount == 0) Invalidate();
            VisibleIntervalChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The days the active view shows.</summary>
        internal List<DateTime> VisibleDays
        {
            get
            {
                DateTime first;
                int count;
                if (customIntervals != null && customIntervals.Count > 0)
                {
                    first = customIntervals.Start.Date;
                    count = Math.Max(1, (int)Math.Ceiling((customIntervals.End - first).TotalDays));
                }
                else
                {
                    var firstDayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
                    switch (activeViewType)
                    {
                        case SchedulerViewType.WorkWeek:
                            // This is always Monday to Friday here, because ((int)DayOfWeek + 6) %
                            // 7 counts the days since Monday (a Sunday, 0, gives 6, so it steps
                            // back six days). DevExpress takes the work week's days from the
                            // scheduler's WorkDays option.
                            first = start.AddDays(-(((int)start.DayOfWeek + 6) % 7)); count = 5; break;
                        case SchedulerViewType.Week:
                        case SchedulerViewType.FullWeek:
                            first = start.AddDays(-(((int)start.DayOfWeek - (int)firstDayOfWeek + 7) % 7)); count = 7; break;
                        case SchedulerViewType.Month:
                            var monthStart = new DateTime(start.Year, start.Month, 1);
                            first = monthStart.AddDays(-(((int)monthStart.DayOfWeek - (int)firstDayOfWeek + 7) % 7));
                            count = (int)Math.Ceiling((monthStart.AddMonths(1) - first).TotalDays / 7) * 7; break;
                        default:
                            first = start; count = 1; break;
                    }
                }
                return Enumerable.Range(0, count).Select(i => first.AddDays(i)).ToList();
            }
        }

        internal TimeInterval VisibleInterval
        {
            get { var days = VisibleDays; return new TimeInterval(days[0], days[days.Count - 1].AddDays(1)); }
        }

        /// <summary>The stored appointments and occurrences that fall in the interval, by start.</summary>
        internal AppointmentBaseCollection AppointmentsIn(TimeInterval interval)
        {
            var result = new AppointmentBaseCollection();
            if (storage == null) return result;
            foreach (var appointment in storage.Appointments)
            {
                if (appointment.Type == AppointmentType.Pattern)
                    result.AddRange(OccurrenceCalculator.CreateInstance(appointment.RecurrenceInfo).CalcOccurrences(interval, appointment));
                else if (interval.Intersects(appointment.Start, appointment.End))
                    result.Add(appointment);
            }
            result.Sort((a, b) => a.Start.CompareTo(b.Start));
            return result;
        }

        bool IsDayBased { get { return activeViewType != SchedulerViewType.Month && activeViewType != SchedulerViewType.Week; } }
        DayView ActiveDayView { get { return ActiveView as DayView ?? views.DayView; } }

        /// <summary>The time rows of a day-based view: their count and height.</summary>
        void TimeRows(out int rows, out float rowHeight, out TimeSpan scale)
        {
            var view = ActiveDayView;
            scale = view.TimeScale <= TimeSpan.Zero ? TimeSpan.FromMinutes(30) : view.TimeScale;
            var span = view.VisibleTime.End - view.VisibleTime.Start;
            rows = Math.Max(1, (int)Math.Ceiling(span.Ticks / (double)scale.Ticks));
            // All time rows are squeezed into the client height with no scrolling. For example, 24
            // hours at 30 minutes makes 48 rows, each (Height − 22) / 48 pixels high. The
            // DevExpress day view keeps its rows readable and scrolls instead.
            rowHeight = Math.Max(1f, (ClientSize.Height - HeaderHeight) / (float)rows);
        }

        Rectangle DayColumn(int index, int count)
        {
            int left = IsDayBased ? RulerWidth : 0;
            float width = (ClientSize.Width - left) / (float)Math.Max(1, count);
            return new Rectangle(left + (int)(index * width), HeaderHeight, (int)width, ClientSize.Height - HeaderHeight);
        }

        Rectangle MonthCell(int index, int count)
        {
            int weeks = Math.Max(1, count / 7);
            float width = ClientSize.Width / 7f, height = (ClientSize.Height - HeaderHeight) / (float)weeks;
            return new Rectangle((int)(index % 7 * width), HeaderHeight + (int)(index / 7 * height), (int)width, (int)height);
        }

        /// <summary>Where each shown appointment is drawn (also what mouse clicks are matched against).</summary>
        void LayOut()
        {
            shown.Clear();
            var days = VisibleDays;
            var appointments = AppointmentsIn(VisibleInterval);
            for (int d = 0; d < days.Count; d++)
            {
                var day = new TimeInterval(days[d], days[d].AddDays(1));
                var onDay = appointments.Where(a => day.Intersects(a.Start, a.End)).ToList();
                if (!IsDayBased)
                {
                    var cell = MonthCell(d, days.Count);
                    for (int i = 0; i < onDay.Count; i++)
                        shown.Add(new KeyValuePair<Appointment, Rectangle>(onDay[i], new Rectangle(cell.X + 2, cell.Y + LineHeight + i * LineHeight, cell.Width - 4, LineHeight - 1)));
                    continue;
                }
                var column = DayColumn(d, days.Count);
                // Overlapping appointments share the column side by side.
                var laneEnds = new List<DateTime>();
                var lanes = new List<int>();
                foreach (var appointment in onDay)
                {
                    int lane = laneEnds.FindIndex(end => end <= appointment.Start);
                    if (lane < 0) { lane = laneEnds.Count; laneEnds.Add(appointment.End); } else laneEnds[lane] = appointment.End;
                    lanes.Add(lane);
                }
                int laneCount = Math.Max(1, laneEnds.Count);
                for (int i = 0; i < onDay.Count; i++)
                {
                    int top = YOf(onDay[i].Start < day.Start ? day.Start : onDay[i].Start, day.Start);
                    int bottom = YOf(onDay[i].End > day.End ? day.End : onDay[i].End, day.Start);
                    int width = (column.Width - 4) / laneCount;
                    shown.Add(new KeyValuePair<Appointment, Rectangle>(onDay[i],
                        new Rectangle(column.X + 2 + lanes[i] * width, top, Math.Max(4, width - 1), Math.Max(LineHeight, bottom - top))));
                }
            }
        }

        int YOf(DateTime time, DateTime day)
        {
            int rows; float rowHeight; TimeSpan scale;
            TimeRows(out rows, out rowHeight, out scale);
            var offset = time - day - ActiveDayView.VisibleTime.Start;
            double y = HeaderHeight + offset.Ticks / (double)scale.Ticks * rowHeight;
            return (int)Math.Max(HeaderHeight, Math.Min(ClientSize.Height, y));
        }

        /// <summary>The time at a point of the view (the start of its time row, or of the day in the month view).</summary>
        DateTime TimeAt(Point point, out bool inRuler)
        {
            var days = VisibleDays;
            inRuler = IsDayBased && point.X < RulerWidth;
            if (!IsDayBased)
            {
                for (int d = 0; d < days.Count; d++) if (MonthCell(d, days.Count).Contains(point)) return days[d];
                return days[0];
            }
            int index = Math.Max(0, Math.Min(days.Count - 1, (int)((point.X - RulerWidth) / ((ClientSize.Width - RulerWidth) / (float)days.Count))));
            int rows; float rowHeight; TimeSpan scale;
            TimeRows(out rows, out rowHeight, out scale);
            int row = Math.Max(0, Math.Min(rows - 1, (int)((point.Y - HeaderHeight) / rowHeight)));
            return days[index] + ActiveDayView.VisibleTime.Start + TimeSpan.FromTicks(scale.Ticks * row);
        }

        Appointment AppointmentAt(Point point, out Rectangle bounds)
        {
            LayOut();
            for (int i = shown.Count - 1; i >= 0; i--)
                if (shown[i].Value.Contains(point)) { bounds = shown[i].Value; return shown[i].Key; }
            bounds = Rectangle.Empty;
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            var days = VisibleDays;
            bool dayBased = IsDayBased;
            using (var gridPen = new Pen(Color.Gainsboro))
            {
                // Day captions, with the navigation buttons at both ends.
                g.FillRectangle(SystemBrushes.Control, 0, 0, ClientSize.Width, HeaderHeight);
                for (int d = 0; d < (dayBased ? days.Count : 7); d++)
                {
                    var column = dayBased ? DayColumn(d, days.Count) : MonthCell(d, days.Count);
                    string caption = dayBased ? days[d].ToString("ddd d MMM", CultureInfo.CurrentCulture) : days[d].ToString("dddd", CultureInfo.CurrentCulture);
                    TextRenderer.DrawText(g, caption, Font, new Rectangle(column.X, 0, column.Width, HeaderHeight), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
                if (OptionsView.NavigationButtons.Visibility != NavigationButtonVisibility.Never)
                {
                    TextRenderer.DrawText(g, "<", Font, new Rectangle(0, 0, ButtonWidth, HeaderHeight), ForeColor);
                    TextRenderer.DrawText(g, ">", Font, new Rectangle(ClientSize.Width - ButtonWidth, 0, ButtonWidth, HeaderHeight), ForeColor);
                }
                if (dayBased)
                {
                    int rows; float rowHeight; TimeSpan scale;
                    TimeRows(out rows, out rowHeight, out scale);
                    var view = ActiveDayView;
                    for (int r = 0; r < rows; r++)
                    {
                        var time = view.VisibleTime.Start + TimeSpan.FromTicks(scale.Ticks * r);
                        int y = HeaderHeight + (int)(r * rowHeight);
                        bool work = time >= view.WorkTime.Start && time < view.WorkTime.End;
                        if (!work) g.FillRectangle(Brushes.LightYellow, RulerWidth, y, ClientSize.Width - RulerWidth, (int)Math.Ceiling(rowHeight));
                        g.DrawLine(gridPen, RulerWidth, y, ClientSize.Width, y);
                        if (time.Minutes == 0) TextRenderer.DrawText(g, string.Format("{0:00}:00", (int)time.TotalHours), Font, new Point(2, y), ForeColor);
                    }
                    for (int d = 0; d < days.Count; d++) { var column = DayColumn(d, days.Count); g.DrawLine(gridPen, column.X, HeaderHeight, column.X, ClientSize.Height); }
                }
                else
                {
                    for (int d = 0; d < days.Count; d++)
                    {
                        var cell = MonthCell(d, days.Count);
                        g.DrawRectangle(gridPen, cell);
                        TextRenderer.DrawText(g, days[d].Day.ToString(CultureInfo.CurrentCulture), Font, new Point(cell.X + 2, cell.Y + 1), days[d].Month == start.Month ? ForeColor : Color.Gray);
                    }
                }
            }

            LayOut();
            foreach (var item in shown)
            {
                var viewInfo = new AppointmentViewInfo(item.Key);
                viewInfo.Appearance.BackColor = Color.LightSteelBlue;
                viewInfo.Appearance.ForeColor = Color.Black;
                AppointmentViewInfoCustomizing?.Invoke(this, new AppointmentViewInfoCustomizingEventArgs(viewInfo));
                using (var back = new SolidBrush(viewInfo.Appearance.BackColor))
                    g.FillRectangle(back, item.Value);
                g.DrawRectangle(selectedAppointments.Contains(item.Key) ? Pens.Black : Pens.Gray, item.Value);
                // The note sign stands in for the bell, and it shows only when a handler sets
                // ShowBell. DevExpress sets ShowBell itself for appointments that have a reminder
                // and draws a bell image.
                string text = (viewInfo.ShowBell ? "\u266A " : string.Empty) + item.Key.Subject;
                TextRenderer.DrawText(g, text, Font, item.Value, viewInfo.Appearance.ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Y < HeaderHeight)
            {
                if (OptionsView.NavigationButtons.Visibility == NavigationButtonVisibility.Never) return;
                // Here the header's end buttons move the view by a whole period, and Auto draws
                // them as Always does. The DevExpress navigation buttons jump to the previous or
                // next appointment outside the view, and under Auto they show only when such an
                // appointment exists.
                if (e.X < ButtonWidth) Navigate(-1);
                else if (e.X > ClientSize.Width - ButtonWidth) Navigate(1);
                return;
            }
            Rectangle bounds;
            var appointment = AppointmentAt(e.Location, out bounds);
            bool inRuler;
            var time = TimeAt(e.Location, out inRuler);
            if (appointment != null)
            {
                if (!selectedAppointments.Contains(appointment)) selectedAppointments = new AppointmentBaseCollection(new[] { appointment });
                if (e.Button == MouseButtons.Left)
                {
                    dragged = appointment;
                    dragFrom = e.Location;
                    resizing = IsDayBased && e.Y >= bounds.Bottom - ResizeGrip;
                    dragAllowed = false;
                }
            }
            else
            {
                selectedAppointments = new AppointmentBaseCollection();
                selectedInterval = IsDayBased ? new TimeInterval(time, ActiveDayView.TimeScale) : new TimeInterval(time, TimeSpan.FromDays(1));
            }
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragged == null || e.Button != MouseButtons.Left) return;
            if (edited == null)
            {
                if (Math.Abs(e.X - dragFrom.X) + Math.Abs(e.Y - dragFrom.Y) < SystemInformation.DragSize.Width) return;
                var allow = new AppointmentOperationEventArgs(dragged);
                allow.Allow = SchedulerOptionsCustomization.Allows(resizing ? OptionsCustomization.AllowAppointmentResize : OptionsCustomization.AllowAppointmentDrag, dragged);
                if (resizing) AllowAppointmentResize?.Invoke(this, allow); else AllowAppointmentDrag?.Invoke(this, allow);
                dragAllowed = allow.Allow;
                edited = dragged.Copy();
            }
            if (!dragAllowed) return;
            bool inRuler;
            var from = TimeAt(dragFrom, out inRuler);
            var to = TimeAt(e.Location, out inRuler);
            if (resizing) edited.End = dragged.End + (to - from) > dragged.Start ? dragged.End + (to - from) : dragged.Start + ActiveDayView.TimeScale;
            else edited.Start = dragged.Start + (to - from);
            Cursor = resizing ? Cursors.SizeNS : Cursors.SizeAll;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            var source = dragged;
            var result = edited;
            bool allowed = dragAllowed;
            dragged = edited = null;
            Cursor = Cursors.Default;
            if (source == null || result == null || !allowed || (result.Start == source.Start && result.End == source.End)) return;
            AppointmentDragEventArgs args = resizing ? new AppointmentResizeEventArgs(result) : new AppointmentDragEventArgs(result);
            if (resizing) AppointmentResized?.Invoke(this, (AppointmentResizeEventArgs)args); else AppointmentDrop?.Invoke(this, args);
            if (!args.Allow) { Invalidate(); return; }
            var target = source.Type == AppointmentType.Occurrence ? source.RecurrencePattern.CreateException(AppointmentType.ChangedOccurrence, source.RecurrenceIndex) : source;
            target.Start = result.Start;
            target.End = result.End;
            storage?.OnChanged();
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Right || e.Y < HeaderHeight) return;
            Rectangle bounds;
            var appointment = AppointmentAt(e.Location, out bounds);
            bool inRuler;
            TimeAt(e.Location, out inRuler);
            var menu = new SchedulerPopupMenu(appointment != null ? SchedulerMenuItemId.AppointmentMenu : inRuler ? SchedulerMenuItemId.ObjectMenu : SchedulerMenuItemId.DefaultMenu);
            // The menus in this stub hold only these few items. The DevExpress menus carry more,
            // such as New All Day Event, Go to Today, Show Time As and Label As.
            if (appointment != null)
            {
                menu.Items.Add(new DXMenuItem("Open", (s, a) => ShowEditForm(appointment)));
                menu.Items.Add(new DXMenuItem("Delete", (s, a) => appointment.Delete()));
            }
            else if (!inRuler)
            {
                menu.Items.Add(new DXMenuItem("New Appointment", (s, a) => ShowEditForm(null)));
                var switchView = new DXSubMenuItem("Change View To");
                foreach (var type in new[] { SchedulerViewType.Day, SchedulerViewType.WorkWeek, SchedulerViewType.Week, SchedulerViewType.Month })
                {
                    var viewType = type;
                    switchView.Items.Add(new DXMenuCheckItem(viewType.ToString(), activeViewType == viewType));
                    switchView.Items[switchView.Items.Count - 1].Click += (s, a) => ActiveViewType = viewType;
                }
                menu.Items.Add(switchView);
            }
            PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs(menu));
            if (menu.Items.Count > 0) menu.ShowPopup(this, e.Location);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button != MouseButtons.Left || e.Y < HeaderHeight) return;
            Rectangle bounds;
            ShowEditForm(AppointmentAt(e.Location, out bounds));
        }

        /// <summary>Raises EditAppointmentFormShowing for the appointment, or for a new one in the selected interval.</summary>
        void ShowEditForm(Appointment appointment)
        {
            if (appointment == null)
            {
                appointment = storage != null ? storage.CreateAppointment(AppointmentType.Normal) : Compatibility.StaticAppointmentFactory.CreateAppointment(AppointmentType.Normal);
                appointment.Start = selectedInterval.Start;
                appointment.End = selectedInterval.End;
            }
            // Handled is never read, so nothing is shown when no handler opens a form; DevExpress
            // shows its own appointment form unless a handler sets Handled.
            EditAppointmentFormShowing?.Invoke(this, new AppointmentFormEventArgs(appointment));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete)
                foreach (var appointment in selectedAppointments.ToList()) appointment.Delete();
            else if (e.KeyCode == Keys.PageDown) Navigate(1);
            else if (e.KeyCode == Keys.PageUp) Navigate(-1);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Typing over a selected appointment asks whether it may be edited in place; the stand-in has no in-place editor.
            if (selectedAppointments.Count == 0 || char.IsControl(e.KeyChar)) return;
            var args = new AppointmentOperationEventArgs(selectedAppointments[0]) { Allow = SchedulerOptionsCustomization.Allows(OptionsCustomization.AllowInplaceEditor, selectedAppointments[0]) };
            AllowInplaceEditor?.Invoke(this, args);
        }

        /// <summary>Moves the view a period forward or back.</summary>
        void Navigate(int direction)
        {
            var days = VisibleDays;
            customIntervals = null;
            start = activeViewType == SchedulerViewType.Month ? new DateTime(start.Year, start.Month, 1).AddMonths(direction) : start.AddDays(direction * days.Count);
            if (activeViewType == SchedulerViewType.WorkWeek) start = start.AddDays(direction * 2);
            OnVisibleIntervalChanged();
        }
    }
}
