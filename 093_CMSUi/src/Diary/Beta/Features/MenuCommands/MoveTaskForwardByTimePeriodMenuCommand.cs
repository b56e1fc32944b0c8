/*
 * Moves the selected tasks' due time forward by a day, a week, a month, or to a date the user
 * picks. The period is fixed per instance by the constructor and also gives the menu text through
 * its description. OnClick reads the control's selection, asks for a date only in the custom case,
 * and shifts each task's When. A task never saved is replaced in the list by a newly created copy;
 * a stored one is updated in place. Both paths raise an UPDATE notification, and any exception is
 * logged and ends the loop.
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
using CMS.Util;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
    public class MoveTaskForwardByTimePeriodMenuCommand : CMS.Ui.MenuCommands.CMSMenuCommand
    {
        /// <summary>
        /// Starts as DAY, but the only constructor overwrites it with its argument.
        /// </summary>
        private MoveTaskTimePeriod timerPeriod = MoveTaskTimePeriod.DAY;
        private TaskListViewControl taskControl = null;

        public List<ReminderInfo> Tasks
        {
            get
            {
                return taskControl.SelectedTasks;
            }
        }

        // Constructor
        public MoveTaskForwardByTimePeriodMenuCommand(TaskListViewControl taskControl, MoveTaskTimePeriod timePeriod)
        {
            this.taskControl = taskControl;
            this.timerPeriod = timePeriod;
            this.Text = EnumUtil.GetDescription(timePeriod);
        }

        protected override void OnClick(EventArgs e)
        {
            try
            {
                base.OnClick(e);
                
                // Only the CUSTOM case reads this value; the other periods shift each task's own
                // time.
                DateTime date = DateTime.Now;

                List<ReminderInfo> reminders = Tasks;
                if (reminders.Count == 0)
                {
                    return;
                }

                if (timerPeriod == MoveTaskTimePeriod.CUSTOM)
                {
                    TaskCustomDateForm form = new TaskCustomDateForm();
                    // With one task the picker starts at that task's time shown in local time;
                    // with several it starts at the current local time, since their times may
                    // differ.
                    form.Date = (reminders.Count == 1 ? reminders[0].When.ToLocalTime() : DateTimeUtil.CurrentLocalTime);
                    // "g" is the short date plus short time pattern, so hours and minutes can be
                    // chosen.
                    form.Format = "g";
                    form.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                    form.Location = System.Windows.Forms.Cursor.Position;
                    if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return;
                    }
                    // Converting back to UTC undoes the ToLocalTime used to fill the picker.
                    date = form.Date.ToUniversalTime();
                }

                foreach (ReminderInfo reminder in reminders)
                {
                    // A task due at 14:00 keeps 14:00 and moves 1 day on (DAY), 7 days on (WEEK)
                    // or to the same day of the next month (MONTH); AddMonths uses the month's
                    // last day when that day does not exist.
                    switch (timerPeriod)
                    {
                        case MoveTaskTimePeriod.DAY:
                            reminder.When = reminder.When.AddDays(1);
                            break;
                        case MoveTaskTimePeriod.WEEK:
                            reminder.When = reminder.When.AddDays(7);
                            break;
                        case MoveTaskTimePeriod.MONTH:
                            reminder.When = reminder.When.AddMonths(1);
                            break;
                        case MoveTaskTimePeriod.CUSTOM:
                            reminder.When = date;
                            break;
                    }

                    // A task with no stored ID cannot be updated, so a deep copy is created
                    // through the adapter and the list entry is swapped for the created copy.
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

                        // Refreshes the task's row so the list shows the new time.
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
