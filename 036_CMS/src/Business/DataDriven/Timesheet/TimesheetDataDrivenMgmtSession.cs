/*
 * Manages timesheet records on the server: creating, updating, deleting and listing them, and
 * turning new call logs and diary appointments into timesheet entries automatically.
 * ComponentStartupPhase2 must run before anything else, because it resolves the notification
 * session, marks the session valid and registers for events; every CRUD and query method first
 * calls CheckForValidSession and throws otherwise. Writes hold the writer side of the shared
 * _readWriteLock and reads the reader side. Each write runs role check, pre hooks, persistence,
 * post hooks, then a TIMESHEET notification. OnEvent receives the registered CREATE notifications
 * and, when configuration allows, builds a timesheet and sends it through Create.
 */
using System;
using System.IO;
using System.Workflow.Runtime;
using System.Transactions;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Business.User;
using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Business.Process;
using CMS.Business.Security.Shared;
using CMS.Business.Notification;
using CMS.Business.CallLog;
using CMS.Config;


using System.IO.Compression;


using CMS.Ui.DataDriven.Hooks;

namespace CMS.Business.DataDriven.Timesheet
{
    /// <summary>
    /// Serves as a data-driven management session for timesheets and as a notification sink for its
    /// own registrations.
    /// </summary>
    public class TimesheetDataDrivenMgmtSession : ADataDrivenMgmtSession, IDataDrivenTimesheetMgmtSession, INotificationSink
    {
        /// <summary>
        /// Resolved in ComponentStartupPhase2 and used only to fire an event after a write has
        /// fully succeeded.
        /// </summary>
        protected NotificationMgmtSession notificationConnection = null;
        /// <summary>
        /// Stays false until ComponentStartupPhase2 has resolved the notification session;
        /// CheckForValidSession throws while it is false.
        /// </summary>
        private bool validSession = false;
        /// <summary>
        /// Computed once at startup from the timesheet model; null when the model or its
        /// setDefaultUser setting is absent, or when the lookup fails.
        /// </summary>
        private IUserInfo defaultTimesheetUser = null;

        /// <summary>
        /// Both hold the values returned by Register in ComponentStartupPhase2 and start at -1
        /// before that.
        /// </summary>
        int callLogCookie = -1;
        int appointmentCookie = -1;

        public TimesheetDataDrivenMgmtSession() { }

        #region CMSServerComponent Members
        public override string Name
        {
            get { return "TimesheetDataDrivenMgmtSession"; }
        }

        public override bool ComponentStartupPhase1()
        {
            return base.ComponentStartupPhase1();
        }

        /// <summary>
        /// If the notification session cannot be resolved, this throws before validSession is set,
        /// so the session stays invalid and every later call throws CMSException.
        /// </summary>
        public override bool ComponentStartupPhase2()
        {
            notificationConnection = (NotificationMgmtSession)SessionResolver.Resolve(typeof(NotificationMgmtSession), "NotificationMgmtSession");

            if (notificationConnection == null)
            {
                CMSLogger.Logger.Error("ClientMgmtSession: The Notification Connection is null.");
                throw new CMSException("Failed to create TimesheetDataDrivenMgmtSession : The Notification Connection is null.");
            }

            this.validSession = true;
         
            // get the default user for timesheets.
            this.defaultTimesheetUser = GetDefaultTimesheetUser(DDMdlCache.Instance.GetModel("timesheet"));

            // Only CREATE events of these two classes are subscribed, which is why
            // HandleEventTimeEntry acts on nothing else.
            callLogCookie = PullNotificationSessionProxy.Instance.Register(this, NotificationClass.CALLLOG.ToString(), NotificationType.CREATE);
            appointmentCookie = PullNotificationSessionProxy.Instance.Register(this, NotificationClass.DIARYAPPOINTMENT.ToString(), NotificationType.CREATE);
 
            return true;
        }
        #endregion

        public ITimesheetInfo MakeTimesheetInstance()
        {
            // Throws when the timesheet model is not cached; the as cast yields null when the
            // instance made is not an ITimesheetInfo.
            IDataDrivenModel model = DDMdlCache.Instance.GetModel("timesheet");

            if (model == null)
            {
                throw new CMSException("Cannot make ITimesheetInfo. Failed to lookup IDataDrivenTimesheetModel");
            }

            return DDMdlCache.Instance.MakeInstance(model, true) as ITimesheetInfo;
        }

