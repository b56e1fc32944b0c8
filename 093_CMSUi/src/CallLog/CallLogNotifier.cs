/*
 * Watches for newly created call logs, reminders (tasks) and diary appointments and prompts the
 * logged-on user when one concerns them. Start builds a single EventSink, passes the current
 * SynchronizationContext to its base, and registers it three times, keeping each returned cookie
 * so Shutdown can unregister it. OnUiEvent dispatches each event by the runtime type of its object
 * to a handler. The handler drops items not addressed to the user, sent by the user, or on a case
 * the user may not see. It then shows either a taskbar popup with a click callback or a yes/no box
 * whose Yes calls a ThreadSafeShow method through the MDI parent's Invoke.
 */
using System;
using System.Threading;

using CMS.Ui.Calendar;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Calendar;
using CMS.Ui.Util;
using CMS.Ui.Diary;
using CMS.Ui.CallLog.Wizards;
using CMS.Ui.Reminder.Wizards;
using CMS.Business.DataDriven;
using CMS.Ui.Diary.Beta;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Business.CallLog;
using CMS.Business.Reminder;
using CMS.Business.Case;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Diary.Calendar.Shared;
using CMS.Ui.Desktop;

namespace CMS.Ui.CallLog
{
    public class CallLogNotifier
    {
        /// <summary>
        /// One instance receives all three registrations, so the two guard flags below persist
        /// across every event it handles.
        /// </summary>
        private class EventSink : CMS.Ui.Notification.UiEventSink
        {
            /// <summary>
            /// Set while the call-log message box is open, read and written only through Showing; a
            /// call-log event arriving meanwhile is dropped rather than queued.
            /// </summary>
            bool isShowing = false;
            /// <summary>
            /// The same kind of guard for the task message box. Appointments have no such flag, so
            /// each appointment event can open its own box.
            /// </summary>
            bool showingReminders = false;

            public EventSink(SynchronizationContext context) : base(context)
            {
            }
            bool Showing
            {
                get
                {
                    return isShowing;
                }
                set
                {
                    isShowing = value;            
                }
            }

