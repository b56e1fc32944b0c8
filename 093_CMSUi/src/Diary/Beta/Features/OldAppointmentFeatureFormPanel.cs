/*
 * Shows diary appointments in an embedded appointment control and reloads them whenever the view
 * period, the user mode, the selected user or the calendar date changes. Nothing is fetched until
 * Initialize sets the initialised flag. After that, each change runs LoadForCurrentViewAndUser,
 * which clears the control, asks the diary service for the matching date range, sorts and adds the
 * entries, then refreshes the bolded dates on the panel's calendar. Notifications arriving through
 * OnEvent patch the control in place, with CurrentlyValidForDisplay deciding whether a created or
 * updated entry belongs in the current view.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using CMS.Business.Diary;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Diary.Ui;
using CMS.Ui.Forms;
using CMS.Ui.Util;

namespace CMS.Ui.Diary.Beta.Features
{
    public class OldAppointmentFeatureFormPanel : OutlookBarFormPanel
    {
        /// <summary>
        /// Stays false until Initialize runs, so property setters and listener callbacks that fire
        /// earlier do not query the diary service before a user and date have been set.
        /// </summary>
        private bool initialised = false;

        /// <summary>
        /// These defaults match the radio buttons the option panel's constructor checks, Day and
        /// CurrentUser, so the two panels start in agreement.
        /// </summary>
        private AppointmentViews currentView = AppointmentViews.Day;
        private AppointmentUsers currentUser = AppointmentUsers.CurrentUser;

        public AppointmentViews CurrentView
        {
            get
            {
                return currentView;
            }
            set
            {
                // Assigning the value already held returns early, so re-selecting the same option
                // does not trigger a reload.
                if (currentView == value)
                {
                    return;
                }
                currentView = value;
                // The control gets the new view before the reload; the reload sets it again after
                // clearing the control.
                appointmentControl.CurrentView = value;
                LoadForCurrentViewAndUser();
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
                if (currentUser == value)
                {
                    return;
                }
                currentUser = value;
                appointmentControl.CurrentUser = value;
                LoadForCurrentViewAndUser();
            }
        }

        /// <summary>
        /// The user mode that the bolded calendar dates were last fetched for.
        /// SetBoldedDatesForCurrentView compares it with the current mode to skip repeat fetches.
        /// </summary>
        private AppointmentUsers boldedUser;
        /// <summary>
        /// The month start that the bolded dates were last fetched for. It is DateTime.MinValue
        /// until the first fetch.
        /// </summary>
        private DateTime boldedStartDate;
        /// <summary>
        /// The user that the bolded dates were last fetched for. It is null until the first fetch.
        /// </summary>
        private IUserInfo boldedUserInfo;
        private IContainer components = null;
        /// <summary>
        /// The single child control, docked to fill the panel, that holds and draws the appointment
        /// entries.
        /// </summary>
        private CMS.Ui.Diary.Beta.Forms.AppointmentFeatureControl appointmentControl;

        public OldAppointmentFeatureFormPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pushes the initial view, user mode and the bar panel's user into the control once the
        /// panel loads. No data is fetched here.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            appointmentControl.CurrentView = CurrentView;
            appointmentControl.CurrentUser = CurrentUser;
            appointmentControl.User = OutlookBarPanel.User;
        }

        /// <summary>
        /// Rebuilds the control's contents for the current view and user mode. Each view passes the
        /// calendar's SelectionStart through a StartOf helper and SelectionEnd through the matching
        /// EndOf helper. AllUsers calls the service overload without a user; every other user mode
        /// passes the control's User.
        /// </summary>
        private void LoadForCurrentViewAndUser()
        {
            if (!initialised)
            {
                // don't do anything until we are actually loaded
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
         
            // Start tick for the debug timing that is logged at the end.
            long ticksStart = DateTime.Now.Ticks;
            // clear out all values and sets CurrentVIew
            appointmentControl.Clear();
            // Clear resets the control, so the view and user mode are applied again afterwards.
            appointmentControl.CurrentView = CurrentView;
            appointmentControl.CurrentUser = CurrentUser;

            ArrayList appointments = null;
            // load data depending on current options
            switch (CurrentView)
            {
                case AppointmentViews.Day:

                    switch (CurrentUser)
                    {
                        case AppointmentUsers.AllUsers:
                            // works on the whole day
                            appointments = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.DiaryEntry.GetAll(DateTimeUtil.StartOfUtcDay(OutlookBarPanel.Calendar.SelectionStart), DateTimeUtil.EndOfUtcDay(OutlookBarPanel.Calendar.SelectionEnd)));
                            break;
                        case AppointmentUsers.CurrentUser:
                        default:
                            // CurrentUser and any unrecognised user mode fall through to the
                            // per-user query.
                            appointments = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.DiaryEntry.GetAll(appointmentControl.User, DateTimeUtil.StartOfUtcDay(OutlookBarPanel.Calendar.SelectionStart), DateTimeUtil.EndOfUtcDay(OutlookBarPanel.Calendar.SelectionEnd)));
                            break;
                    }
                    break;

                case AppointmentViews.WorkWeek:                   
                    switch (CurrentUser)
                    {
                        case AppointmentUsers.AllUsers:
                            appointments = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.DiaryEntry.GetAll(DateTimeUtil.StartOfUtcWorkWeek(OutlookBarPanel.Calendar.SelectionStart), DateTimeUtil.EndOfUtcWorkWeek(OutlookBarPanel.Calendar.SelectionEnd)));
                            break;
                        case AppointmentUsers.CurrentUser:
                        default:
                            appointments = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.DiaryEntry.GetAll(appointmentControl.User, DateTimeUtil.StartOfUtcWorkWeek(OutlookBarPanel.Calendar.SelectionStart), DateTimeUtil.EndOfUtcWorkWeek(OutlookBarPanel.Calendar.SelectionEnd)));
                            break;
                    }
                    break;

                case AppointmentViews.WholeWeek:
                    switch (CurrentUser)
                    {
                        case AppointmentUsers.AllUsers:
                            appointments = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.DiaryEntry.GetAll(DateTimeUtil.StartOfUtcWeek(OutlookBarPanel.Calendar.SelectionStart), DateTimeUtil.EndOfUtcWeek(OutlookBarPanel.Calendar.SelectionEnd)));
                            break;
                        case AppointmentUsers.CurrentUser:
                        default:
                            appointments = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.DiaryEntry.GetAll(appointmentControl.User, DateTimeUtil.StartOfUtcWeek(OutlookBarPanel.Calendar.SelectionStart), DateTimeUtil.EndOfUtcWeek(OutlookBarPanel.Calendar.SelectionEnd)));
                            break;
                    }
                    break;
                // Month is also the fallback for any view value not matched above.
                case AppointmentViews.Month:
                default:
                    // load the month for the start date
                    switch (CurrentUser)
                    {
                        case AppointmentUsers.AllUsers:
                            appointments = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.DiaryEntry.GetAll(DateTimeUtil.StartOfUtcMonth(OutlookBarPanel.Calendar.SelectionStart), DateTimeUtil.EndOfUtcMonth(OutlookBarPanel.Calendar.SelectionEnd)));
                            break;
                        case AppointmentUsers.CurrentUser:
                        default:
                            // For a single user in month view, the range comes from the control's
                            // own MonthStartDisplayDate and MonthEndDisplayDate rather than from
                            // the calendar selection used by every other branch.
                            appointments = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.DiaryEntry.GetAll(appointmentControl.User, appointmentControl.MonthStartDisplayDate, appointmentControl.MonthEndDisplayDate));
                            
                            break;
                    }                    
                    break;
            }
            if (appointments != null)
            {
                // Entries are sorted with DiaryEntryComparer first, so the control receives them
                // in that comparer's order.
                appointments.Sort(new DiaryEntryComparer());
                AddAppointments(appointments);
            }

            // Runs on every load, but the method skips the service call when the month, user mode
            // and user are unchanged.
            SetBoldedDatesForCurrentView();
            // Elapsed time is computed only when debug logging is on. Ticks are 100 ns, so
            // 15,000,000 ticks are logged as 00:00:01.5000000.
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                long ticksEnd = DateTime.Now.Ticks;
                long ticksElapsed = ticksEnd - ticksStart;
                CMSLogger.Logger.Debug("Appointment LoadForCurrentViewAndStatus took " + new TimeSpan(ticksElapsed).ToString());
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Fetches the dates in the selected month that have entries, for all users or for the
        /// control's user, and hands them to the bar panel to bold on its calendar. The user is
        /// compared with == through the interface type, which is reference equality. A different
        /// IUserInfo object for the same person therefore still triggers a fetch.
        /// </summary>
        private void SetBoldedDatesForCurrentView()
        {
            // start of this month
            DateTime startDate = DateTimeUtil.StartOfMonth(OutlookBarPanel.Calendar.SelectionStart);

            // find the end date to check - if it is the same as before don't bother!
            if (boldedStartDate == startDate && boldedUser == CurrentUser && boldedUserInfo == appointmentControl.User)
            {
                return;
            }

            // the month calender does not care about time, so I can just go for the month
            System.Collections.Generic.List<DateTime> boldedDates = CurrentUser == AppointmentUsers.AllUsers ? BusinessAdapter.Instance.DiaryEntry.GetDatesForMonth(startDate) : BusinessAdapter.Instance.DiaryEntry.GetDatesForMonth(appointmentControl.User, startDate);
            // The cache fields are updated only after the fetch returns, so if the call throws,
            // the next attempt is not skipped.
            boldedStartDate = startDate;
            boldedUser = CurrentUser;
            boldedUserInfo = appointmentControl.User;
            OutlookBarPanel.BoldedDates = boldedDates;
            return;
        }

        private void AddAppointments(ArrayList appointments)
        {
            foreach (DiaryEntryInfo appointmentInfo in appointments)
            {
                appointmentControl.Add(appointmentInfo);
            }
        }

        /// <summary>
        /// Applies one diary notification to the displayed entries without a full reload. After the
        /// base handler runs, any event object that is not a DiaryEntryInfo is ignored.
        /// </summary>
        public override void OnEvent(Business.Notification.ObjectEventArgs e)
        {
            try
            {
                base.OnEvent(e);

                DiaryEntryInfo appInfo = e.EventObject as DiaryEntryInfo;

                if (appInfo == null)
                {
                    return;
                }
                // check that it is still valid before adding - should not really happen but just in case
                if (e.EventType == Business.Notification.NotificationType.CREATE)
                {
                    // A created entry is dropped if it falls outside the current period, or if it
                    // belongs to another user while in CurrentUser mode.
                    if (!CurrentlyValidForDisplay(appInfo))
                    {
                        // ignore
                        return;
                    }
                }

                // An update can move an entry into or out of the current view, for example through
                // a changed date or owner, so its presence in the control is settled here before
                // the generic update.
                if (e.EventType == Business.Notification.NotificationType.UPDATE)
                {
                    bool isInCalendarControl = appointmentControl.Contains(appInfo);
                    bool isCurrentlyValid = CurrentlyValidForDisplay(appInfo);

                    // if it's not there then the new one might be valid. 
                    if (!isInCalendarControl && isCurrentlyValid)
                    {
                        // it may have been a status change where it should be added
                        appointmentControl.Add(appInfo);
                        return;
                    }

                    // if it is there and it should not be then the new one may not be valid - remove the old one. 
                    if (isInCalendarControl && !isCurrentlyValid)
                    {
                        appointmentControl.Remove(appInfo);
                        return;
                    }
                }

                // Reached by creates that passed the check, by deletes, and by updates where
                // presence in the control and validity agree; those updates go to Update.
                switch (e.EventType)
                {
                
                    case Business.Notification.NotificationType.CREATE:
                        appointmentControl.Add(appInfo);
                        break;
                    // Deletes are forwarded without any validity check.
                    case Business.Notification.NotificationType.DELETE:
                        appointmentControl.Remove(appInfo);
                        break;
                    case Business.Notification.NotificationType.UPDATE:
                        appointmentControl.Update(appInfo);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exception)
            {
                // Any exception raised while handling the event is logged and not rethrown.
                CMSLogger.Logger.Error(exception);
            }
        }

        /// <summary>
        /// Decides whether an entry belongs in the view as currently set. Its start, converted to
        /// local time, must fall in the same day, work week, week or month as the calendar's
        /// SelectionStart. In CurrentUser mode, its User.ID must also equal the control's User.ID.
        /// A null entry is never valid.
        /// </summary>
        private bool CurrentlyValidForDisplay(DiaryEntryInfo appointmentInfo)
        {
            if (appointmentInfo == null)
            {
                return false;
            }
            switch (CurrentView)
            {
                case AppointmentViews.Day:
                    switch (CurrentUser)
                    {
                        case AppointmentUsers.AllUsers:
                            // All-users mode checks only the date.
                            return DateTimeUtil.StartOfDay(DateTimeUtil.ToLocalDt(appointmentInfo.StartDate)) == DateTimeUtil.StartOfDay(OutlookBarPanel.Calendar.SelectionStart);
                        case AppointmentUsers.CurrentUser:
                        default:
                            bool validDate = DateTimeUtil.StartOfDay(DateTimeUtil.ToLocalDt(appointmentInfo.StartDate)) == DateTimeUtil.StartOfDay(OutlookBarPanel.Calendar.SelectionStart);
                            bool validUser = appointmentInfo.User.ID == appointmentControl.User.ID;
                            return validDate && validUser;
                    }                    
                case AppointmentViews.WorkWeek:
                    switch (CurrentUser)
                    {
                        case AppointmentUsers.AllUsers:
                            return DateTimeUtil.StartOfWorkWeek(DateTimeUtil.ToLocalDt(appointmentInfo.StartDate)) == DateTimeUtil.StartOfWorkWeek(OutlookBarPanel.Calendar.SelectionStart);
                        case AppointmentUsers.CurrentUser:
                        default:
                            bool validDate = DateTimeUtil.StartOfWorkWeek(DateTimeUtil.ToLocalDt(appointmentInfo.StartDate)) == DateTimeUtil.StartOfWorkWeek(OutlookBarPanel.Calendar.SelectionStart);
                            bool validUser = appointmentInfo.User.ID == appointmentControl.User.ID;
                            return validDate && validUser;
                    }
                case AppointmentViews.WholeWeek:
                    switch (CurrentUser)
                    {
                        case AppointmentUsers.AllUsers:
                            return DateTimeUtil.StartOfWeek(DateTimeUtil.ToLocalDt(appointmentInfo.StartDate)) == DateTimeUtil.StartOfWeek(OutlookBarPanel.Calendar.SelectionStart);
                        case AppointmentUsers.CurrentUser:
                        default:
                            bool validDate = DateTimeUtil.StartOfWeek(DateTimeUtil.ToLocalDt(appointmentInfo.StartDate)) == DateTimeUtil.StartOfWeek(OutlookBarPanel.Calendar.SelectionStart);
                            bool validUser = appointmentInfo.User.ID == appointmentControl.User.ID;
                            return validDate && validUser;
                    }
                // Month also handles any unmatched view, as in the load method.
                case AppointmentViews.Month:
                default:
                    switch (CurrentUser)
                    {
                        case AppointmentUsers.AllUsers:
                            return DateTimeUtil.StartOfMonth(DateTimeUtil.ToLocalDt(appointmentInfo.StartDate)) == DateTimeUtil.StartOfMonth(OutlookBarPanel.Calendar.SelectionStart);
                        case AppointmentUsers.CurrentUser:
                        default:
                            bool validDate = DateTimeUtil.StartOfMonth(DateTimeUtil.ToLocalDt(appointmentInfo.StartDate)) == DateTimeUtil.StartOfMonth(OutlookBarPanel.Calendar.SelectionStart);
                            bool validUser = appointmentInfo.User.ID == appointmentControl.User.ID;
                            return validDate && validUser;
                    }
                    
            }
        }

        /// <summary>
        /// Receives the user and date range to show, sets them on the control, marks the panel
        /// initialised and performs the first load. A NotAuthorizedException from the load is
        /// logged and reported in a message box. The panel stays marked initialised, so later
        /// changes will try to load again.
        /// </summary>
        public override void Initialize(IUserInfo userInfo, DateTime start, DateTime end)
        {
            try
            {
                base.Initialize(userInfo, start, end);
                
                appointmentControl.User = userInfo;
                appointmentControl.CurrentDate = start;

                // at this early stage we can do the necessary loading for the current date/weeek
                initialised = true;
                // initialised must be set before this call, or the load returns immediately.
                LoadForCurrentViewAndUser();
            }
            catch (Business.Exceptions.NotAuthorizedException e)
            {
                CMSLogger.Logger.Error(e);
                System.Windows.Forms.MessageBox.Show("You do not have permission to view these Appointments", CMS.Business.Domain.DomainManager.Instance.Domain,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }

        }

        #region Implementation of IUserChangedListener
        /// <summary>
        /// Monitors the user changed through the user select box
        /// </summary>
        /// <param name="userInfos">List of User Information</param>
        public override void OnUserChanged(System.Collections.Generic.List<IUserInfo> userInfos)
        {
            base.OnUserChanged(userInfos);

            // The first user in the list becomes the control's user; an empty list leaves it null.
            appointmentControl.User = userInfos.FirstOrDefault();

            LoadForCurrentViewAndUser();
        }
        #endregion

        #region Implementation of IDateChangedListener
        /// <summary>
        /// Monitors the date changed through the calender
        /// No need to clear appoint control as no incremental changes are detected
        /// </summary>
        /// <param name="start">The specified Start Date</param>
        /// <param name="end">The specified End Date</param>
        public override void OnDateChanged(DateTime start, DateTime end)
        {
            // Only the start of the new range is given to the control; the load reads both ends
            // from the bar panel's calendar.
            base.OnDateChanged(start, end);

            appointmentControl.CurrentDate = start;
            LoadForCurrentViewAndUser();
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-owned components; the appointment control, as a child in Controls,
            // is disposed by the base call.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.appointmentControl = new CMS.Ui.Diary.Beta.Forms.AppointmentFeatureControl();
            this.SuspendLayout();
            // 
            // appointmentControl
            // 
            this.appointmentControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.appointmentControl.Location = new System.Drawing.Point(0, 0);
            this.appointmentControl.Name = "appointmentControl";
            this.appointmentControl.Size = new System.Drawing.Size(633, 540);
            this.appointmentControl.TabIndex = 0;
            // 
            // AppointmentFeatureFormPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.appointmentControl);
            this.Name = "AppointmentFeatureFormPanel";
            this.Size = new System.Drawing.Size(633, 540);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
