/*
 * Claims and carries out workflow tasks that arrive as reminders linked to a workflow request.
 * IsValid checks that the workflow session answers, that the request exists and that its workflow
 * instance is Running. HandleTask repeats those lookups, checks the user's rights, reassigns the
 * reminder to the logged-on user, runs and completes the request, and raises reminder and workflow
 * update notifications. One shared instance keeps a history of request ids already claimed,
 * guarded by a reader-writer lock, so a request already taken is refused on later HandleTask calls
 * from any thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Reminder;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Requests;
using CMS.Business.Localisation;

namespace CMS.Ui.Diary.Beta.Features
{
    public class TaskRequestManager
    {
        #region Singleton

        public static TaskRequestManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Created when the type is initialised; the private constructor means this is the only
        /// instance.
        /// </summary>
        private static TaskRequestManager instance = new TaskRequestManager();

        private TaskRequestManager()
        {

        }

        #endregion

        /// <summary>
        /// Request ids already claimed through HandleTask. An entry leaves only when invoking the
        /// request or reloading its instance fails, so a claimed id blocks every later HandleTask
        /// for it.
        /// </summary>
        private List<int> history = new List<int>();

        /// <summary>
        /// Guards history. HandleTask holds it for the whole call and releases it in its finally
        /// block.
        /// </summary>
        private ReaderWriterLock rwLock = new ReaderWriterLock();

        #region Request Manager Functions

        public bool IsValid(
            ReminderInfo taskInfo)
        {
            IActivityRequestInfo requestInfo = null;
            return IsValid(taskInfo, ref requestInfo);
        }

        /// <summary>
        /// Returns true only when the reminder has a request id other than -1, the workflow session
        /// responds, and both the request and its workflow instance load with the instance in the
        /// Running state. requestInfo receives the loaded request, or null if it can't be found,
        /// even when the method then returns false; on the first two early exits it is left as
        /// passed in.
        /// </summary>
        public bool IsValid(
            ReminderInfo taskInfo,
            ref IActivityRequestInfo requestInfo)
        {
            if (taskInfo == null ||
                taskInfo.RequestId == -1)
            {
                return false;
            }

            if (SessionResolver.PingSession("WorkflowFeatureSession") == false)
            {
                return false;
            }

            requestInfo = BusinessAdapter.Instance.Workflow.GetRequest(taskInfo.RequestId);
            if (requestInfo == null)
            {
                return false;
            }

            WorkflowInstanceInfo workflowInstanceInfo = BusinessAdapter.Instance.Workflow.GetInstance(requestInfo.WorkflowInstanceId);
            if (workflowInstanceInfo == null)
            {
                return false;
            }

            return workflowInstanceInfo.State == WorkflowInstanceState.Running;
        }

        /// <summary>
        /// On success taskInfo comes back through ref marked Handled with RequestId -1, and it is
        /// the saved copy from UpdateReminder if it was reassigned. Returns false on any refusal or
        /// failure, except that when the request or its instance can't be loaded it returns the
        /// user's Yes/No answer to a localised prompt.
        /// </summary>
        public bool HandleTask(
           ref ReminderInfo taskInfo)
        {
            if (taskInfo == null ||
                taskInfo.RequestId == -1)
            {
                return false;
            }

            if (SessionResolver.PingSession("WorkflowFeatureSession") == false)
            {
                MessageBox.Show("The workflow service is currently not available", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            try
            {
                // Checking the history under a reader lock first lets repeated calls for an id
                // already claimed return without waiting for writer access.
                rwLock.AcquireReaderLock(Timeout.Infinite);
                if (history.Contains(taskInfo.RequestId))
                {
                    CMSLogger.Logger.DebugFormat("Redundant Handle received for {0}", taskInfo.RequestId);
                    return false;
                }

                // UpgradeToWriterLock can let another writer in before it returns, so the history
                // is checked again; without this second check two callers could both claim the
                // same id.
                rwLock.UpgradeToWriterLock(Timeout.Infinite);
                if (history.Contains(taskInfo.RequestId))
                {
                    return false;
                }

                IActivityRequestInfo requestInfo = BusinessAdapter.Instance.Workflow.GetRequest(taskInfo.RequestId);
                if (requestInfo == null)
                {
                    return MessageBox.Show(Local.Instance.GetText(200200, taskInfo.Subject), DomainManager.Instance.Domain + " - Handle Task", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                }

                WorkflowInstanceInfo workflowInstanceInfo = BusinessAdapter.Instance.Workflow.GetInstance(requestInfo.WorkflowInstanceId);
                if (workflowInstanceInfo == null)
                {
                    return MessageBox.Show(Local.Instance.GetText(200201, taskInfo.Subject), DomainManager.Instance.Domain + " - Handle Task", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                }

                // Any one of these grants the right to take the task: the Administrator role,
                // owning the workflow instance, being the request's user, or being the reminder's
                // current recipient.
                bool currentUserHasRights =
                    Authentication.Instance.LoggedOnUser.HasRole("Administrator") ||
                    workflowInstanceInfo.InstanceOwner.ID == Authentication.Instance.LoggedOnUser.ID ||
                    requestInfo.User.ID == Authentication.Instance.LoggedOnUser.ID ||
                    taskInfo.ToUser == Authentication.Instance.LoggedOnUser;

                if (currentUserHasRights == false)
                {
                    // Users with none of those ties may still take the task if they hold UPDATE
                    // permission on Tasks.
                    if (RoleController.Instance.HasPermission("Tasks", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID) == false)
                    {
                        MessageBox.Show("You do not have the necessary security clearance to take ownership of this task.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }

                // The reminder is reassigned to the user handling it, and the copy returned by
                // UpdateReminder replaces the local one and is what the caller gets back.
                if (taskInfo.ToUser.ID != Authentication.Instance.LoggedOnUser.ID)
                {
                    taskInfo.ToUser = Authentication.Instance.LoggedOnUser;
                    taskInfo = BusinessAdapter.Instance.Reminder.UpdateReminder(
                        taskInfo,
                        Authentication.Instance.LoggedOnUser);
                }

                // Claimed before the broadcast and invoke steps. The two failure paths below
                // remove it so the task can be tried again; a refused broadcast claim returns with
                // the id still recorded.
                history.Add(taskInfo.RequestId);

                // For a broadcast request the logged-on user is recorded as the one taking it; if
                // that is refused, a localised message is shown and handling stops.
                if (requestInfo.Broadcast)
                {
                    if (BusinessAdapter.Instance.Workflow.SetBroadcastUser(Authentication.Instance.LoggedOnUser.ID, requestInfo) == false)
                    {
                        return MessageBox.Show(Local.Instance.GetText(200204, taskInfo.Subject), DomainManager.Instance.Domain + " - Handle Task", MessageBoxButtons.OK, MessageBoxIcon.Question) == DialogResult.Yes;
                    }
                }

                // Invoke may replace requestInfo through ref, and that result is what gets
                // completed and whose instance is reloaded.
                if (ActivityRequestInvokeManager.Instance.Invoke(
                    ref requestInfo) == false)
                {
                    history.Remove(taskInfo.RequestId);
                    return false;
                }

                BusinessAdapter.Instance.Workflow.CompleteRequest(
                    requestInfo);

                // re-download workflow instance info to ensure most up to date info
                // for notifications
                workflowInstanceInfo = BusinessAdapter.Instance.Workflow.GetInstance(requestInfo.WorkflowInstanceId);

                if (workflowInstanceInfo == null)
                {
                    history.Remove(taskInfo.RequestId);
                    return false;
                }

                // With RequestId cleared to -1, IsValid and HandleTask both return false for this
                // reminder from now on; the history entry stays under the old id.
                taskInfo.Status = ReminderStatus.Handled;
                taskInfo.RequestId = -1;

                // The reminder notification goes first, then the workflow one carrying the freshly
                // reloaded instance.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.UPDATE, taskInfo));
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.WORKFLOW, NotificationType.UPDATE, workflowInstanceInfo));

                return true;
            }
            finally
            {
                // Releases whichever lock is held, so every return and exception path, including
                // the early ones after the upgrade, frees it.
                if (rwLock.IsWriterLockHeld)
                {
                    rwLock.ReleaseWriterLock();
                }

                if (rwLock.IsReaderLockHeld)
                {
                    rwLock.ReleaseReaderLock();
                }
            }
        }

        #endregion
    }
}