            /// <summary>
            /// Only CallLogInfo, ReminderInfo and IDiaryAppointment objects are handled; any other
            /// object is ignored. The addressee checks each handler makes before its own try block,
            /// such as reading To.ID, can throw, and those exceptions are logged here instead of
            /// reaching the notification source.
            /// </summary>
            public override void OnUiEvent(CMS.Business.Notification.ObjectEventArgs e)
            {
                try
                {
                    if (e.EventObject is CallLogInfo)
                    {
                        OnCallLogUiEvent(e);
                    }
                    else if (e.EventObject is ReminderInfo)
                    {
                        OnReminderUiEvent(e);
                    }
                    else if (e.EventObject is IDiaryAppointment)
                    {
                        OnDiaryUiEvent(e);
                    }	
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }

            private void OnCallLogUiEvent(ObjectEventArgs e)
            {
                CallLogInfo callLog = e.EventObject as CallLogInfo;
                if (callLog == null)
                    return;
                // if not for the logged on user
                if (callLog.To.ID != Authentication.Instance.LoggedOnUser.ID)
                    return;
                // if it is from the logged on user
                if (callLog.From.ID == Authentication.Instance.LoggedOnUser.ID)
                    return;
                try
                {
                    // Permission is checked only when the call log hangs off a case descriptor;
                    // call logs with any other descriptor go straight to the prompt.
                    if (callLog.InfoDescriptor is ICaseInfoDescriptor)
                    {
                        if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, callLog.InfoDescriptor as ICaseInfoDescriptor))
                            return;
                    }
                    // If the popup callback is handed the call log rather than a button type,
                    // ThreadSafeShowDiary falls back to the CALL_LOG view.
                    if (TaskbarNotifyController.Instance.UseTaskbarPopups)
                    {
                        string titleMsg = TaskbarNotifyController.FormatTitleMessage(
                            CMS.Business.Domain.DomainManager.Instance.Domain,
                            "Call Log Notification",
                            callLog.Subject);
                        TaskbarNotifyController.DisplayMessage(
                            titleMsg,
                            "Click here to view",
                            callLog,
                            new Action<object[]>(ThreadSafeShowDiary));
                    }
                    else
                    {
                        // The notification is discarded, not deferred, while a call-log box is
                        // already open, so a burst of call logs yields one prompt.
                        if (Showing)
                            return;

                        Showing = true;

                        // Show blocks until the user answers, and Showing is cleared only after
                        // the box returns and any Invoke below has finished.
                        if (ReminderMessageBox.Show(
                            "A new Call Log has arrived, would you like to view it?",
                            CMS.Business.Domain.DomainManager.Instance.Domain + " - Call Log Notification",
                            true) == System.Windows.Forms.DialogResult.Yes)
                        {
                            // Control.Invoke spreads its object[] over the delegate's parameters.
                            // Wrapping argObjects in an outer array makes the single object[]
                            // parameter receive argObjects whole.
                            object[] argObjects = new object[] { CMS.Ui.Diary.Beta.DiaryForm.DiaryButtonTypes.CALL_LOG };
                            DesktopMdiParent.Instance.MdiParent.Invoke(new ThreadSafeMethod(ThreadSafeShowDiary), new object[] { argObjects });
                        }
                        Showing = false;
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }

            private void OnReminderUiEvent(ObjectEventArgs e)
            {
                ReminderInfo reminder = e.EventObject as ReminderInfo;
                if (reminder == null)
                    return;
                // A task sent to someone else is ignored. A task the user sent to themselves is
                // ignored only when RequestId is -1; with any other RequestId it still prompts.
                if (reminder.ToUser.ID != Authentication.Instance.LoggedOnUser.ID)
                    return;
                if (reminder.RequestId == -1 && reminder.FromUser.ID == Authentication.Instance.LoggedOnUser.ID)
                    return;
                try
                {
                    // For a task attached directly to a case, the user must hold permission on
                    // that case.
                    if (reminder.Info is ICaseInfoDescriptor)
                    {
                        if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, reminder.Info as ICaseInfoDescriptor))
                            return;
                    }
                    {
                        // For a task attached to a document, the document is loaded and its InfoID
                        // is used as a case id. A missing document suppresses the prompt, while a
                        // document with no matching case descriptor falls through and prompts
                        // without a permission check.
                        if (reminder.Info is IDocumentInfoDescriptor)
                        {
                            IDocumentInfo doc = BusinessAdapter.Instance.Document.GetDocument((reminder.Info as IDocumentInfoDescriptor).ID);
                            if (doc == null)
                                return;
                            // get case descriptor for casedocument
                            ICaseInfoDescriptor caseDescriptor = BusinessAdapter.Instance.Case.GetCaseDescriptorById(doc.InfoID);
                            if (caseDescriptor != null)
                            {
                                if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseDescriptor))
                                    return;
                            }
                        }
                    }
                    if (TaskbarNotifyController.Instance.UseTaskbarPopups)
                    {
                        string titleMsg = TaskbarNotifyController.FormatTitleMessage(
                            CMS.Business.Domain.DomainManager.Instance.Domain,
                            "Task Notification",
                            reminder.Subject);
                        // The reminder itself is handed to the popup, and ThreadSafeShowTaskEntry
                        // reads it from args[0].
                        TaskbarNotifyController.DisplayMessage(
                            titleMsg,
                            "Click here to view", 
                            reminder,
                            new Action<object[]>(ThreadSafeShowTaskEntry));
                    }
                    else
                    {
                        // While a task box is open, further task notifications are discarded.
                        if (showingReminders)
                            return;

                        showingReminders = true;

                        if (ReminderMessageBox.Show(
                            "A new Task has arrived, would you like to view it?",
                            CMS.Business.Domain.DomainManager.Instance.Domain + " - Task Notification",
                            true) == System.Windows.Forms.DialogResult.Yes)
                        {
                            // The reminder is double-wrapped for Invoke as in the call-log path,
                            // so ThreadSafeShowTaskEntry sees it at args[0].
                            object[] argObjects = new object[] { reminder };
                            DesktopMdiParent.Instance.MdiParent.Invoke(new ThreadSafeMethodWithArgs(ThreadSafeShowTaskEntry), new object[] { argObjects });
                        }
                        showingReminders = false;
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }

