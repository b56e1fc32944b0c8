/*
 * Marks chosen tasks as handled, either through a pluggable hook or through the built-in path.
 * Tasks come from the list control's selection or, when no control was given, from the single task
 * passed in. For each stored task the registered hooks are asked in turn and the first that
 * supports it takes over completely. Otherwise a task with a request id must first be accepted by
 * the request manager, after which it is set to Handled, saved and announced with an UPDATE
 * notification.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Reminder;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
    public class HandleTaskMenuCommand : CMS.Ui.MenuCommands.CMSMenuCommand
    {
        private TaskListViewControl taskControl = null;

        public HandleTaskMenuCommand()
        {
            // Sets only the enabled state, from the UPDATE right on "Tasks"; text, image and task
            // source stay unset.
            this.Enabled = CMS.Business.Security.Shared.RoleController.Instance.HasPermission("Tasks", new List<string> { "UPDATE" }, CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);
        }

        public HandleTaskMenuCommand(TaskListViewControl taskControl)
        {
            this.taskControl = taskControl;
            this.Text = "Handle Task";
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.HandleReminder;
        }
        public HandleTaskMenuCommand(ReminderInfo task)
        {
            _task = task;
            this.Text = "Handle Task";
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.HandleReminder;
        }
        private ReminderInfo _task = null;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // With no control the stored task is wrapped in a list, so a null task gives a
            // one-item list holding null, which the loop then skips.
            List<ReminderInfo> tasks = taskControl == null ? new List<ReminderInfo>() { _task } : taskControl.SelectedTasks;

            if (tasks == null || tasks.Count == 0)
            {
                return;
            }
            CMSLogger.Logger.DebugFormat("The number of tasks to be handled is {0}", tasks.Count);
            for (int i = 0; i < tasks.Count; i++)
            {
                ReminderInfo task = tasks[i];
                // Null entries and unsaved tasks (invalid ID) are passed over, since there is no
                // stored reminder to update.
                if (task == null || task.ID == InfoBase.INVALID_ID)
                {
                    continue;
                }

                //Iterate and check each available hook to see if the task is supported by the Hook.
                bool handledByHook = false;
                foreach (ITaskHandleHook hook in TaskHandleHookManager.Instance.Hooks)
                {
                    if (hook.IsSupported(task))
                    {
                        //We pass off the task handling implementation to the hook.
                        hook.HandleTask(task);
                        // Stops at the first hook that accepts the task and moves on to the next task.
                        handledByHook = true;
                        break;
                    }
                }

                // A hook that accepted the task owns it fully: no status change, save or
                // notification happens here.
                if (handledByHook)
                {
                    continue;
                }

                // A request id other than -1 ties the task to a request; when the request manager
                // returns false the task keeps its status, is not saved and gets no notification.
                if (task.RequestId != -1) //Legacy
                {
                    CMSLogger.Logger.DebugFormat("About to Handle {0}:{1}:{2}", task.ID, task.Name, task.RequestId);
                    if (!TaskRequestManager.Instance.HandleTask(ref task))
                    {
                        continue;
                    }
                }

                task.Status = ReminderStatus.Handled; 
                // Resetting the id to -1 means a later handle of this task skips the request path.
                task.RequestId = -1; //Legacy

                BusinessAdapter.Instance.Reminder.UpdateReminder(task, CMS.Ui.Util.Authentication.Instance.LoggedOnUser);

                EventSinkResponse.Instance.Respond(
                    new LocalObjectEventArgs(CMS.Business.Notification.NotificationClass.REMINDER
                    , CMS.Business.Notification.NotificationType.UPDATE, task));
            }
        }
    }
}
