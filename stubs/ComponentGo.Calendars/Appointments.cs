// Stand-in for ComponentGo.Calendars (no package served): appointments, their collection and the scheduler's
// resources, as the diary and timesheet panels use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace ComponentGo.Calendars
{
    [Flags]
    public enum BehaviorOptions
    {
        None = 0,
    }

    /// <summary>Length of a time slot, in minutes.</summary>
    public enum HoursResolutions
    {
        OneMinute = 1,
        FiveMinutes = 5,
        SixMinutes = 6,
        TenMinutes = 10,
        FifteenMinutes = 15,
        TwentyMinutes = 20,
        ThirtyMinutes = 30,
        ResolutionSpan30Mins = 30,
        OneHour = 60,
        TwoHours = 120,
        ThreeHours = 180,
    }

    public enum MonthlyViewModes
    {
        Details,
        GroupByDay,
    }

    public enum AppointmentBoxStyle
    {
        SmallIcons,
    }

    public enum ConnectorStyle
    {
        SolidConnector,
    }

    public enum GrowMode
    {
        AutoExtendEnd,
    }

    public class Appointment
    {
        private bool _selected;

        public Appointment()
        {
            BackColor = Color.LightSteelBlue;
        }

        public Appointment(DateTime start, DateTime end, bool allDay, int resourceIndex)
            : this()
        {
            Start = start;
            End = end;
            AllDay = allDay;
            ResourceIndex = resourceIndex;
        }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public bool AllDay { get; set; }

        /// <summary>The diary's name for AllDay.</summary>
        public bool AllDayEvent
        {
            get { return AllDay; }
            set { AllDay = value; }
        }

        public string Text { get; set; }

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public object Tag { get; set; }

        /// <summary>Index of the scheduler resource (column) the appointment stands in.</summary>
        public int ResourceIndex { get; set; }

        public bool LinkWithNext { get; set; }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                if (_selected != value)
                {
                    _selected = value;
                    if (Owner != null)
                    {
                        Owner.OnSelectionChanged(this);
                    }
                }
            }
        }

        internal AppointmentCollection Owner { get; set; }
    }

    public class AppointmentEventArgs : EventArgs
    {
        public AppointmentEventArgs(Appointment appointment)
        {
            Appointment = appointment;
        }

        public Appointment Appointment { get; private set; }
    }

    public delegate void AppointmentEventHandler(object sender, AppointmentEventArgs e);

    public class AppointmentCollection : CollectionBase
    {
        private readonly CalendarBase _calendar;

        internal AppointmentCollection(CalendarBase calendar)
        {
            _calendar = calendar;
        }

        public Appointment this[int index]
        {
            get { return (Appointment)List[index]; }
        }

        public int SelectedCount
        {
            get
            {
                int count = 0;
                foreach (Appointment appointment in List)
                {
                    if (appointment.Selected)
                    {
                        count++;
                    }
                }

                return count;
            }
        }

        /// <summary>The first selected appointment in collection order, or null.</summary>
        public Appointment FirstSelected
        {
            get
            {
                foreach (Appointment appointment in List)
                {
                    if (appointment.Selected)
                    {
                        return appointment;
                    }
                }

                return null;
            }
        }

        public IEnumerable<Appointment> Selected
        {
            get
            {
                List<Appointment> selected = new List<Appointment>();
                foreach (Appointment appointment in List)
                {
                    if (appointment.Selected)
                    {
                        selected.Add(appointment);
                    }
                }

                return selected;
            }
        }

        public int Add(Appointment appointment)
        {
            return List.Add(appointment);
        }

        public void Remove(Appointment appointment)
        {
            List.Remove(appointment);
        }

        public Appointment[] ToArray()
        {
            Appointment[] appointments = new Appointment[List.Count];
            List.CopyTo(appointments, 0);
            return appointments;
        }

        internal void OnSelectionChanged(Appointment appointment)
        {
            _calendar.OnAppointmentSelectionChanged(appointment);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((Appointment)value).Owner = this;
            _calendar.Invalidate();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            ((Appointment)value).Owner = null;
            _calendar.Invalidate();
        }

        protected override void OnClear()
        {
            foreach (Appointment appointment in List)
            {
                appointment.Owner = null;
            }
        }

        protected override void OnClearComplete()
        {
            _calendar.Invalidate();
        }
    }

    /// <summary>A column of a <see cref="ResourceScheduler"/>; Text is its heading.</summary>
    public class Resource
    {
        public string Text { get; set; }

        /// <summary>Position of the resource in its scheduler; -1 when it belongs to none.</summary>
        public int Index
        {
            get { return Owner == null ? -1 : Owner.IndexOf(this); }
        }

        internal ResourceCollection Owner { get; set; }
    }

    public class ResourceCollection : CollectionBase
    {
        private readonly CalendarBase _calendar;

        internal ResourceCollection(CalendarBase calendar)
        {
            _calendar = calendar;
        }

        public Resource this[int index]
        {
            get { return (Resource)List[index]; }
        }

        public int Add(Resource resource)
        {
            return List.Add(resource);
        }

        public int IndexOf(Resource resource)
        {
            return List.IndexOf(resource);
        }

        public void Remove(Resource resource)
        {
            List.Remove(resource);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((Resource)value).Owner = this;
            _calendar.Invalidate();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            ((Resource)value).Owner = null;
            _calendar.Invalidate();
        }

        protected override void OnClear()
        {
            foreach (Resource resource in List)
            {
                resource.Owner = null;
            }
        }
    }
}
