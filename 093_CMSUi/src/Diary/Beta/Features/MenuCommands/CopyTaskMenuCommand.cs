/*
 * Duplicates tasks as new, unhandled reminders and shows each copy in the task list. Tasks picks
 * the source: the single stored task if one is set, otherwise the list control's current
 * selection. OnClick deep-copies each one, resets its identity and ownership fields, saves it
 * through the reminder adapter, raises a CREATE notification and adds it to the control. Any
 * exception stops the remaining copies and is only logged, and the finally block puts the cursor
 * back in every case.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Reminder;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
    public class CopyTaskMenuCommand : CMS.Ui.MenuCommands.CMSMenuCommand
    {
        private static string TITLE = "Copy Task";

        private TaskListViewControl taskControl = null;

        /// <summary>
        /// A stored single task is wrapped in a one-item list so OnClick iterates the same way in
        /// both modes; otherwise the control's selection list is returned as it is.
        /// </summary>
        public List<ReminderInfo> Tasks
        {
            get
            {
                if (taskInfo == null)
                {
                    return taskControl.SelectedTasks;
                }
                List<ReminderInfo> tasks = new List<ReminderInfo>();
                tasks.Add(taskInfo);
                return tasks;
            }
        }

        private ReminderInfo taskInfo = null;

        // Constructor
        public CopyTaskMenuCommand()
        {
            // Sets only the enabled state, from the CREATE right on "Tasks" for the logged-on
            // user; this constructor sets no text and no list control.
            this.Enabled = CMS.Business.Security.Shared.RoleController.Instance.HasPermission("Tasks", new List<string> { "CREATE" }, CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);
        }

        // Constructor
        public CopyTaskMenuCommand(TaskListViewControl taskControl )
        {
            this.taskControl = taskControl;
            this.Text = TITLE;
        }

        // Executes the Copy Task MenuCommand
        protected override void OnClick(EventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                foreach (ReminderInfo task in Tasks)
                {
                    // The deep copy lets the fields below change without touching the original
                    // task still shown in the list.
                    ReminderInfo newTask = EntityUtil.DeepCopy<ReminderInfo>(task);
                    // An invalid ID marks the copy as not yet stored, so CreateReminder inserts a
                    // new reminder instead of overwriting the source; the ref argument lets the
                    // adapter replace newTask.
                    newTask.ID = InfoBase.INVALID_ID;
                    newTask.Status = ReminderStatus.Unhandled;
                    newTask.FromUser = CMS.Ui.Util.Authentication.Instance.LoggedOnUser;
                    // The copy is credited to the current user and stamped with the current UTC
                    // time, not the original sender and time.
                    newTask.When = DateTimeUtil.CurrentUtcTime;
                    newTask.RequestId = InfoBase.INVALID_ID;
                    BusinessAdapter.Instance.Reminder.CreateReminder(ref newTask, CMS.Ui.Util.Authentication.Instance.LoggedOnUser);

                    EventSinkResponse.Instance.Respond(
                        new LocalObjectEventArgs(CMS.Business.Notification.NotificationClass.REMINDER
                        , CMS.Business.Notification.NotificationType.CREATE, newTask));

                    taskControl.Add(newTask);
                }
            }
            catch (Exception k)
            {
                CMSLogger.Logger.Error(k);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

    }
}