        // Timesheet CRUD methods
        public bool Create(ref ITimesheetInfo timesheetInfo, IUserInfo userInfo)
        {
            // The validity check comes before argument checks, so an unstarted session throws
            // CMSException even for null arguments.
            CheckForValidSession();

            if (timesheetInfo == null)
            {
                CMSLogger.Logger.Warn("TimesheetDataDrivenMgmtSession: A Valid Timesheet must be supplied for a Create.");
                // Null arguments throw, whereas hook refusals and persistence errors only make
                // Create return false.
                throw new System.ArgumentNullException();
            }

            if (userInfo == null)
            {
                CMSLogger.Logger.Warn("TimesheetDataDrivenMgmtSession: A Valid User Info must be supplied for a Create.");
                throw new System.ArgumentNullException();
            }

            try
            {
                // A timeout of -1 waits indefinitely; the finally block releases the writer lock
                // on every exit path, including the early returns.
                _readWriteLock.AcquireWriterLock(-1);

                UserLogonContext userContext = UserLogonContextHelper.LogonContext;
                // Permission is checked against the logged-on user from the context, not the
                // userInfo argument; a NotAuthorizedException is rethrown while every other
                // exception becomes false.
                RoleController.Instance.Check("Timesheets", new string[] { "CREATE" }, userContext.UserId);

                // run pre hooks
                if (DDHooksHelper.RunPreCreateHooks(timesheetInfo, userInfo, typeof(IDDServerCrudHook)) == false)
                {
                    CMSLogger.Logger.Warn("TimesheetDataDrivenMgtSession: Create - pre hooks failed");
                    // hooks decided we shouldn't do this.
                    return false;
                }

                // Created and Modified take the same DateTime.Now value, so a new record starts
                // with both stamps equal.
                timesheetInfo.CreatedByUser = userInfo.ID;
                timesheetInfo.Created = DateTime.Now;
                timesheetInfo.Modified = timesheetInfo.Created;
                // Passed by ref so persistence can fill in the stored record, whose ID the
                // post-hook log message then reads.
                TimesheetDataDrivenPersistence.Instance.Create(ref timesheetInfo);

                // run post hooks!
                if (DDHooksHelper.RunPostCreateHooks(timesheetInfo, userInfo, typeof(IDDServerCrudHook)) == false)
                {
                    // By this point the record is already persisted, so a false return here does
                    // not undo the insert; it only skips the notification.
                    CMSLogger.Logger.Warn(string.Format("TimesheetDataDrivenMgtSession: Create - post hooks failed for case {0}", timesheetInfo.ID));
                    // hooks decided we shouldn't do this.
                    return false;
                }

                // The event is fired only after both hook stages pass and carries the acting
                // user's ID, not the logged-on user's.
                ObjectEventArgs e = new ObjectEventArgs(NotificationClass.TIMESHEET, NotificationType.CREATE, timesheetInfo, userInfo.ID);
                notificationConnection.Fire(e);

                return true;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Errors from persistence, hooks or the notification fire are logged and reported
                // as false rather than thrown.
                CMSLogger.Logger.Error("TimesheetDataDrivenMgmtSession : Failed to create the timesheet", e);
                return false;
            }
            finally
            {
                _readWriteLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Follows the Create sequence, but a null user returns false instead of throwing and an
        /// unsaved record (INVALID_ID) is rejected with ArgumentNullException.
        /// </summary>
        public bool Delete(ITimesheetInfo timesheetInfo, IUserInfo userInfo)
        {
            CheckForValidSession();

            if (timesheetInfo == null)
            {
                CMSLogger.Logger.Warn("TimesheetDataDrivenMgmtSession: A Valid Timesheet must be supplied for a Delete.");
                throw new System.ArgumentNullException();
            }
            if (timesheetInfo.ID == InfoBase.INVALID_ID)
            {
                CMSLogger.Logger.Warn("TimesheetDataDrivenMgmtSession: The Timesheet to delete has an invalid ID");
                throw new System.ArgumentNullException();
            }
            if (userInfo == null)
            {
                CMSLogger.Logger.Warn("TimesheetDataDrivenMgmtSession: A Valid User Info must be supplied for a Delete.");
                return false;
            }

            try
            {
                _readWriteLock.AcquireWriterLock(-1);

                UserLogonContext userContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Timesheets", new string[] { "DELETE" }, userContext.UserId);

                // run pre hooks
                if (DDHooksHelper.RunPreDeleteHooks(timesheetInfo, userInfo, typeof(IDDServerCrudHook)) == false)
                {
                    CMSLogger.Logger.Warn(string.Format("TimesheetDataDrivenMgtSession: Delete - pre hooks failed for case {0}", timesheetInfo.ID));
                    // hooks decided we shouldn't do this.
                    return false;
                }

                // Modified is stamped before the delete so post hooks and the DELETE notification
                // see the time of deletion.
                timesheetInfo.Modified = DateTime.Now;
                TimesheetDataDrivenPersistence.Instance.Delete(timesheetInfo);

                // run post hooks!
                if (DDHooksHelper.RunPostDeleteHooks(timesheetInfo, userInfo, typeof(IDDServerCrudHook)) == false)
                {
                    CMSLogger.Logger.Warn(string.Format("TimesheetDataDrivenMgtSession: Delete - post hooks failed for case {0}", timesheetInfo.ID));
                    // hooks decided we shouldn't do this.
                    return false;
                }

                ObjectEventArgs e = new ObjectEventArgs(NotificationClass.TIMESHEET, NotificationType.DELETE, timesheetInfo, userInfo.ID);
                notificationConnection.Fire(e);

                return true;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to delete timesheet", e);
                return false;
            }
            finally
            {
                _readWriteLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Mirrors Delete's argument rules; the catch logs only the exception, with no message
        /// text.
        /// </summary>
        public bool Update(ITimesheetInfo timesheetInfo, IUserInfo userInfo)
        {
            CheckForValidSession();

            if (timesheetInfo == null)
            {
                CMSLogger.Logger.Warn("TimesheetDataDrivenMgmtSession: A Valid Timesheet must be supplied for an update.");
                throw new System.ArgumentNullException();
            }
            if (timesheetInfo.ID == InfoBase.INVALID_ID)
            {
                CMSLogger.Logger.Warn("TimesheetDataDrivenMgmtSession: The Timesheet to update has an invalid ID");
                throw new System.ArgumentNullException();
            }
            if (userInfo == null)
            {
                CMSLogger.Logger.Warn("TimesheetDataDrivenMgmtSession: A Valid User Info must be supplied for an update.");
                return false;
            }

            try
            {
                _readWriteLock.AcquireWriterLock(-1);

                UserLogonContext userContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Timesheets", new string[] { "UPDATE" }, userContext.UserId);

                // run pre hooks
                if (DDHooksHelper.RunPreUpdateHooks(timesheetInfo, userInfo, typeof(IDDServerCrudHook)) == false)
                {
                    CMSLogger.Logger.Warn(string.Format("TimesheetDataDrivenMgtSession: Update - pre hooks failed for case {0}", timesheetInfo.ID));
                    // hooks decided we shouldn't do this.
                    return false;
                }

                timesheetInfo.Modified = DateTime.Now;
                // Passed by ref so persistence may replace the instance, which the post hooks and
                // notification then receive.
                TimesheetDataDrivenPersistence.Instance.Update(ref timesheetInfo);

                // run post hooks!
                if (DDHooksHelper.RunPostUpdateHooks(timesheetInfo, userInfo, typeof(IDDServerCrudHook)) == false)
                {
                    CMSLogger.Logger.Warn(string.Format("TimesheetDataDrivenMgtSession: Update - post hooks failed for case {0}", timesheetInfo.ID));
                    // hooks decided we shouldn't do this.
                    return false;
                }

                ObjectEventArgs e = new ObjectEventArgs(NotificationClass.TIMESHEET, NotificationType.UPDATE, timesheetInfo, userInfo.ID);
                notificationConnection.Fire(e);

                return true;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
            finally
            {
                _readWriteLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Lists one user's timesheets between start and end under a reader lock, so several reads
        /// can run at once but not alongside a write.
        /// </summary>
        public TimesheetIterator GetAll(IUserInfo userInfo, DateTime start, DateTime end)
        {
            CheckForValidSession();

            try
            {
                _readWriteLock.AcquireReaderLock(-1);

                UserLogonContext userContext = UserLogonContextHelper.LogonContext;
                // check read access.
                RoleController.Instance.Check("Timesheets", new string[] { "READ" }, userContext.UserId);

                // A null userInfo raises an exception here that the general catch logs, so the
                // caller gets null rather than an exception.
                return new TimesheetIterator(TimesheetDataDrivenPersistence.Instance.FindAll(userInfo.ID, start, end));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to get all Timesheets", e);
                return null;
            }
            finally
            {
                _readWriteLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Same as the previous overload, with the state flag passed through to persistence
        /// unchanged.
        /// </summary>
        public TimesheetIterator GetAll(IUserInfo userInfo, DateTime start, DateTime end, bool state)
        {
            CheckForValidSession();

            try
            {
                _readWriteLock.AcquireReaderLock(-1);

                UserLogonContext userContext = UserLogonContextHelper.LogonContext;
                // check read access.
                RoleController.Instance.Check("Timesheets", new string[] { "READ" }, userContext.UserId);

                // Persistence takes the state before the dates here, unlike the order of this
                // method's parameters.
                return new TimesheetIterator(TimesheetDataDrivenPersistence.Instance.FindAll(userInfo.ID, state, start, end));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to get all Timesheets", e);
                return null;
            }
            finally
            {
                _readWriteLock.ReleaseReaderLock();
            }
        }

        // Timesheets for a workflow
        public TimesheetIterator GetAll(ICaseInfo caseInfo)
        {
            // Lists the timesheets attached to one case, using the same reader lock and READ check
            // as the user-based queries.
            CheckForValidSession();

            try
            {
                _readWriteLock.AcquireReaderLock(-1);

                UserLogonContext userContext = UserLogonContextHelper.LogonContext;
                // check read access.
                RoleController.Instance.Check("Timesheets", new string[] { "READ" }, userContext.UserId);

                // A null caseInfo fails inside the try, so this returns null after logging.
                return new TimesheetIterator(TimesheetDataDrivenPersistence.Instance.FindAll(caseInfo.ID));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to get all Timesheets", e);
                return null;
            }
            finally
            {
                _readWriteLock.ReleaseReaderLock();
            }
        }

        public TimesheetIterator GetAll(ICaseInfo caseInfo, bool state)
        {
            // Case-based listing narrowed by the state flag, which is passed to persistence
            // unchanged.
            CheckForValidSession();

            try
            {
                _readWriteLock.AcquireReaderLock(-1);

                UserLogonContext userContext = UserLogonContextHelper.LogonContext;
                // check read access.
                RoleController.Instance.Check("Timesheets", new string[] { "READ" }, userContext.UserId);

                return new TimesheetIterator(TimesheetDataDrivenPersistence.Instance.FindAll(caseInfo.ID, state));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to get all Timesheets", e);
                return null;
            }
            finally
            {
                _readWriteLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Get the default Timesheet User (this is the user who is flagged as being special).
        /// </summary>
        /// <returns></returns>
        public IUserInfo GetDefaultTimesheetUser()
        {
            // Returns the value cached at startup and does no lookup of its own; null before
            // ComponentStartupPhase2 or when none is configured.
            return this.defaultTimesheetUser;
        }

        // set the default timesheet user
        private IUserInfo GetDefaultTimesheetUser(IDataDrivenModel model)
        {
            try
            {
                // A null model also takes this path, since the as cast of null yields null.
                if (model as IDataDrivenTimesheetModel == null)
                {
                    return null;
                }

                IDataDrivenAttributeModel userAttr = null;

                // The first attribute whose role setting equals TimesheetAttributeRoles.USER is
                // taken; later matches are ignored.
                foreach (IDataDrivenAttributeModel attribute in model.AttributeModels)
                {
                    if (attribute.Attributes.ContainsKey("role") &&
                        attribute.Attributes["role"].ToString() == TimesheetAttributeRoles.USER)
                    {
                        userAttr = attribute;
                        break;
                    }
                }

                // The user lookup only happens when that attribute's UI control defines
                // setDefaultUser; otherwise the method falls through to null.
                if (userAttr != null && userAttr.UiControl.Attributes.ContainsKey("setDefaultUser"))
                {
                    // The as cast gives null when the setting is not a string, and that null is
                    // passed on to GetUserByName.
                    string username = userAttr.UiControl.Attributes["setDefaultUser"] as string;

                    CMS.Business.User.UserMgmtSession userSession = (CMS.Business.User.UserMgmtSession)SessionResolver.Resolve(typeof(CMS.Business.User.UserMgmtSession), "UserMgmtSession");
                    // If the user session cannot be resolved, the method quietly returns null.
                    if (userSession != null)
                    {
                        return userSession.GetUserByName(username);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while reading the model or looking up the user is logged and yields
                // null.
                CMSLogger.Logger.Error(e);
                return null;
            }

            return null;
        }

        /// <summary>
        /// Guards every public CRUD and query method; OnEvent reaches it indirectly through Create.
        /// </summary>
        private void CheckForValidSession()
        {
            if (this.validSession == false)
            {
                throw new CMSException("TimesheetDataDrivenMgmtSession is not valid");
            }
        }


        /// <summary>
        /// Entry point for the CALLLOG and DIARYAPPOINTMENT CREATE notifications registered at
        /// startup.
        /// </summary>
        public void OnEvent(ObjectEventArgs newEvent)
        {
            HandleEventTimeEntry(newEvent);
        }

        private void HandleEventTimeEntry(ObjectEventArgs newEvent)
        {
            // The setting is read on every event and defaults to false, so nothing is auto-created
            // unless it is set.
            bool autocreate = CMSConfigurationSettings.GetConfigBoolean("cms.timesheet.action.autocreate", false);
            if (!autocreate) { return; }

            try
            {
                // Event classes are compared case-insensitively against the enum names used at
                // registration.
                if (String.Compare(newEvent.EventClass, NotificationClass.CALLLOG.ToString(), true) == 0)
                {
                    switch (newEvent.EventType)
                    {
                        case NotificationType.CREATE:
                            // If the event object is not a CallLogInfo, cli is null and the
                            // dereference throws into the catch below; the call log's recipient
                            // becomes the timesheet user.
                            CallLogInfo cli = newEvent.EventObject as CallLogInfo;
                            CreateEventTimeEntry(cli.ID, newEvent.EventClass, cli.Subject, cli.DurationMinutes, cli.InfoDescriptor, cli.When, cli.To.ID);
                            break;
                    }
                }
                else if (String.Compare(newEvent.EventClass, NotificationClass.DIARYAPPOINTMENT.ToString(), true) == 0)
                {
                    switch (newEvent.EventType)
                    {
                        case NotificationType.CREATE:
                            CMS.Diary.Calendar.Shared.IDiaryAppointment di = newEvent.EventObject as CMS.Diary.Calendar.Shared.IDiaryAppointment;
                            // Duration is truncated to whole minutes: 09:00 to 10:30:45 is 90.75
                            // minutes and becomes 90; an end before the start gives a negative
                            // value.
                            var duration = (int)(di.EndDate - di.StartDate).TotalMinutes;
                            ICaseInfoDescriptor info = null;
                            // The first attachment that is a case descriptor links the timesheet
                            // to that case; with none, info stays null and no case is set.
                            foreach (IDDInfoDescriptor attach in di.Attachments)
                            {
                                if (attach is ICaseInfoDescriptor)
                                {
                                    info = attach as ICaseInfoDescriptor;
                                    break;
                                }
                            }

                            // The appointment's calendar supplies the user the timesheet is booked
                            // to, through its DefaultUserId.
                            var calendarMgmt = SessionResolver.Resolve<CMS.Diary.Calendar.Shared.IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
                            var calendar = calendarMgmt.GetCalendar(di.CalendarId);
                            CreateEventTimeEntry(di.ID, newEvent.EventClass, di.Subject, duration, info, di.StartDate, calendar.DefaultUserId);
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and never leave OnEvent.
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Builds a timesheet for one source event and saves it through Create, so role checks,
        /// hooks and the TIMESHEET notification all apply.
        /// </summary>
        private void CreateEventTimeEntry(int sourceId, string sourceType, string sourceName, int duration, IDDInfoDescriptor info, DateTime start, int userId)
        {
            // The user named Admin acts as creator; if it is not found, admin.ID throws and the
            // exception reaches the catch in HandleEventTimeEntry.
            IUserInfo admin = UserMgmtSingleton.Session.GetUserByName("Admin");
            ITimesheetInfo timesheetInfo = MakeTimesheetInstance();
            timesheetInfo.Subject = sourceName;
            timesheetInfo.User = UserMgmtSingleton.Session.GetUserByID(userId);
            timesheetInfo.StartDate = start;
            // EndDate is computed from the start converted to local time, while StartDate keeps
            // start as passed; with duration 45, end equals the local start plus 45 minutes.
            timesheetInfo.EndDate = DateTimeUtil.ToLocalDt(start).AddMinutes(duration);
            // Create stamps CreatedByUser, Created and Modified again using admin and a fresh
            // DateTime.Now, so these values are replaced.
            timesheetInfo.CreatedByUser = admin.ID;
            timesheetInfo.Created = DateTime.Now;
            timesheetInfo.Modified = DateTime.Now;
            // For a call log the descriptor may be of another type, in which case the as cast
            // leaves Case null.
            timesheetInfo.Case = info as ICaseInfoDescriptor;
            // The result of Create is not checked, so the info line below is logged even when
            // Create returns false.
            Create(ref timesheetInfo, admin);
            CMSLogger.Logger.InfoFormat("Auto created timsheet for {0}-{1}, duration {2} minutes", sourceType, sourceId, duration);
        }
    }
}
