/*
 * Shows diary entries (DiaryEntryInfo) in a ComponentGo WeeklyCalendar, wrapping each one in an
 * OldAppointmentItem and finding items by ID. CurrentDate picks the week to show. Add and Update
 * rebuild the calendar's item collection in AppointmentItemComparer order by copying, changing,
 * sorting, clearing and refilling it. Contains, Remove and the selection properties scan the items
 * by ID. Right-clicks raise OnPopup and double-clicks raise AppointmentDoubleClick, each with the
 * selected entry's local start and end or a default 08:00–08:30 slot on the selected day.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Diary;
using CMS.Business.Util;
using CMS.Ui.Diary.Beta.Features;
using ComponentGo.Calendars;

namespace CMS.Ui.Diary.Beta.Forms
{
    public class AppointmentFeatureWeekCalendarPanel : System.Windows.Forms.UserControl, IAppointmentFeatureCalender
    {
        private WeeklyCalendar weeklyCalendar;

        [field: NonSerialized]
        public event AppointmentEventHandler OnPopup;
        [field: NonSerialized]
        public event AppointmentEventHandler AppointmentDoubleClick;

        /// <summary>
        /// Passed into every OldAppointmentItem created or updated here, so items that already
        /// exist keep the user they were built with until they are updated.
        /// </summary>
        private AppointmentUsers currentUser = AppointmentUsers.CurrentUser;
        public DateTime CurrentDate
        {
            get
            {
                return weeklyCalendar.FirstDate;
            }
            // The value is snapped with StartOfWeek before being assigned. There is no exception
            // handling and no MinDate or MaxDate limit, so any failure from the calendar reaches
            // the caller.
            set
            {
                weeklyCalendar.FirstDate = value.StartOfWeek();
            }

        }
        public AppointmentUsers CurrentUser
        {
            get
            {
                return currentUser;
            }
            set
            {
                currentUser = value;
            }
        }

        /// <summary>
        /// The getter returns the first selected entry, or null if none is selected or the item is
        /// of another type. The setter does nothing for null and adds matching items to the current
        /// selection.
        /// </summary>
        public DiaryEntryInfo SelectedAppointment
        {
            get
            {
                if (weeklyCalendar.Appointments.SelectedCount == 0)
                {
                    return null;
                }

                OldAppointmentItem selectedApptItem = weeklyCalendar.Appointments.FirstSelected as OldAppointmentItem;
                if (selectedApptItem == null)
                    return null;
                return selectedApptItem.Appointment;
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                foreach (OldAppointmentItem appItem in weeklyCalendar.Appointments)
                {
                    if (appItem.Appointment.ID == value.ID)
                    {
                        appItem.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gives an empty array, never null, when no item is selected.
        /// </summary>
        public DiaryEntryInfo[] SelectedAppointments
        {
            get //multiSelect;
            {
                if (weeklyCalendar.Appointments.SelectedCount == 0)
                {
                    return new DiaryEntryInfo[] { };
                }
                ArrayList appointmentArrayList = new ArrayList();
                foreach (OldAppointmentItem appItem in weeklyCalendar.Appointments.Selected)
                {
                    appointmentArrayList.Add(appItem.Appointment);
                }
                return (DiaryEntryInfo[])appointmentArrayList.ToArray(typeof(DiaryEntryInfo));
            }
        }

        /// <summary>
        /// Entries come out in the calendar's stored order, which Add and Update keep sorted.
        /// </summary>
        public DiaryEntryInfo[] Appointments
        {
            get
            {
                if (weeklyCalendar.Appointments.Count == 0)
                {
                    return new DiaryEntryInfo[] { };
                }
                ArrayList appointmentArrayList = new ArrayList();
                foreach (OldAppointmentItem appItem in weeklyCalendar.Appointments)
                {
                    appointmentArrayList.Add(appItem.Appointment);
                }
                return (DiaryEntryInfo[])appointmentArrayList.ToArray(typeof(DiaryEntryInfo));
            }
        }

        private System.ComponentModel.IContainer components = null;

        public AppointmentFeatureWeekCalendarPanel()
        {
            InitializeComponent();
            // Relies on weeklyCalendar having been created by InitializeComponent just before.
            CustomInitializeComponent();

        }
        private void CustomInitializeComponent()
        {
            weeklyCalendar.FreeHourColor = Color.FromArgb(0xff, 0xF4, 0xBC);
            weeklyCalendar.WorkHourColor = Color.FromArgb(0xff, 0xff, 0xd5);
            weeklyCalendar.WorkHourColorSecond = Color.FromArgb(0xff, 0xff, 0xd5);
        }

        /// <summary>
        /// Compares only IDs, so two DiaryEntryInfo objects with equal IDs count as the same entry.
        /// </summary>
        public bool Contains(DiaryEntryInfo appointmentInfo)
        {
            foreach (OldAppointmentItem item in weeklyCalendar.Appointments)
            {
                if (item.Appointment.ID == appointmentInfo.ID)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Always returns true, even when an entry with the same ID is already present and nothing
        /// is added.
        /// </summary>
        public bool Add(DiaryEntryInfo appointmentInfo)
        {
            if (!Contains(appointmentInfo))
            {
                ArrayList appointmentArrayList = new ArrayList(weeklyCalendar.Appointments.ToArray());
                appointmentArrayList.Add(new OldAppointmentItem(appointmentInfo, CurrentUser));
                appointmentArrayList.Sort(new AppointmentItemComparer());
                weeklyCalendar.Appointments.Clear();
                foreach (OldAppointmentItem item in appointmentArrayList)
                {
                    weeklyCalendar.Appointments.Add(item);
                }
            }
            return true;
        }
        /// <summary>
        /// Returns right after the first removal, so the foreach never resumes over the changed
        /// collection. It returns false when no ID matches.
        /// </summary>
        public bool Remove(DiaryEntryInfo appointmentInfo)
        {
            foreach (OldAppointmentItem item in weeklyCalendar.Appointments)
            {
                if (item.Appointment.ID == appointmentInfo.ID)
                {
                    weeklyCalendar.Appointments.Remove(item);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The first item with a matching ID is updated in place, then the list is re-sorted
        /// because its new values may move it. When no ID matches, the list is still rebuilt and
        /// true is returned.
        /// </summary>
        public bool Update(DiaryEntryInfo appointmentInfo)
        {
#pragma warning disable CS0618
            ArrayList appointmentArrayList = new ArrayList(weeklyCalendar.Appointments.ToArray());
#pragma warning restore CS0618
            foreach (OldAppointmentItem item in appointmentArrayList)
            {
                if (item.Appointment.ID == appointmentInfo.ID)
                {
                    item.Update(appointmentInfo, CurrentUser);
                    break;
                }
            }

            appointmentArrayList.Sort(new AppointmentItemComparer());
            weeklyCalendar.Appointments.Clear();
            foreach (OldAppointmentItem item in appointmentArrayList)
            {
                weeklyCalendar.Appointments.Add(item);
            }
            return true;
        }

        public void Clear()
        {
            weeklyCalendar.Appointments.Clear();
        }

        #region Event Handlers
        /// <summary>
        /// Left and middle releases, and releases with no subscriber, are ignored. With no selected
        /// entry, a selected day later than DateTimeUtil.MIN_VALUE gives a null entry and
        /// 08:00–08:30 on that day, for example 12 June 08:00 to 08:30.
        /// </summary>
        private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || OnPopup == null)
            {
                return;
            }

            DiaryEntryInfo selectedDiaryInfo = SelectedAppointment;
            if (selectedDiaryInfo != null)
            {
                OnPopup(selectedDiaryInfo, new Point(e.X, e.Y), selectedDiaryInfo.StartDate.ToLocalDt(), selectedDiaryInfo.EndDate.ToLocalDt());
            }
            else if (weeklyCalendar.SelectedDateBegin > DateTimeUtil.MIN_VALUE)
            {
                OnPopup(
                    null,
                    new Point(e.X, e.Y),
                    weeklyCalendar.SelectedDateBegin.StartOfDay().Add(new TimeSpan(8, 0, 0)),
                    weeklyCalendar.SelectedDateBegin.StartOfDay().Add(new TimeSpan(8, 30, 0)));
            }


        }
        /// <summary>
        /// EventArgs gives no click position, so an empty Point is passed. Otherwise this follows
        /// the same selection rules as OnMouseUp.
        /// </summary>
        private void OnDoubleClick(object sender, System.EventArgs e)
        {
            if (AppointmentDoubleClick == null)
            {
                return;
            }

            DiaryEntryInfo selectedDiaryInfo = SelectedAppointment;
            if (selectedDiaryInfo != null)
            {
                AppointmentDoubleClick(selectedDiaryInfo, new Point(), selectedDiaryInfo.StartDate.ToLocalDt(), selectedDiaryInfo.EndDate.ToLocalDt());
            }
            else if (weeklyCalendar.SelectedDateBegin > DateTimeUtil.MIN_VALUE)
            {
                AppointmentDoubleClick(
                    null,
                    new Point(),
                    weeklyCalendar.SelectedDateBegin.StartOfDay().Add(new TimeSpan(8, 0, 0)),
                    weeklyCalendar.SelectedDateBegin.StartOfDay().Add(new TimeSpan(8, 30, 0)));
            }
        }
        #endregion

        #region dispose
        /// <summary>
        /// Disposes the designer container if one exists, then the base control, which disposes its
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Only DoubleClick and MouseUp are wired to this panel's handlers. AllowDrop is true on
        /// the panel but false on the calendar that fills it.
        /// </summary>
        private void InitializeComponent()
        {
            weeklyCalendar = new ComponentGo.Calendars.WeeklyCalendar();
            SuspendLayout();
            // 
            // calendar
            // 
            weeklyCalendar.AllowDrop = false;
            weeklyCalendar.Dock = System.Windows.Forms.DockStyle.Fill;
            weeklyCalendar.BehaviorsOptions = 0;
            weeklyCalendar.Location = new System.Drawing.Point(0, 0);
            weeklyCalendar.Name = "weeklyCalendar";
            weeklyCalendar.Size = new System.Drawing.Size(593, 512);
            weeklyCalendar.TabIndex = 0;

            weeklyCalendar.DoubleClick += new EventHandler(OnDoubleClick);
            weeklyCalendar.MouseUp += new MouseEventHandler(OnMouseUp);

            // 
            // AppCalendar
            // 
            AllowDrop = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(weeklyCalendar);
            Name = "AppointmentFeatureWeekCalendarPanel";
            Size = new System.Drawing.Size(593, 512);
            ResumeLayout(false);

        }

        #endregion

    }
}
