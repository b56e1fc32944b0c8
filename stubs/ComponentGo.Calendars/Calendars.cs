// Stand-in for ComponentGo.Calendars (no package served): the day, week and month calendars and the
// resource scheduler, drawn on a WinForms Control. Each shows its time cells and the appointments set on
// it; a click selects an appointment (Ctrl adds to the selection) or a cell, which sets SelectedDateBegin
// and SelectedDateEnd; the mouse wheel scrolls through the hours.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentGo.Calendars
{
    public abstract class CalendarBase : Control
    {
        protected const int HeaderHeight = 20;

        private readonly List<Cell> _cells = new List<Cell>();
        private readonly List<KeyValuePair<Rectangle, Appointment>> _boxes = new List<KeyValuePair<Rectangle, Appointment>>();
        private DateTime _firstDate = DateTime.Today;
        private Color _freeHourColor = Color.White;
        private Color _workHourColor = Color.LightYellow;
        private Color _workHourColorSecond = Color.LemonChiffon;

        protected CalendarBase()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            Appointments = new AppointmentCollection(this);
            SelectedDateBegin = SelectedDateEnd = _firstDate;
        }

        public event AppointmentEventHandler SelectionChanged;

        public AppointmentCollection Appointments { get; private set; }

        /// <summary>The first day shown.</summary>
        public DateTime FirstDate
        {
            get { return _firstDate; }
            set { _firstDate = value.Date; Invalidate(); }
        }

        /// <summary>Start of the selected cell range.</summary>
        public DateTime SelectedDateBegin { get; protected set; }

        /// <summary>End of the selected cell range.</summary>
        public DateTime SelectedDateEnd { get; protected set; }

        public BehaviorOptions BehaviorsOptions { get; set; }

        /// <summary>Background of cells outside working hours.</summary>
        public Color FreeHourColor
        {
            get { return _freeHourColor; }
            set { _freeHourColor = value; Invalidate(); }
        }

        /// <summary>Background of working-hour cells that start on the hour.</summary>
        public Color WorkHourColor
        {
            get { return _workHourColor; }
            set { _workHourColor = value; Invalidate(); }
        }

        /// <summary>Background of the other working-hour cells.</summary>
        public Color WorkHourColorSecond
        {
            get { return _workHourColorSecond; }
            set { _workHourColorSecond = value; Invalidate(); }
        }

        internal void OnAppointmentSelectionChanged(Appointment appointment)
        {
            Invalidate();
            AppointmentEventHandler handler = SelectionChanged;
            if (handler != null)
            {
                handler(this, new AppointmentEventArgs(appointment));
            }
        }

        /// <summary>Draws the headings and adds the view's time cells.</summary>
        protected abstract void LayoutCells(Graphics graphics, List<Cell> cells);

        /// <summary>The boxes in which an appointment is drawn.</summary>
        protected abstract IEnumerable<Rectangle> PlaceAppointment(Appointment appointment, List<Cell> cells);

        protected virtual void OnCellSelected(Cell cell)
        {
        }

        protected Color CellColor(DateTime start, TimeSpan length)
        {
            if (length >= TimeSpan.FromDays(1) || start.Hour < 8 || start.Hour >= 18)
            {
                return length >= TimeSpan.FromDays(1) ? _workHourColor : _freeHourColor;
            }

            return start.Minute == 0 ? _workHourColor : _workHourColorSecond;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            _cells.Clear();
            _boxes.Clear();
            LayoutCells(g, _cells);
            foreach (Cell cell in _cells)
            {
                bool selected = cell.Start < SelectedDateEnd && cell.End > SelectedDateBegin && cell.Start >= SelectedDateBegin;
                using (Brush brush = new SolidBrush(selected ? SystemColors.Highlight : CellColor(cell.Start, cell.End - cell.Start)))
                {
                    g.FillRectangle(brush, cell.Bounds);
                }

                g.DrawRectangle(Pens.Gainsboro, cell.Bounds);
            }

            foreach (Appointment appointment in Appointments)
            {
                foreach (Rectangle box in PlaceAppointment(appointment, _cells))
                {
                    _boxes.Add(new KeyValuePair<Rectangle, Appointment>(box, appointment));
                    using (Brush brush = new SolidBrush(appointment.BackColor))
                    {
                        g.FillRectangle(brush, box);
                    }

                    g.DrawRectangle(appointment.Selected ? new Pen(Color.Black, 2) : Pens.Gray, box);
                    TextRenderer.DrawText(g, appointment.Text, Font, box, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
                }
            }

            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            for (int i = _boxes.Count - 1; i >= 0; i--)
            {
                if (_boxes[i].Key.Contains(e.Location))
                {
                    Appointment hit = _boxes[i].Value;
                    if ((ModifierKeys & Keys.Control) == 0)
                    {
                        foreach (Appointment appointment in Appointments.ToArray())
                        {
                            if (appointment != hit)
                            {
                                appointment.Selected = false;
                            }
                        }
                    }

                    hit.Selected = (ModifierKeys & Keys.Control) == 0 || !hit.Selected;
                    base.OnMouseDown(e);
                    return;
                }
            }

            foreach (Cell cell in _cells)
            {
                if (cell.Bounds.Contains(e.Location))
                {
                    foreach (Appointment appointment in Appointments.ToArray())
                    {
                        appointment.Selected = false;
                    }

                    SelectedDateBegin = cell.Start;
                    SelectedDateEnd = cell.End;
                    OnCellSelected(cell);
                    Invalidate();
                    break;
                }
            }

            base.OnMouseDown(e);
        }

        protected struct Cell
        {
            public Rectangle Bounds;
            public DateTime Start;
            public DateTime End;
            public int Resource;
        }
    }

    /// <summary>Days side by side, each a column of time cells from the first visible hour down.</summary>
    public abstract class DayColumnsCalendar : CalendarBase
    {
        private const int TimeWidth = 50;
        private const int RowHeight = 20;
        private int _firstSlot = -1;

        protected abstract int DayCount { get; }

        protected static TimeSpan Slot
        {
            get { return TimeSpan.FromMinutes(30); }
        }

        protected override void LayoutCells(Graphics graphics, List<Cell> cells)
        {
            int slotsPerDay = (int)(TimeSpan.FromDays(1).Ticks / Slot.Ticks);
            if (_firstSlot < 0)
            {
                _firstSlot = 8 * slotsPerDay / 24;
            }

            int days = Math.Max(1, DayCount);
            int width = Math.Max(1, (ClientSize.Width - TimeWidth) / days);
            for (int d = 0; d < days; d++)
            {
                DateTime day = FirstDate.AddDays(d);
                Rectangle header = new Rectangle(TimeWidth + d * width, 0, width, HeaderHeight);
                TextRenderer.DrawText(graphics, day.ToString("ddd d MMM"), Font, header, ForeColor);
                for (int s = _firstSlot, y = HeaderHeight; s < slotsPerDay && y < ClientSize.Height; s++, y += RowHeight)
                {
                    Cell cell = new Cell();
                    cell.Start = day + TimeSpan.FromTicks(Slot.Ticks * s);
                    cell.End = cell.Start + Slot;
                    cell.Bounds = new Rectangle(TimeWidth + d * width, y, width, RowHeight);
                    cells.Add(cell);
                    if (d == 0 && cell.Start.Minute == 0)
                    {
                        TextRenderer.DrawText(graphics, cell.Start.ToString("HH:mm"), Font, new Rectangle(0, y, TimeWidth, RowHeight), ForeColor);
                    }
                }
            }
        }

        protected override IEnumerable<Rectangle> PlaceAppointment(Appointment appointment, List<Cell> cells)
        {
            List<Rectangle> boxes = new List<Rectangle>();
            Rectangle box = Rectangle.Empty;
            foreach (Cell cell in cells)
            {
                if (cell.Start < appointment.End && cell.End > appointment.Start)
                {
                    if (!box.IsEmpty && box.X != cell.Bounds.X)
                    {
                        boxes.Add(box);
                        box = Rectangle.Empty;
                    }

                    box = box.IsEmpty ? cell.Bounds : Rectangle.Union(box, cell.Bounds);
                }
            }

            if (!box.IsEmpty)
            {
                boxes.Add(new Rectangle(box.X + 4, box.Y + 1, box.Width - 8, box.Height - 2));
            }

            for (int i = 0; i < boxes.Count - 1; i++)
            {
                boxes[i] = new Rectangle(boxes[i].X + 4, boxes[i].Y + 1, boxes[i].Width - 8, boxes[i].Height - 2);
            }

            return boxes;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            int slotsPerDay = (int)(TimeSpan.FromDays(1).Ticks / Slot.Ticks);
            _firstSlot = Math.Max(0, Math.Min(slotsPerDay - 1, _firstSlot - Math.Sign(e.Delta) * 2));
            Invalidate();
            base.OnMouseWheel(e);
        }
    }

    public class DailyCalendar : DayColumnsCalendar
    {
        private int _visibleColumns = 1;

        /// <summary>Number of days shown side by side.</summary>
        public int VisibleColumns
        {
            get { return _visibleColumns; }
            set { _visibleColumns = Math.Max(1, value); Invalidate(); }
        }

        public ScrollBars ScrollBars { get; set; }

        protected override int DayCount
        {
            get { return _visibleColumns; }
        }
    }

    public class WeeklyCalendar : DayColumnsCalendar
    {
        protected override int DayCount
        {
            get { return 7; }
        }
    }

    /// <summary>Six weeks from FirstDate, a cell a day, each listing its appointments.</summary>
    public class MonthlyCalendar : CalendarBase
    {
        private const int LineHeight = 16;

        public DateTime MinDate { get; set; }

        public DateTime MaxDate { get; set; }

        public MonthlyViewModes ViewMode { get; set; }

        protected override void LayoutCells(Graphics graphics, List<Cell> cells)
        {
            int width = Math.Max(1, ClientSize.Width / 7);
            int height = Math.Max(1, (ClientSize.Height - HeaderHeight) / 6);
            for (int i = 0; i < 42; i++)
            {
                Cell cell = new Cell();
                cell.Start = FirstDate.AddDays(i);
                cell.End = cell.Start.AddDays(1);
                cell.Bounds = new Rectangle((i % 7) * width, HeaderHeight + (i / 7) * height, width, height);
                cells.Add(cell);
                if (i < 7)
                {
                    TextRenderer.DrawText(graphics, cell.Start.ToString("dddd"), Font, new Rectangle(cell.Bounds.X, 0, width, HeaderHeight), ForeColor);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int width = Math.Max(1, ClientSize.Width / 7);
            int height = Math.Max(1, (ClientSize.Height - HeaderHeight) / 6);
            for (int i = 0; i < 42; i++)
            {
                DateTime day = FirstDate.AddDays(i);
                bool outside = (MinDate != DateTime.MinValue && day < MinDate.Date) || (MaxDate != DateTime.MinValue && day > MaxDate.Date);
                TextRenderer.DrawText(e.Graphics, day.Day.ToString(), Font, new Point((i % 7) * width + 2, HeaderHeight + (i / 7) * height + 1), outside ? SystemColors.GrayText : ForeColor);
            }
        }

        protected override IEnumerable<Rectangle> PlaceAppointment(Appointment appointment, List<Cell> cells)
        {
            List<Rectangle> boxes = new List<Rectangle>();
            foreach (Cell cell in cells)
            {
                if (cell.Start < appointment.End && cell.End > appointment.Start)
                {
                    int line = 1;
                    foreach (Appointment other in Appointments)
                    {
                        if (other == appointment)
                        {
                            break;
                        }

                        if (cell.Start < other.End && cell.End > other.Start)
                        {
                            line++;
                        }
                    }

                    Rectangle box = new Rectangle(cell.Bounds.X + 2, cell.Bounds.Y + line * LineHeight, cell.Bounds.Width - 4, LineHeight - 1);
                    if (box.Bottom <= cell.Bounds.Bottom)
                    {
                        boxes.Add(box);
                    }
                }
            }

            return boxes;
        }
    }

    /// <summary>
    /// A row a resource, named in a left column, with time cells running across from FirstDateTime
    /// between MinDate and MaxDate; an appointment stands in the row of its ResourceIndex.
    /// </summary>
    public class ResourceScheduler : CalendarBase
    {
        private const int SlotWidth = 48;
        private HoursResolutions _hoursResolution = HoursResolutions.ThirtyMinutes;
        private DateTime _firstDateTime = DateTime.Today.AddHours(8);
        private int _leftResourceWidth = 150;
        private int _rowHeight = 24;

        public ResourceScheduler()
        {
            Resources = new ResourceCollection(this);
            SelectedResource = -1;
        }

        public ResourceCollection Resources { get; private set; }

        /// <summary>Index of the resource of the selected cell; -1 when none is selected.</summary>
        public int SelectedResource { get; private set; }

        public HoursResolutions HoursResolution
        {
            get { return _hoursResolution; }
            set { _hoursResolution = value; Invalidate(); }
        }

        /// <summary>The time of the first cell shown.</summary>
        public DateTime FirstDateTime
        {
            get { return _firstDateTime; }
            set { _firstDateTime = value; Invalidate(); }
        }

        public DateTime MinDate { get; set; }

        public DateTime MaxDate { get; set; }

        public int LeftResourceWidth
        {
            get { return _leftResourceWidth; }
            set { _leftResourceWidth = value; Invalidate(); }
        }

        public int RowHeight
        {
            get { return _rowHeight; }
            set { _rowHeight = Math.Max(8, value); Invalidate(); }
        }

        public AppointmentBoxStyle AppointmentBoxStyle { get; set; }

        public ConnectorStyle ConnectorStyle { get; set; }

        public GrowMode GrowMode { get; set; }

        private TimeSpan Slot
        {
            get { return TimeSpan.FromMinutes((int)_hoursResolution); }
        }

        protected override void LayoutCells(Graphics graphics, List<Cell> cells)
        {
            DateTime end = MaxDate > MinDate ? MaxDate : _firstDateTime.Date.AddDays(1);
            for (int r = 0; r < Resources.Count; r++)
            {
                int y = HeaderHeight + r * _rowHeight;
                TextRenderer.DrawText(graphics, Resources[r].Text, Font, new Rectangle(0, y, _leftResourceWidth, _rowHeight), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                int x = _leftResourceWidth;
                for (DateTime t = _firstDateTime; t < end && x < ClientSize.Width; t += Slot, x += SlotWidth)
                {
                    Cell cell = new Cell();
                    cell.Start = t;
                    cell.End = t + Slot;
                    cell.Resource = r;
                    cell.Bounds = new Rectangle(x, y, SlotWidth, _rowHeight);
                    cells.Add(cell);
                    if (r == 0)
                    {
                        TextRenderer.DrawText(graphics, t.ToString("HH:mm"), Font, new Rectangle(x, 0, SlotWidth, HeaderHeight), ForeColor);
                    }
                }
            }
        }

        protected override IEnumerable<Rectangle> PlaceAppointment(Appointment appointment, List<Cell> cells)
        {
            Rectangle box = Rectangle.Empty;
            foreach (Cell cell in cells)
            {
                if (cell.Resource == appointment.ResourceIndex && cell.Start < appointment.End && cell.End > appointment.Start)
                {
                    box = box.IsEmpty ? cell.Bounds : Rectangle.Union(box, cell.Bounds);
                }
            }

            return box.IsEmpty ? new Rectangle[0] : new[] { new Rectangle(box.X + 1, box.Y + 3, box.Width - 2, box.Height - 6) };
        }

        protected override void OnCellSelected(Cell cell)
        {
            SelectedResource = cell.Resource;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            DateTime first = _firstDateTime - TimeSpan.FromTicks(Slot.Ticks * Math.Sign(e.Delta));
            if ((MinDate == DateTime.MinValue || first >= MinDate) && (MaxDate == DateTime.MinValue || first < MaxDate))
            {
                FirstDateTime = first;
            }

            base.OnMouseWheel(e);
        }
    }
}
