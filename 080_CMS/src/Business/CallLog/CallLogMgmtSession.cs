/*
 * Business-layer service for call logs. Most operations first check the caller's role on
 * "CallLogs" through RoleController, then pass storage work to a call-log data session. Create,
 * update and delete also run plugin hooks from CallLogHooksHelper before and after each log and
 * fire notifications. Logs grouped through DiaryRelationDataSession are updated together, and
 * deleted together when asked. Startup order matters: phase 1 sets the data session that phase 2
 * uses, and the write methods need the notification session that phase 2 resolves.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Exceptions;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Data.CallLog;
using CMS.Business.Notification;
using CMS.Business.DataDriven;
using CMS.Business.FollowUp;
using CMS.Data.FollowUp;
using CMS.Business.Case;
using CMS.Data.Diary;
using System.Linq;


namespace CMS.Business.CallLog
{
    /// <summary>
    /// Business Layer Call Log Session component.
    /// </summary>
    public class CallLogMgmtSession : AMgmtSession, IFollowUpMgmtSession, IActivityMgmtSession
    {
        /// <summary>
        /// Null until ComponentStartupPhase2 resolves it; every create, update, delete and
        /// follow-up change fires its event through this.
        /// </summary>
        private NotificationMgmtSession notificationSession = null;

        /// <summary>
        /// Set in ComponentStartupPhase1 to the shared CallLogSqlDataSession instance; every read
        /// and write in this class goes through it.
        /// </summary>
        private ICallLogDataSession callLogDataSession = null;

        /// <summary>
        /// Public Constructor
        /// </summary>
        public CallLogMgmtSession() { }

        /// <summary>
        /// The name of the component
        /// </summary>
        public override string Name { get { return "CallLogMgmtSession"; } }
        
        /// <summary>
        /// Component Startup
        /// </summary>
        /// <returns>bool where true indicates success</returns>
        public override bool ComponentStartupPhase1()
        {
            // Must run before phase 2, which calls RunAttachmentUpgrade on this data session.
            callLogDataSession = CallLogSqlDataSession.Instance;
            return true;
        }

        /// <summary>
        /// Upgrades stored attachments first, then resolves the notification session by type and
        /// name; the cast throws if the resolver hands back a different type.
        /// </summary>
        public override bool ComponentStartupPhase2()
        {
            /// If necessary upgrade this data to the new attachments system
            callLogDataSession.RunAttachmentUpgrade();

            /// Get all the required session delegates
            notificationSession = (NotificationMgmtSession)SessionResolver.Resolve(typeof(NotificationMgmtSession), "NotificationMgmtSession");

            return true;
        }

        /// <summary>
        /// Creates a new call log
        /// </summary>
        /// <param name="callLogs">The info objects to store in the data store</param>
        /// <param name="userInfo">The info object representing the user (this is really redundant)</param>
        public void CreateCallLog(ref ArrayList callLogs, IUserInfo userInfo)
        {
            /// Check Preconditions
            if (callLogs == null)
            {
                throw new ArgumentNullException("callLogs");
            }
            // An empty list is rejected as an error rather than treated as nothing to do.
            if (callLogs.Count == 0)
            {
                throw new ArgumentException("callLogs count cannot be 0");
            }
            if (userInfo == null)
            {
                throw new ArgumentNullException("userInfo");
            }

            // Authorization denials pass out unchanged; any other exception that escapes the loop,
            // including one thrown by a pre-create hook, is logged and wrapped in CMSException,
            // leaving logs already stored in place.
            try
            {
                /// Ensure the user is authorized to perform this task
                UserLogonContext ctx = UserLogonContextHelper.LogonContext;
                // Checked once for the whole batch, before any hook runs or any log is written.
                RoleController.Instance.Check("CallLogs", new List<string> { "CREATE" }, ctx.UserId);
                // Holds only the logs that were actually stored; it replaces the caller's list at
                // the end.
                ArrayList createdCallLogs = new ArrayList();
                
                for (int i = 0; i < callLogs.Count; i++)
                {
                    // Entries that are null or not CallLogInfo are logged at debug level and
                    // skipped, so they are absent from the returned list.
                    CallLogInfo callLog = callLogs[i] as CallLogInfo;
                    if (callLog == null)
                    {
                        CMSLogger.Logger.Debug("One of the Call Logs was an invalid object.");
                        continue;
                    }

                    /// Run the pre-create hooks
                    CallLogHooksHelper.Instance.RunPreCreateHooks(callLog, userInfo);

                    /// Create the call
                    try
                    {
                        // Create takes callLog by ref, so the follow-up, notification, result list
                        // and post-create hooks below all use whatever object the data session
                        // leaves in the variable.
                        callLogDataSession.Create(ref callLog);
                        // Only follow-up types other than None and Complete get a
                        // follow-up record when the log is created.
                        if(callLog.FollowUp!=FollowUpType.None && callLog.FollowUp != FollowUpType.Complete)
                        {
                            // A failed follow-up write only logs a warning; the log stays created,
                            // is still announced and is still returned.
                            bool rc = callLogDataSession.SetFollowUp(callLog); 
                            if (!rc)
                            {
                                CMSLogger.Logger.Warn("It was not possible to create the CallLog FollowUp");
                            }
                        }
                        // Announces the stored log as a CALLLOG CREATE event carrying the acting
                        // user's ID.
                        this.notificationSession.Fire(new ObjectEventArgs(NotificationClass.CALLLOG, NotificationType.CREATE, callLog, userInfo.ID));
                        // Added before the post-create hooks run, so a hook exception, caught
                        // below, still leaves this log in the result.
                        createdCallLogs.Add(callLog);
                        /// Run the post create hooks
                        CallLogHooksHelper.Instance.RunPostCreateHooks(callLog, userInfo);
                    }
                    catch (Exception ex)
                    {
                        // A failure for one log is logged and the loop moves on; if Create itself
                        // failed, that log is missing from the result, so the caller can compare
                        // counts.
                        CMSLogger.Logger.Error(ex);
                    }
                }
                // The caller's ref variable now points at the new list; for example, three inputs
                // with one invalid entry come back as two logs.
                callLogs = createdCallLogs;
                // Only a batch that stored two or more logs is grouped; these group relations are
                // what FindRelatedInfoIDs later returns to Update, Delete and HasOtherUsers.
                if (callLogs.Count > 1)
                {
                    DiaryRelationDataSession.Instance.GroupInfos(callLogs);
                }
            }
            catch (NotAuthorizedException)
            {
                // Authorization denials reach the caller unwrapped.
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // Every other failure is logged and rethrown as CMSException with the original as
                // inner exception.
                throw new CMSException("Failed to create call log", ex);
            }
        }

        /// <summary>
        /// Deletes a call log
        /// </summary>
        /// <param name="callLogInfo">The info object of the call log(s) to delete</param>
        /// <param name="extendedDelete">Whether the related call logs are deleted as well</param>
        /// <param name="userInfo">The info object representing the user requesting the delete</param>
        public void DeleteCallLog(CallLogInfo callLogInfo, bool extendedDelete, IUserInfo userInfo)
        {
            /// Check Preconditions
            if (callLogInfo == null)
            {
                throw new ArgumentNullException("callLogInfo");
            }

            if (userInfo == null)
            {
                throw new ArgumentNullException("userInfo");
            }

            try
            {
                /// Ensure the user is authorized to perform this task
                UserLogonContext ctx = UserLogonContextHelper.LogonContext;
                // A DELETE permission check, made before anything is looked up or removed.
                RoleController.Instance.Check("CallLogs", new List<string> { "DELETE" }, ctx.UserId);

                // IDs of the logs grouped with this one; the list can include this log's own ID.
                ArrayList ids = DiaryRelationDataSession.Instance.FindRelatedInfoIDs(callLogInfo);
                List<CallLogInfo> callLogs = new List<CallLogInfo>();
                // Without relations, or when extendedDelete is false, only the given log is
                // deleted. Otherwise each grouped ID is deleted; for group {5, 6, 7} with
                // callLogInfo.ID 5, log 5 comes from the argument and 6 and 7 are loaded.
                if (ids.Count == 0 || !extendedDelete)
                {
                    callLogs.Add(callLogInfo);
                }
                else
                {
                    foreach (int id in ids)
                    {
                        // The caller's own object is used for its ID instead of being reloaded.
                        if (id == callLogInfo.ID)
                        {
                            callLogs.Add(callLogInfo);
                        }
                        else
                        {
                            // IDs that no longer load return null here and are skipped.
                            CallLogInfo tempLogInfo = callLogDataSession.FindByPrimaryKey(id);
                            if (tempLogInfo != null)
                            {
                                callLogs.Add(tempLogInfo);
                            }
                        }
                    }
                }

                // A pre-delete hook runs outside the inner try, so a hook exception stops the
                // remaining deletions and surfaces as CMSException, while earlier logs in the
                // group stay deleted.
                for (int i = 0; i < callLogs.Count; i++)
                {
                    CallLogInfo callLog = callLogs[i];
                    if (callLog == null)
                    {
                        continue;
                    }

                    /// Run the pre-delete hooks
                    CallLogHooksHelper.Instance.RunPreDeleteHooks(callLog, userInfo);

                    try
                    {
                        // The record goes first, then its follow-ups are removed by info object
                        // and by ID with type "oe.calllog"; rc is overwritten, so the warning
                        // reflects only the ID-based delete.
                        callLogDataSession.Delete(callLog.ID);
                        bool rc = FollowUpDataSession.Instance.Delete(callLog);
                        rc = FollowUpDataSession.Instance.Delete(callLog.ID, "oe.calllog");
                        if (!rc)
                        {
                            CMSLogger.Logger.Warn("It was not possible to delete the FollowUp");
                        }
                        // Drops this log's diary relations so group lookups no longer return it.
                        DiaryRelationDataSession.Instance.DeleteForInfo(callLog);
                        // Fires a CALLLOG DELETE event for each log removed, so a group delete
                        // fires one event per log.
                        notificationSession.Fire(new ObjectEventArgs(NotificationClass.CALLLOG, NotificationType.DELETE, callLog, userInfo.ID));
                        /// Run the post delete hooks
                        CallLogHooksHelper.Instance.RunPostDeleteHooks(callLog, userInfo);
                    }
                    catch (Exception ex)
                    {
                        // A failure for one log is logged and the loop continues, so a group
                        // delete can partly succeed.
                        CMSLogger.Logger.Error(ex);
                    }
                }
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // Non-authorization failures are logged and wrapped in CMSException.
                throw new CMSException("Failed to delete call log", ex);
            }
        }

        /// <summary>
        /// Updates a Call log in the data store
        /// </summary>
        /// <param name="callLogInfo">The info object to represent the updated call log</param>
        /// <param name="userInfo">The info object representing the user that requested the update</param>
        public void UpdateCallLog(CallLogInfo callLogInfo, IUserInfo userInfo)
        {
            /// Check Preconditions
            if (callLogInfo == null)
            {
                throw new ArgumentNullException("callLogInfo");
            }

            if (userInfo == null)
            {
                throw new ArgumentNullException("userInfo");
            }

            // Both ends of the call must be set with an ID other than -1. These checks throw a
            // plain Exception before the try, so they are not wrapped in CMSException.
            if (callLogInfo.From == null || callLogInfo.From.ID == -1)
            {
                throw new Exception("Failed to create call log as From ID is set to -1 or from = null "
                        + "From.id " + callLogInfo.From?.ID + " from value:" + callLogInfo.From);
            }

            // The same rule applied to To; the message text reuses the From wording.
            if (callLogInfo.To == null || callLogInfo.To.ID == -1)
            {
                throw new Exception("Failed to create call log as From ID is set to -1 or from = null "
                        + "From.id " + callLogInfo.To?.ID + " from value:" + callLogInfo.To);
            }

            try
            {
                /// Ensure the user is authorized to perform this task
                UserLogonContext ctx = UserLogonContextHelper.LogonContext;
                // An UPDATE permission check, made after the From and To checks.
                RoleController.Instance.Check("CallLogs", new List<string> { "UPDATE" }, ctx.UserId);

                // Unlike delete, grouped logs are always updated together; there is no flag to
                // limit the update to one log.
                ArrayList ids = DiaryRelationDataSession.Instance.FindRelatedInfoIDs(callLogInfo);
                List<CallLogInfo> callLogs = new List<CallLogInfo>();
                // With no relations only the edited log is written; otherwise each grouped ID that
                // still loads is included, using the caller's object for its own ID.
                if (ids.Count == 0)
                {
                    callLogs.Add(callLogInfo);
                }
                else
                {
                    foreach (int id in ids)
                    {
                        if (id == callLogInfo.ID)
                        {
                            callLogs.Add(callLogInfo);
                        }
                        else
                        {
                            CallLogInfo tempLogInfo = callLogDataSession.FindByPrimaryKey(id);
                            if (tempLogInfo != null)
                            {
                                callLogs.Add(tempLogInfo);
                            }
                        }
                    }
                }

                // The pre- and post-update hooks receive callLogInfo, not the loop's callLog, so a
                // group of three calls each hook three times with the same edited object.
                for (int i = 0; i < callLogs.Count; i++)
                {
                    CallLogInfo callLog = callLogs[i];
                    if (callLog == null)
                    {
                        continue;
                    }

                    /// Run the pre-update hooks
                    CallLogHooksHelper.Instance.RunPreUpdateHooks(callLogInfo, userInfo);

                    // Other logs in the group take the edited log's Subject, MessageBody, Type,
                    // Status, When, InfoDescriptor and Category; all of their other fields keep
                    // their stored values.
                    if (callLog.ID != callLogInfo.ID)
                    {
                        callLog.Subject = callLogInfo.Subject;
                        callLog.MessageBody = callLogInfo.MessageBody;
                        callLog.Type = callLogInfo.Type;
                        callLog.Status = callLogInfo.Status;
                        callLog.When = callLogInfo.When;
                        callLog.InfoDescriptor = callLogInfo.InfoDescriptor;
                        callLog.Category = callLogInfo.Category;
                    }

                    try
                    {
                        // Each log is written and announced as its own CALLLOG UPDATE event.
                        callLogDataSession.Update(callLog);
                        notificationSession.Fire(new ObjectEventArgs(NotificationClass.CALLLOG, NotificationType.UPDATE, callLog, userInfo.ID));
                        /// Run the post update hooks
                        CallLogHooksHelper.Instance.RunPostUpdateHooks(callLogInfo, userInfo);
                    }
                    catch (Exception ex)
                    {
                        // A failure for one log is logged and the rest of the group is still
                        // updated.
                        CMSLogger.Logger.Error(ex);
                    }
                }

                /// NOTE: this CallLog may not have a followup, so this may actually be a delete operation
                bool rc = callLogInfo.FollowUp == FollowUpType.None ? FollowUpDataSession.Instance.Delete(callLogInfo) : callLogDataSession.SetFollowUp(callLogInfo);
                // Follow-ups are handled once, after the loop, for the edited log only:
                // FollowUpType.None deletes its follow-up record and any other type writes it.
                // Either failure only logs a warning.
                if (!rc)
                {
                    CMSLogger.Logger.Warn("It was not possible to create the update the FollowUp");
                }
            }
            catch (NotAuthorizedException)
            {
                // Authorization denials pass through unwrapped.
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // Other failures, including those from the follow-up step, are logged and wrapped
                // in CMSException.
                throw new CMSException("Failed to update call log", ex);
            }
        }

        /// <param name="callLogInfo"></param>
        public bool HasOtherUsers(CallLogInfo callLogInfo)
        {
            // A null log returns false without any authorization check.
            if (callLogInfo == null)
            {
                return false;
            }

            try
            {
                /// Ensure the user is authorized to perform this task
                UserLogonContext ctx = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("CallLogs", new List<string> { "READ" }, ctx.UserId);
                // True only when the log is grouped with at least one other; a lone log gives zero
                // or one related ID, so false.
                return DiaryRelationDataSession.Instance.FindRelatedInfoIDs(callLogInfo).Count > 1;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("Failed in call to HasOtherUsers", ex);
            }
        }

        /// <summary>
        /// Return the call log dates within the request range.
        /// </summary>
        /// <param name="userInfo">The object representing the user requesting the calllogs</param>
        /// <param name="startDate">The start of the date range to return</param>
        /// <param name="endDate">The end of the date range to return - inclusive</param>
        public List<DateTime> GetCallLogDates(IUserInfo userInfo, DateTime startDate, DateTime endDate)
        {
            if (userInfo == null)
            {
                throw new ArgumentNullException("userInfo");
            }

            // Both bounds must carry DateTimeKind.Utc; Local or Unspecified values are rejected
            // before anything is queried.
            if (startDate.Kind != DateTimeKind.Utc || endDate.Kind != DateTimeKind.Utc)
            {
                throw new ArgumentException("startDate and endDate must have a DateTimeKind of Utc");
            }

            /// Ensure the user is authorized to perform this task
            UserLogonContext ctx = UserLogonContextHelper.LogonContext;
            // This check sits outside the try, so a denial propagates unwrapped without the catch
            // below logging it.
            RoleController.Instance.Check("CallLogs", new List<string> { "READ" }, ctx.UserId);

            // Data-layer failures are logged with a message and rethrown as CMSException.
            try
            {
                return callLogDataSession.GetCallLogDates(userInfo, startDate, endDate);
            }
            catch (Exception ex)
            {
                string message = "Failed to get call log dates";
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message, ex);
            }
        }

        /// <summary>
        /// Returns the user's logs within start to end, as filtered by the data session's
        /// FindByDate.
        /// </summary>
        public CallLogIterator GetAllCallLogs(IUserInfo userInfo, DateTime start, DateTime end)
        {
            try
            {
                /// Ensure the user is authorized to perform this task
                UserLogonContext ctx = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("CallLogs", new List<string> { "READ" }, ctx.UserId);
                ArrayList calls = callLogDataSession.FindByDate(userInfo, start, end);
                return new CallLogIterator(calls);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("Failed to get all call logs", ex);
            }
        }

        /// <summary>
        /// Same as the previous overload, but ignoreStatus is passed on to FindByDate.
        /// </summary>
        public CallLogIterator GetAllCallLogs(IUserInfo userInfo, CallLogStatus ignoreStatus, DateTime start, DateTime end)
        {
            try
            {
                /// Ensure the user is authorized to perform this task
                UserLogonContext ctx = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("CallLogs", new List<string> { "READ" }, ctx.UserId);
                ArrayList calls = callLogDataSession.FindByDate(userInfo, start, end, ignoreStatus);
                return new CallLogIterator(calls);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("Failed to get all call logs", ex);
            }
        }

        /// <summary>
        /// Get the call logs that relate to the specified user.
        /// </summary>
        /// <param name="userInfo">The object describing the user system to return the call logs for</param>
        /// <returns>An iterator containing the call logs as specified</returns>
        public CallLogIterator GetAllCallLogs(IUserInfo userInfo)
        {
            try
            {
                /// Ensure the user is authorized to perform this task
                UserLogonContext ctx = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("CallLogs", new List<string> { "READ" }, ctx.UserId);
                // The data session selects the logs tied to this user; the result is wrapped in an
                // iterator.
                return new CallLogIterator(callLogDataSession.FindByUser(userInfo));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("Failed to get all call logs", ex);
            }
        }

        /// <summary>
        /// Returns the user's logs that match the given status, as selected by FindByUserAndStatus.
        /// </summary>
        public CallLogIterator GetAllCallLogs(IUserInfo userInfo, CallLogStatus status)
        {
            try
            {
                /// Ensure the user is authorized to perform this task
                UserLogonContext ctx = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("CallLogs", new List<string> { "READ" }, ctx.UserId);
                return new CallLogIterator(callLogDataSession.FindByUserAndStatus(userInfo, status));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("Failed to get all call logs", ex);
            }
        }

        /// <summary>
        /// Get the call logs that relate to the specied client or case
        /// </summary>
        /// <param name="des"></param>
        /// <returns>An iterator containing call logs that relate to the specified client or case</returns>
        public CallLogIterator GetAllCallLogs(IDDInfoDescriptor des)
        {
            try
            {
                // Timing is only for the debug message below and does not affect the result.
                System.Diagnostics.Stopwatch sw = new Stopwatch();
                sw.Start();
                /// Ensure the user is authorized to perform this task
                UserLogonContext ctx = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("CallLogs", new List<string> { "READ" }, ctx.UserId);
                List<string> monikers = new List<string>();
                // A client collects its own moniker plus one per case it owns; client 12 with
                // cases 3 and 4 gives "oe.client" 12, "oe.case" 3 and "oe.case" 4. Both
                // client-level and case-level logs are then returned.
                if (des is IClientInfoDescriptor)
                {
                    monikers.Add(MonikerHelper.GetMoniker("oe.client", des.ID));
                    List<ICaseInfoDescriptor> cases = DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(des.ID);
                    foreach (IDDInfoDescriptor tmp in cases)
                    {
                        monikers.Add(MonikerHelper.GetMoniker("oe.case", tmp.ID));
                    }

                }
                else if (des is ICaseInfoDescriptor)
                {
                    // A case uses only its own moniker. Any other descriptor type leaves the list
                    // empty for FindByInfos.
                    monikers.Add(MonikerHelper.GetMoniker("oe.case", des.ID));
                }
                ArrayList calls = callLogDataSession.FindByInfos(monikers);
                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug("GetAllCallLogs(IDDInfoDescriptor des) in" + sw.Elapsed.ToString());
                }
                sw.Stop();
                return new CallLogIterator(calls);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("Failed to get all call logs", ex);
            }
        }

        public CallLogIterator GetAllCallLogs(DateTime day)
        {
            try
            {
                /// Ensure the user is authorized to perform this task
                UserLogonContext ctx = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("CallLogs", new List<string> { "READ" }, ctx.UserId);
                // Returns the logs the data session finds for that single day.
                return new CallLogIterator(callLogDataSession.FindByDay(day));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("Failed to get all call logs", ex);
            }
        }

        /// <summary>
        /// Get the call logs that fall withing the range "from" to "to"
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        public CallLogIterator GetAllCallLogs(DateTime from, DateTime to)
        {
            try
            {
                /// Ensure the user is authorized to perform this task
                UserLogonContext ctx = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("CallLogs", new List<string> { "READ" }, ctx.UserId);
                // Returns every log in the range without filtering by user.
                return new CallLogIterator(callLogDataSession.FindByDate(from, to));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("Failed to get all call logs", ex);
            }
        }

        public CallLogInfo GetCallLog(int id)
        {
            try
            {
                /// Ensure the user is authorized to perform this task
                UserLogonContext ctx = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("CallLogs", new List<string> { "READ" }, ctx.UserId);
                // The data session's result is returned as it stands, including when nothing
                // matches.
                return callLogDataSession.FindByPrimaryKey(id);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("Failed to retrieve Call Log for id " + id, ex);
            }
        }

        public ICallLogInfoDescriptor GetCallLogDescriptor(int id)
        {
            try
            {
                /// Ensure the user is authorized to perform this task
                UserLogonContext ctx = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("CallLogs", new List<string> { "READ" }, ctx.UserId);
                // Returns the lightweight descriptor instead of the full log, with the same READ
                // check.
                return callLogDataSession.GetDescriptor(id);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string message = "Failed to retrieve call log descriptor for id " + id;
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message, ex);
            }
        }

        public CallLogIterator GetAllCallLogs()
        {
            try
            {
                /// Ensure the user is authorized to perform this task
                UserLogonContext ctx = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("CallLogs", new List<string> { "READ" }, ctx.UserId);
                // Loads every call log in the store, with no user or date filter.
                ArrayList calls = callLogDataSession.FindAll();
                return new CallLogIterator(calls);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("Failed to get all call logs", ex);
            }
        }

        #region IFollowUpMgmtSession Members
        /// <summary>
        /// Adds a new followup item
        /// </summary>
        /// <param name="followUpInfo">IFollowUpInfo</param>
        /// <param name="userInfo">IUserInfo</param>
        public bool SetFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
        {
            // Only call logs are handled; other follow-up types return false. Follow-up methods
            // skip the role check and report errors by returning false, not by throwing.
            if (!(followUpInfo is CallLogInfo))
            {
                return false;
            }
            try
            {
                bool bRc = callLogDataSession.SetFollowUp(followUpInfo);
                // The UPDATE notification fires only when the write succeeded.
                if (bRc)
                {
                    notificationSession.Fire(new ObjectEventArgs(NotificationClass.CALLLOG, NotificationType.UPDATE, followUpInfo, userInfo.ID));
                }
                return bRc;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            return false;
        }

        /// <summary>
        /// Removes a followup item from the data store
        /// </summary>
        /// <param name="followUpInfo">IFollowUpInfo</param>
        /// <param name="userInfo">IUserInfo</param>
        public bool RemoveFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
        {
            // Anything other than a call log returns false without touching the store.
            if (!(followUpInfo is CallLogInfo))
            {
                return false;
            }
            try
            {
                bool bRc = FollowUpDataSession.Instance.Delete(followUpInfo);
                if (bRc)
                {
                    // Removal is announced as a CALLLOG UPDATE event on the log, not as a delete.
                    notificationSession.Fire(new ObjectEventArgs(NotificationClass.CALLLOG, NotificationType.UPDATE, followUpInfo, userInfo.ID));
                }
                return bRc;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            return false;
        }

        /// <summary>
        /// The data session returns candidate follow-ups for the window; only those that IsActive
        /// reports as active for this user and window are kept.
        /// </summary>
        public FollowUpIterator GetFollowUps(IUserInfo userInfo, DateTime start, DateTime end)
        {
            try
            {
                ArrayList allFollowUps = callLogDataSession.FindCallLogFollowUps(userInfo, start, end);
                ArrayList followUps = new ArrayList();
                foreach (IFollowUpInfo followUp in allFollowUps)
                {
                    if (followUp.IsActive(userInfo, start, end))
                    {
                        followUps.Add(followUp);
                    }
                }
                return new FollowUpIterator(followUps);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            // Returns null after a failure, unlike the readers above, which throw.
            return null;
        }
        #endregion

        #region IActivityMgmtSession Members
        /// <summary>  
        /// Gets all Calllog activities associated to the given instance.  
        /// </summary>  
        /// <param name="infoDes"></param>  
        public Dictionary<int, DateTime> GetActivityItems(IDDInfoDescriptor infoDes)
        {
            // Passes the data session's map straight through, with no authorization check.
            return callLogDataSession.GetCallLogActivities(infoDes);
        }

        public List<IInfo> GetActivityItems(List<int> ids)
        {
            List<IInfo> list = new List<IInfo>();
            // The foreach casts each returned item to CallLogInfo, so an element of another type
            // throws InvalidCastException; the results are returned as a list of IInfo.
            foreach (CallLogInfo callLogInfo in callLogDataSession.FindByPrimaryKeys(ids))
            {
                list.Add(callLogInfo);
            }
            return list;
        }

        #endregion
    }
}
