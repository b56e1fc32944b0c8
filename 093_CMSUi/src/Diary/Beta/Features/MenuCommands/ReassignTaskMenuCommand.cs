/*
 * Reassigns the selected tasks to one user picked in a dialog. OnClick returns when nothing is
 * selected or the dialog is cancelled, then sets ToUser on every selected task. A task never saved
 * is replaced in the list by a newly created copy; a stored one is updated and its row refreshed.
 * Both paths raise an UPDATE notification, and any exception is logged and stops the remaining
 * tasks.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Reminder;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
    public class ReassignTaskMenuCommand : CMS.Ui.MenuCommands.CMSMenuCommand
    {
        private TaskListViewControl taskControl = null;

        /// <summary>
        /// Always the control's current selection; this command has no single-task mode.
        /// </summary>
        public List<ReminderInfo> Tasks
        {
            get
            {
                return taskControl.SelectedTasks;
            }
        }

        // Constructor
        public ReassignTaskMenuCommand(TaskListViewControl taskControl)
        {
            this.taskControl = taskControl;
            this.Text = "Reassign Task";
        }

        protected override void OnClick(EventArgs e)
        {
            try
            {
                base.OnClick(e);

                List<ReminderInfo> reminders = Tasks;
                if (reminders.Count == 0)
                {
                    return;
                }
                
                TaskUserForm form = new TaskUserForm();
                // The dialog starts on the current assignee when one task is selected, otherwise
                // on the logged-on user, since several tasks may have different assignees.
                form.User = reminders.Count == 1 ? reminders[0].ToUser
                                                 : CMS.Ui.Util.Authentication.Instance.LoggedOnUser;
                form.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                // Opens the dialog at the mouse pointer, next to where the menu was used.
                form.Location = System.Windows.Forms.Cursor.Position;
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                IUserInfo primaryUser = form.User;

                foreach (ReminderInfo reminder in reminders)
                {
                    // The new user is set before saving, so if a save throws, tasks earlier in the
                    // loop stay saved and this one is changed only in memory.
                    reminder.ToUser = primaryUser;

                    // A task with no stored ID cannot be updated, so a deep copy is created
                    // through the adapter and the copy returned by ref replaces the original in
                    // the list.
                    if (reminder.ID == InfoBase.INVALID_ID)
                    {
                        ReminderInfo newReminder = EntityUtil.DeepCopy<ReminderInfo>(reminder);
                        BusinessAdapter.Instance.Reminder.CreateReminder(ref newReminder, CMS.Ui.Util.Authentication.Instance.LoggedOnUser);

                        EventSinkResponse.Instance.Respond(
                        new LocalObjectEventArgs(CMS.Business.Notification.NotificationClass.REMINDER
                        , CMS.Business.Notification.NotificationType.UPDATE, reminder));

                        //Remove the previous Reminder
                        taskControl.Remove(reminder);
                        taskControl.Add(newReminder);
                    }
                    else
                    {
                        BusinessAdapter.Instance.Reminder.UpdateReminder(reminder, CMS.Ui.Util.Authentication.Instance.LoggedOnUser);

                        EventSinkResponse.Instance.Respond(
                        new LocalObjectEventArgs(CMS.Business.Notification.NotificationClass.REMINDER
                        , CMS.Business.Notification.NotificationType.UPDATE, reminder));

                        // Refreshes the row so the list shows the new assignee.
                        taskControl.Update(reminder);
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}
