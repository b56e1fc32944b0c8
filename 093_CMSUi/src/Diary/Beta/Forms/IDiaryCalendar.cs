/*
 * Defines the diary's calendar contracts. A timesheet calendar has date, user-scope, view and user
 * selection, context menu commands and selected timesheets. An appointment calendar tracks
 * appointments and lets callers test, add, remove, update and clear them. Popups and double clicks
 * arrive as events, whose delegates carry the screen point plus either the appointment and time
 * range or the mouse button.
 */
using System;
using System.Windows.Forms;
using CMS.Business.User;
using CMS.Business.Reminder;
using CMS.Business.CallLog;
using CMS.Security;
using CMS.Ui.User;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Diary.Beta.Features.MenuCommands;
using CMS.Ui.Diary.Beta.Features;

namespace CMS.Ui.Diary.Beta.Forms
{
	public delegate void AppointmentEventHandler(Business.Diary.DiaryEntryInfo appointmentInfo,
							  System.Drawing.Point p, DateTime start, DateTime end);

    public interface ITimesheetFeatureCalender
    {
        event TimesheetEventHandler OnPopup;
        event EventHandler OnTimesheetDoubleClick;

        DateTime CurrentDate { get; set; }
        TimesheetUsers CurrentUser { get; set; }
        TimesheetViews CurrentView { get; set; }
        IUserInfo User { set; get; }
        CMSMenuCommand[] ContextMenuCommands { get; }
        Business.Timesheet.TimesheetInfo SelectedTimesheet { get; }
        Business.Timesheet.TimesheetInfo[] SelectedTimesheets { get; }
        Business.Timesheet.TimesheetInfo[] Timesheets { get; }

        bool PrepareForDeactivate();
    }

    public interface IAppointmentFeatureCalender
    {
        event AppointmentEventHandler OnPopup;
        event AppointmentEventHandler AppointmentDoubleClick;

        DateTime CurrentDate { get; set; }
        AppointmentUsers CurrentUser { get; set; }
        /// <summary>
        /// SelectedAppointment is settable, unlike the read-only SelectedAppointments array.
        /// </summary>
        Business.Diary.DiaryEntryInfo SelectedAppointment { set; get; }

        Business.Diary.DiaryEntryInfo[] Appointments { get; }
        Business.Diary.DiaryEntryInfo[] SelectedAppointments { get; }

        /// <summary>
        /// Contains, Add, Remove and Update each take one appointment and return a bool.
        /// </summary>
        bool Contains(Business.Diary.DiaryEntryInfo appointmentInfo);
        bool Add(Business.Diary.DiaryEntryInfo appointmentInfo);
        bool Remove(Business.Diary.DiaryEntryInfo appointmentInfo);
        bool Update(Business.Diary.DiaryEntryInfo appointmentInfo);
        void Clear();
    }

    public delegate void TimesheetEventHandler(System.Drawing.Point p, MouseButtons button);
}