            private void OnDiaryUiEvent(ObjectEventArgs e)
            {
                IDiaryAppointment app = e.EventObject as IDiaryAppointment;
                if (app == null)
                    return;
                // There is no addressee check for appointments; apart from skipping the user's
                // own, the default-calendar comparison below is the only filter.
                if (app.CreatorId == Authentication.Instance.LoggedOnUser.ID)
                    return;
                try
                {
                    // The session is resolved and the default calendar looked up on every
                    // appointment event. For example, an appointment on calendar 12 when the
                    // user's default is 7 returns without a prompt.
                    IDiaryCalendarMgmtSession diarySession =
                        SessionResolver.Resolve<IDiaryCalendarMgmtSession>(
                            "DiaryCalendarMgmtSession");
                    int defaultCalendarId =
                        diarySession.GetDefaultCalendarIdForUser(Authentication.Instance.LoggedOnUser.ID);
                    if (app.CalendarId != defaultCalendarId)
                        return;
                    if (TaskbarNotifyController.Instance.UseTaskbarPopups)
                    {
                        string titleMsg = TaskbarNotifyController.FormatTitleMessage(
                            CMS.Business.Domain.DomainManager.Instance.Domain,
                            "Appointment Notification",
                            app.Subject);
                        TaskbarNotifyController.DisplayMessage(
                            titleMsg,
                            "Click here to view",
                            app,
                            new Action<object[]>(ThreadSafeShowDiaryEntry));
                    }
                    else
                    {
                        // No guard flag here, so overlapping appointment events can each raise
                        // their own box.
                        if (ReminderMessageBox.Show(
                            "A new Appointment has arrived, would you like to view it?",
                            CMS.Business.Domain.DomainManager.Instance.Domain + " - Appointment Notification",
                            true) == System.Windows.Forms.DialogResult.Yes)
                        {
                            object[] argObjects = new object[] { app };
                            DesktopMdiParent.Instance.MdiParent.Invoke(new ThreadSafeMethodWithArgs(ThreadSafeShowDiaryEntry), new object[] { argObjects });
                        }
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }

            /// <summary>
            /// A task with a RequestId other than -1 opens the diary on its TASK view rather than
            /// an editor. RequestId -1 opens the reminder in a modal ReminderWizard in Modify mode.
            /// If args[0] is not a ReminderInfo, reading RequestId throws and the failure is
            /// logged.
            /// </summary>
            protected void ThreadSafeShowTaskEntry(object[] args)
            {
                try
                {
                    ReminderInfo reminder = args[0] as ReminderInfo;
                    if (reminder.RequestId != -1)
                    {
                        DiaryForm.ShowInstance();
                        DiaryForm.Instance.SetActiveForm(DiaryForm.DiaryButtonTypes.TASK);
                    }
                    else
                    {
                        ReminderWizard wizard = new ReminderWizard(ReminderWizard.ReminderWizardType.Modify);
                        wizard.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                        wizard.Reminder = reminder;
                        // Passing the MDI parent as owner keeps the modal wizard in front of the
                        // desktop window.
                        wizard.ShowDialog(DesktopMdiParent.Instance.MdiParent);
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error("Notifier failed to show task(s)", ex);
                }
            }

            /// <summary>
            /// Starts from CALL_LOG, and only a DiaryButtonTypes value in args[0] overrides it;
            /// null, empty or other arguments all open the call-log view.
            /// </summary>
            protected void ThreadSafeShowDiary(object[] args)
            {
                try
                {
                    CMS.Ui.Diary.Beta.DiaryForm.DiaryButtonTypes buttonType = CMS.Ui.Diary.Beta.DiaryForm.DiaryButtonTypes.CALL_LOG;

                    if (args != null && args.Length >= 1)
                    {
                        if (args[0] is CMS.Ui.Diary.Beta.DiaryForm.DiaryButtonTypes)
                        {
                            buttonType = (CMS.Ui.Diary.Beta.DiaryForm.DiaryButtonTypes)args[0];
                        }
                    }
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    DiaryForm diaryForm = CMS.Ui.Diary.Beta.DiaryForm.Instance;
                    // MdiParent is assigned before Show so the singleton diary form opens inside
                    // the desktop container, maximized.
                    diaryForm.MdiParent = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
                    diaryForm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                    diaryForm.Show();
                    // The view is switched after Show, once the form is displayed.
                    diaryForm.SetActiveForm(buttonType);

                    diaryForm.BringToFront();

                    SingletonApplication.MakeVisible();
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }

            /// <summary>
            /// Opens the appointment in an edit form given all of the logged-on user's calendars,
            /// hosted through AppointmentFormMDIHelper.
            /// </summary>
            protected void ThreadSafeShowDiaryEntry(object[] args)
            {
                try
                {
                    IDiaryAppointment app = args[0] as IDiaryAppointment;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    IDiaryCalendarMgmtSession calendarSession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
                    AppointmentEditForm editForm = new AppointmentEditForm(app, calendarSession.GetCalendarsForUser(Authentication.Instance.LoggedOnUser.ID));
                    AppointmentFormMDIHelper.ShowInMDIContainer(editForm);
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }

            /// <summary>
            /// Opens the call log in a modal CallLogWizard centred on screen and owned by the MDI
            /// parent.
            /// </summary>
            protected void ThreadSafeShowCallLog(object[] args)
            {
                try
                {
                    CallLogInfo callLog = args[0] as CallLogInfo;
                    CallLogWizard wizard = new CallLogWizard();
                    wizard.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    wizard.CallLog = callLog;
                    wizard.ShowDialog(DesktopMdiParent.Instance.MdiParent);
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Created eagerly when the type initialises. The protected constructor leaves this the
        /// only instance unless a subclass makes another.
        /// </summary>
        private static CallLogNotifier instance = new CallLogNotifier();
        public static CallLogNotifier Instance
        {
            get
            {
                return instance;
            }
        }

        // Members
        int callLogCookie = -1;
        /// <summary>
        /// A value of -1 means not registered, so Shutdown skips any registration that Start never
        /// made.
        /// </summary>
        int reminderCookie = -1;
        int diaryCookie = -1;

        // Constructors

        protected CallLogNotifier()
        { }

        /// <summary>
        /// Both delegate types take a single object[], the shape Control.Invoke needs to call the
        /// sink's ThreadSafeShow methods.
        /// </summary>
        protected delegate void ThreadSafeMethod(object[] args);
        protected delegate void ThreadSafeMethodWithArgs(object[] args);

        public void Start()
        {
            // SynchronizationContext.Current depends on the calling thread; on a thread without
            // one it is null, and that null is what the sink receives.
            EventSink sink = new EventSink(SynchronizationContext.Current);
            INotificationSink notificationSink = sink;
            // Each registration covers only CREATE events of one notification class, so updates
            // and deletions are not delivered to the sink.
            callLogCookie = BusinessAdapter.Instance.Notification.Register(
                notificationSink, NotificationClass.CALLLOG.ToString(), CMS.Business.Notification.NotificationType.CREATE);
            reminderCookie = BusinessAdapter.Instance.Notification.Register(
                notificationSink, NotificationClass.REMINDER.ToString(), CMS.Business.Notification.NotificationType.CREATE);
            diaryCookie = BusinessAdapter.Instance.Notification.Register(
                notificationSink, NotificationClass.DIARY.ToString(), CMS.Business.Notification.NotificationType.CREATE);
        }

        /// <summary>
        /// Unregisters each cookie that Start set, one call per registration.
        /// </summary>
        public void Shutdown()
        {
            if (callLogCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(callLogCookie);
            }
            if (reminderCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(reminderCookie);
            }
            if (diaryCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(diaryCookie);
            }
        }
    }
}
