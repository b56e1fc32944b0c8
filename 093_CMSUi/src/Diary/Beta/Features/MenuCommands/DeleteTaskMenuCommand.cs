using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Reminder;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
    /// <summary>
    /// Deletes tasks after confirmation, asking per task about other recipients and leaving tasks
    /// tied to a workflow request in place.
    /// </summary>
    public class DeleteTaskMenuCommand : CMS.Ui.MenuCommands.CMSMenuCommand
    {
        private static string TITLE = "Delete Task";

        public ReminderInfo Task
        {
            get
            {
                return taskInfo != null? taskInfo : taskControl == null? null : taskControl.SelectedTask;
            }
        }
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

        private TaskListViewControl taskControl = null;
        private ReminderInfo taskInfo = null;

        // Constructor
        public DeleteTaskMenuCommand()
        {
            this.Enabled = CMS.Business.Security.Shared.RoleController.Instance.HasPermission("Tasks", new List<string> { "DELETE" }, CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);
        }

        // Constructor
        public DeleteTaskMenuCommand(TaskListViewControl taskControl)
        {
            this.taskControl = taskControl;
            this.Text = TITLE;
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.DeleteReminder;
        }
        public DeleteTaskMenuCommand(ReminderInfo taskInfo)
        {
            this.taskInfo = taskInfo;
            this.Text = TITLE;
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.DeleteReminder;
        }

        // Executes the Delete Task MenuCommand
        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);

            List<ReminderInfo> tasks = Tasks;
            // Wording follows the count: one task or several.
            string message = tasks.Count == 1 ? "Are you sure you want to delete the this Task?" : "Are you sure you want to delete the these Tasks?";
            if (System.Windows.Forms.MessageBox.Show(message, DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            int CountWorkflowRequest = 0;
            foreach (ReminderInfo info in  tasks)
            {
                if (info.ID == InfoBase.INVALID_ID)
                {
                    // An unsaved task is taken out of the list, and processing carries on through
                    // the checks below.
                    taskControl.Remove(info);
                }
                // Tasks with a live workflow request are counted and kept; the summary after the
                // loop reports them.
                if (TaskRequestManager.Instance.IsValid(info))
                {                    
                    ++CountWorkflowRequest;
                    continue;
                }

                // For a shared task, asks whether to delete it for every recipient or only for
                // this user.
                bool hasOthers = BusinessAdapter.Instance.Reminder.HasOtherUsers(info);

                //Ask if we want to delete the task for all recipients?
                if (hasOthers)
                {
                    DialogResult result = MessageBox.Show("Would you like this Task '" + info.Name + "' deleted for all recipients?", 
                    DomainManager.Instance.Domain, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Cancel)
                    {
                        // Cancel ends the whole loop; tasks deleted before it stay deleted, and no
                        // workflow summary is shown.
                        return;
                    }
                    hasOthers = (result == DialogResult.Yes);
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                BusinessAdapter.Instance.Reminder.DeleteReminder(info, hasOthers, CMS.Ui.Util.Authentication.Instance.LoggedOnUser);

                EventSinkResponse.Instance.Respond(
                    new LocalObjectEventArgs(CMS.Business.Notification.NotificationClass.REMINDER
                    , CMS.Business.Notification.NotificationType.DELETE, info));

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            // Checked first, so a single selected workflow task always gets the singular message.
            if (CountWorkflowRequest == 1)
            {
                System.Windows.Forms.MessageBox.Show(string.Format("This task must first have it's associated Workflow request completed before it can be Deleted."), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (CountWorkflowRequest == tasks.Count)
            {
                System.Windows.Forms.MessageBox.Show(string.Format("These tasks must first have their associated Workflow request completed before they can be Deleted."), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            } 
            else if (CountWorkflowRequest != 0)
            { 
                System.Windows.Forms.MessageBox.Show(string.Format("Some of these tasks must first have their associated Workflow request completed before they can be Deleted."), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
        }
    }
}
