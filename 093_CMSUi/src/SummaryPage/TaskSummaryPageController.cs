/*
 * Acts as the single process-wide bridge between reminder notifications, the task summary control
 * and the task rows' click handlers. On creation it registers as a notification sink for all
 * reminder notification types. OnEvent turns create, update and delete events into calls on
 * whichever control is attached. The row click handlers open the reminder for editing or mark it
 * handled, and a handled reminder is announced as an UPDATE. Shutdown unregisters the sink and
 * discards the instance.
 */
using System;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Reminder;
using CMS.Business.Util;
using CMS.Ui.Diary.Beta.Features;
using CMS.Ui.Notification;
using CMS.Ui.Reminder.Wizards;
using CMS.Ui.Util;
using CMS.Util;

namespace CMS.Ui.SummaryPage
{
    /// <summary>
    /// Summary description for TaskSummaryPageController.
    /// </summary>
    public class TaskSummaryPageController : INotificationSink
    {
        #region Private Constants
        private const int ITEM_PADDING = 0;
        #endregion

        #region Private Data
        private static TaskSummaryPageController _instance;
        private TaskSummaryPageControl _taskControl = null;
        /// <summary>
        /// Registration handle from the notification service, needed by Shutdown to unregister. It
        /// stays -1 until registration returns.
        /// </summary>
        private int _taskCookie = -1;
        #endregion
          
        #region Constructor
        private TaskSummaryPageController()
        {
            RegisterForEvents();
        }
        #endregion
        
        #region Public

        public TaskSummaryPageControl TaskSummaryPageControl
        {
            get
            {
                return this._taskControl;
            }
            set
            {
                _taskControl = value;
            }
        }
        
        /// <summary>
        /// Lazily creates the instance on first use, which also registers for reminder
        /// notifications.
        /// </summary>
        public static TaskSummaryPageController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TaskSummaryPageController();
                }
                return _instance;
            }
        }

        private void RegisterForEvents()
        {
            _taskCookie = BusinessAdapter.Instance.Notification.Register(this, EnumUtil.GetDescription(NotificationClass.REMINDER), NotificationType.ALL);
        }

        public void Shutdown()
        {            
            BusinessAdapter.Instance.Notification.Unregister(_taskCookie);
            _instance = null;
        }

        /// <summary>
        /// The sender is the row's inner link label, so the reminder is read from its parent row's
        /// Tag. The reminder is opened in a modal Modify wizard.
        /// </summary>
        public void TaskItemClicked(Object sender, System.EventArgs e)
        {
            try
            {                
                Control ctrl = sender as Control;
                if(ctrl != null && ctrl.Parent != null && ctrl.Parent.Tag != null)
                {
                    ReminderInfo reminder = ctrl.Parent.Tag as ReminderInfo;
                    ReminderWizard rd = new ReminderWizard(ReminderWizard.ReminderWizardType.Modify);
                    rd.StartPosition = FormStartPosition.CenterParent;
                    rd.Reminder = reminder;
                    rd.ShowDialog();
                }                
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Gives handling to the first registered hook that supports the reminder, and then stops.
        /// Otherwise, a reminder tied to a request (RequestId not -1) goes through the task request
        /// manager, and the box is unchecked if that returns false. Any other reminder needs a
        /// Yes/No confirmation. No reverts the status and unchecks the box. Yes saves the reminder
        /// as handled and raises a local UPDATE, the event type OnEvent routes to UpdateTask, which
        /// removes handled rows.
        /// </summary>
        public void TaskCheckBoxClicked(Object sender, System.EventArgs e)
        {
            try
            {
                Control ctrl = sender as Control;
                if(ctrl != null && ctrl.Parent != null && ctrl.Parent.Tag != null)
                {
                    ReminderInfo reminder = ctrl.Parent.Tag as ReminderInfo;
                    if (reminder == null)
                    {
                        return;
                    }

                    foreach (ITaskHandleHook hook in TaskHandleHookManager.Instance.Hooks)
                    {
                        if (hook.IsSupported(reminder))
                        {
                            hook.HandleTask(reminder);
                            return;
                        }
                    }

                    if (reminder.RequestId != -1)
                    {
                        /*Kind of a misnomer but elsewhere in code HandleTask is mapped to an arbitrary dialog box that will allow offices to
                        * Respond to task request contexts.  Currently that dialog is the TaskResponse dialog.*/                        
                        if (!TaskRequestManager.Instance.HandleTask(ref reminder))
                        {
                            (((object)ctrl) as CheckBox).Checked = false;
                            return;
                        }
                    }
                    else
                    {
                        if (MessageBox.Show("Are you sure this Task has been handled?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            reminder.Status = ReminderStatus.Unhandled;
                            (sender as CheckBox).Checked = false;
                            return;
                        }
                        else
                        {
                            reminder.Status = ReminderStatus.Handled;
                            BusinessAdapter.Instance.Reminder.UpdateReminder(reminder, Authentication.Instance.LoggedOnUser);
                            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.UPDATE, reminder));
                        }
                    }                    
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }           
        }
        #endregion

        #region private
        /// <summary>
        /// Events that arrive before a control is attached, events whose object is not a
        /// ReminderInfo, and notification types other than CREATE, UPDATE and DELETE are ignored.
        /// The control's methods handle thread marshalling and filter out other users' reminders.
        /// </summary>
        public void OnEvent(ObjectEventArgs eventArgs)
        {
            if (_taskControl == null)
            {
                return;
            }

            if (eventArgs.EventObject != null && eventArgs.EventObject is ReminderInfo)
            {
                ReminderInfo reminderInfo = eventArgs.EventObject as ReminderInfo;
                switch (eventArgs.EventType)
                {
                    case NotificationType.CREATE:
                        _taskControl.AddTask(reminderInfo);
                        break;
                    case NotificationType.UPDATE:
                        _taskControl.UpdateTask(reminderInfo);
                        break;
                    case NotificationType.DELETE:
                        _taskControl.RemoveTask(reminderInfo.ID);
                        break;
                }
            }
        }
        private delegate void ThreadSafeMethod(object[] args);
        #endregion
    }
}
