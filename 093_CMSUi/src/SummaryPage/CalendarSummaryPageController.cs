/*
 * Keeps one shared listener for diary appointment notifications and passes them on to the
 * appointment summary control. The summary control registers itself through AppointmentControl
 * when it loads. From then on, each appointment event whose calendar matches that control's
 * CalendarId makes the control reload its whole list. Creating the instance registers with the
 * notification service. Shutdown, which the control calls when it is disposed, unregisters and
 * drops the instance, so the next Instance access builds a fresh, re-registered controller. The
 * controller also opens the edit form when an appointment link is clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Diary.Calendar.Shared;
using CMS.Ui.Calendar;
using CMS.Ui.Forms.Calendar;
using CMS.Business.User;

namespace CMS.Ui.SummaryPage
{
    /// <summary>
    /// A singleton to install events to appointments.
    /// </summary>
    public class CalendarSummaryPageController : INotificationSink
    {
        private static CalendarSummaryPageController _instance = null;
        /// <summary>
        /// Static accessor.
        /// </summary>
        public static CalendarSummaryPageController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CalendarSummaryPageController();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The appointment control.
        /// </summary>
        public CalendarSummaryPageControl AppointmentControl
        {
            get { return _appointmentControl; }
            set { _appointmentControl = value; }
        }
        CalendarSummaryPageControl _appointmentControl = null;

        /// <summary>
        /// Registration handle returned by Register and passed back to Unregister in Shutdown; it
        /// stays -1 until the constructor registers.
        /// </summary>
        int _appointmentCookie = -1;

        CalendarSummaryPageController()
        {     
            RegisterForEvents();
        }

        void RegisterForEvents()
        {
            // Register for diary event changes
            _appointmentCookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.DIARYAPPOINTMENT.ToString(), NotificationType.ALL);
        }

        /// <summary>
        /// Unregister for any events and cleanup _instance.
        /// </summary>
        public void Shutdown()
        {
            BusinessAdapter.Instance.Notification.Unregister(_appointmentCookie);
            // Clearing the singleton means a later Instance call constructs and registers a new
            // controller instead of reusing one that no longer receives events.
            _instance = null;
        }

        public void AppointmentItemClicked(object sender, EventArgs e)
        {
            IDiaryCalendarMgmtSession diarySession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
            // The user's calendars are fetched on every click, before the sender is checked, and
            // handed to the edit form.
            List<IDiaryUserCalendar> calendarList = diarySession.GetCalendarsForUser(Authentication.Instance.LoggedOnUser.ID);  
            
            Control c = sender as Control;
            if (c != null && c.Tag != null)
            {
                // The link's Tag carries the appointment object that CreateAppointmentControl
                // stored on it.
                IDiaryAppointment appointmentInfo = c.Tag as IDiaryAppointment;                
                AppointmentEditForm frm = new AppointmentEditForm(appointmentInfo, calendarList);
                AppointmentFormMDIHelper.ShowInMDIContainer(frm);
            }
        }

        public static bool IsUserRecipient(int userID, ArrayList recipients)
        {
            // Entries that are not users are skipped; the method returns true on the first user
            // whose ID matches, and false otherwise, including for an empty list.
            bool foundIt = false;
            for (int i = 0; i < recipients.Count; i++)
            {
                IUserInfo user = recipients[i] as IUserInfo;
                if (user != null)
                {
                    if (user.ID == userID)
                    {
                        return true;
                    }
                }   
            }
            return foundIt;
        }

        #region INotificationSink Members
        /// <summary>
        /// Notification received - if it is of the correct type, then update the Control. 
        /// </summary>
        /// <param name="eventArgs"></param>
        public void OnEvent(ObjectEventArgs eventArgs)
        {
            // If the control is null, then simply return
            if (_appointmentControl == null)
            {
                return;
            }

            try
            {
                // For Appointments
                if (eventArgs.EventObject != null && eventArgs.EventObject is IDiaryAppointment)
                {
                    IDiaryAppointment aptInfo = eventArgs.EventObject as IDiaryAppointment;
                    // Events for any calendar other than the one the control loaded are ignored,
                    // so the summary only reloads for its own calendar.
                    if (aptInfo == null || aptInfo.CalendarId != _appointmentControl.CalendarId)
                    {
                        return;
                    }
                    // Every matching create, update or delete triggers a full reload through
                    // LoadComponent, not the control's add, update or remove methods.
                    _appointmentControl.LoadComponent(this);
                }

            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }
        #endregion
    }
}
