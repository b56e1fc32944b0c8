/*
 * Shows diary entries (DiaryEntryInfo) in a ComponentGo MonthlyCalendar by wrapping each one in an
 * OldAppointmentItem and matching items by ID. Setting CurrentDate moves the view to a month and
 * limits MinDate and MaxDate to a 35-day window. Add and Update copy the calendar's item
 * collection, change it, sort it with AppointmentItemComparer, then clear and refill the calendar,
 * so the items stay in comparer order. Right-clicks raise OnPopup and double-clicks raise
 * AppointmentDoubleClick, each with either the selected entry's local times or an 08:00–08:30 slot
 * on the selected day.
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
    public class AppointmentFeatureMonthCalendarPanel :
        System.Windows.Forms.UserControl, IAppointmentFeatureCalender
    {
        private ComponentGo.Calendars.MonthlyCalendar monthlyCalendar;

        [field: NonSerialized]
        public event AppointmentEventHandler OnPopup;

        [field: NonSerialized]
        public event AppointmentEventHandler AppointmentDoubleClick;


        /// <summary>
        /// Handed to each OldAppointmentItem built by Add or Update, so changing it affects only
        /// items added or updated afterwards.
        /// </summary>
        private AppointmentUsers currentUser = AppointmentUsers.CurrentUser;
        public DateTime CurrentDate
        {
            get
            {
                return monthlyCalendar.FirstDate;
            }
            // An exception from the calendar is swallowed, and MinDate and MaxDate are still reset
            // from whatever FirstDate then holds. If FirstDate becomes 1 March, MaxDate is 1 March
            // + 34 days = 4 April.
            set
            {
                try
                {
                    monthlyCalendar.FirstDate = value.StartOfMonth();
                }
                catch (Exception)
                {

                }
                monthlyCalendar.MinDate = monthlyCalendar.FirstDate;
                monthlyCalendar.MaxDate = monthlyCalendar.FirstDate.AddDays(34);
            }
        }
        public DateTime FirstDate => monthlyCalendar.FirstDate;
        /// <summary>
        /// One day past the MaxDate that CurrentDate sets, so it bounds the 35 shown days
        /// exclusively.
        /// </summary>
        public DateTime LastDate => monthlyCalendar.FirstDate.AddDays(35);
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
        /// The getter returns null when nothing is selected or when the first selected item is not
        /// an OldAppointmentItem. The setter ignores null and marks every item with a matching ID
        /// without clearing earlier selections.
        /// </summary>
        public DiaryEntryInfo SelectedAppointment
        {
            get
            {
                if (monthlyCalendar.Appointments.SelectedCount == 0)
                {
                    return null;
                }
                OldAppointmentItem selectedApptItem = monthlyCalendar.Appointments.FirstSelected as OldAppointmentItem;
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
                foreach (OldAppointmentItem appItem in monthlyCalendar.Appointments)
                {
                    if (appItem.Appointment.ID == value.ID)
                    {
                        appItem.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty array rather than null when nothing is selected.
        /// </summary>
        public DiaryEntryInfo[] SelectedAppointments
        {
            get //multiSelect;
            {
                if (monthlyCalendar.Appointments.SelectedCount == 0)
                {
                    return new DiaryEntryInfo[] { };
                }
                ArrayList appointmentArrayList = new ArrayList();
                foreach (OldAppointmentItem appItem in monthlyCalendar.Appointments.Selected)
                {
                    appointmentArrayList.Add(appItem.Appointment);
                }
                return (DiaryEntryInfo[])appointmentArrayList.ToArray(typeof(DiaryEntryInfo));
            }
        }

        /// <summary>
        /// The result follows the calendar's item order, which Add and Update keep sorted.
        /// </summary>
        public DiaryEntryInfo[] Appointments
        {
            get
            {
                if (monthlyCalendar.Appointments.Count == 0)
                {
                    return new DiaryEntryInfo[] { };
                }
                ArrayList appointmentArrayList = new ArrayList();
                foreach (OldAppointmentItem appItem in monthlyCalendar.Appointments)
                {
                    appointmentArrayList.Add(appItem.Appointment);
                }
                return (DiaryEntryInfo[])appointmentArrayList.ToArray(typeof(DiaryEntryInfo));
            }
        }

        private System.ComponentModel.IContainer components = null;

        public AppointmentFeatureMonthCalendarPanel()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because monthlyCalendar is created there.
            CustomInitializeComponent();

        }
        private void CustomInitializeComponent()
        {
            monthlyCalendar.FreeHourColor = Color.FromArgb(0xff, 0xF4, 0xBC);
            monthlyCalendar.WorkHourColor = Color.FromArgb(0xff, 0xff, 0xd5);
            monthlyCalendar.WorkHourColorSecond = Color.FromArgb(0xff, 0xff, 0xd5);
        }

        /// <summary>
        /// This is a linear scan by ID, so appointmentInfo must not be null.
        /// </summary>
        public bool Contains(DiaryEntryInfo appointmentInfo)
        {
            foreach (OldAppointmentItem item in monthlyCalendar.Appointments)
            {
                if (item.Appointment.ID == appointmentInfo.ID)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// If an entry with the same ID is already present, nothing changes, but the method still
        /// returns true. The rebuild sorts the whole list, so the new item lands in comparer order
        /// rather than at the end.
        /// </summary>
        public bool Add(DiaryEntryInfo appointmentInfo)
        {
            if (!Contains(appointmentInfo))
            {
                ArrayList appointmentArrayList = new ArrayList(monthlyCalendar.Appointments.ToArray());
                appointmentArrayList.Add(new OldAppointmentItem(appointmentInfo, CurrentUser));
                appointmentArrayList.Sort(new AppointmentItemComparer());

                monthlyCalendar.Appointments.Clear();
                foreach (OldAppointmentItem item in appointmentArrayList)
                {
                    monthlyCalendar.Appointments.Add(item);
                }
            }
            return true;
        }
        /// <summary>
        /// Removes only the first item with a matching ID and returns at once, so the loop does not
        /// go on enumerating the changed collection.
        /// </summary>
        public bool Remove(DiaryEntryInfo appointmentInfo)
        {
            foreach (OldAppointmentItem item in monthlyCalendar.Appointments)
            {
                if (item.Appointment.ID == appointmentInfo.ID)
                {
                    monthlyCalendar.Appointments.Remove(item);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Only the first item with a matching ID is changed in place. With no match, the list is
        /// still re-sorted and refilled and true is returned. Re-sorting matters because the
        /// updated item may compare differently.
        /// </summary>
        public bool Update(DiaryEntryInfo appointmentInfo)
        {
#pragma warning disable CS0618
            ArrayList appointmentArrayList = new ArrayList(monthlyCalendar.Appointments.ToArray());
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
            monthlyCalendar.Appointments.Clear();
            foreach (OldAppointmentItem item in appointmentArrayList)
            {
                monthlyCalendar.Appointments.Add(item);
            }
            return true;
        }

        public void Clear()
        {
            monthlyCalendar.Appointments.Clear();
        }

        #region Event Handlers
        /// <summary>
        /// Acts only on a right-button release with a subscriber. With no selected entry but a
        /// selected day later than DateTimeUtil.MIN_VALUE, the handler passes null and a slot on
        /// that day, for example 08:00 to 08:30 on 5 May. With neither, nothing is raised.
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
            else if (monthlyCalendar.SelectedDateBegin > DateTimeUtil.MIN_VALUE)
            {
                OnPopup(
                    null,
                    new Point(e.X, e.Y),
                    monthlyCalendar.SelectedDateBegin.StartOfDay().Add(new TimeSpan(8, 0, 0)),
                    monthlyCalendar.SelectedDateBegin.StartOfDay().Add(new TimeSpan(8, 30, 0)));
            }
        }
        /// <summary>
        /// Uses the same selection rules as OnMouseUp, but EventArgs carries no position, so an
        /// empty Point is passed.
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
            else if (monthlyCalendar.SelectedDateBegin > DateTimeUtil.MIN_VALUE)
            {
                AppointmentDoubleClick(
                    null,
                    new Point(),
                    monthlyCalendar.SelectedDateBegin.StartOfDay().Add(new TimeSpan(8, 0, 0)),
                    monthlyCalendar.SelectedDateBegin.StartOfDay().Add(new TimeSpan(8, 30, 0)));
            }
        }
        #endregion

        #region dispose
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
        private void InitializeComponent()
        {
            monthlyCalendar = new ComponentGo.Calendars.MonthlyCalendar();
            SuspendLayout();
            // 
            // calendar
            // 
            monthlyCalendar.AllowDrop = false;
            monthlyCalendar.Dock = System.Windows.Forms.DockStyle.Fill;
            monthlyCalendar.BehaviorsOptions = 0;
            monthlyCalendar.Location = new System.Drawing.Point(0, 0);
            monthlyCalendar.Name = "monthlyCalendar";
            monthlyCalendar.Size = new System.Drawing.Size(593, 512);
            monthlyCalendar.TabIndex = 0;
            monthlyCalendar.ViewMode = MonthlyViewModes.GroupByDay;


            monthlyCalendar.DoubleClick += new EventHandler(OnDoubleClick);
            monthlyCalendar.MouseUp += new MouseEventHandler(OnMouseUp);

            // 
            // AppCalendar
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(monthlyCalendar);
            Name = "AppointmentFeatureMonthCalendarPanel";
            Size = new System.Drawing.Size(593, 512);
            ResumeLayout(false);

        }

        #endregion

    }
}
