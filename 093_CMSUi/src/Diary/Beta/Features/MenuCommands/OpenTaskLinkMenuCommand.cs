/*
 * Opens the linked item of each chosen task through TaskAttachmentOpenHelper. Tasks gives the
 * single stored task when the command was built with one, otherwise the list control's selection.
 * A task with no linked Info shows a message box titled with the domain and is skipped, while the
 * others still open. An exception is logged and stops the remaining tasks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Reminder;
using CMS.Business.Util;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
    public class OpenTaskLinkMenuCommand : CMS.Ui.MenuCommands.CMSMenuCommand
    {
        private static string TITLE = "Open Link";

        public ReminderInfo Task
        {
            get
            {
                // Prefers the stored task, then the control's selected task, and is null when
                // neither exists; OnClick reads Tasks, not this property.
                return taskInfo != null ? taskInfo : taskControl == null ? null : taskControl.SelectedTask;
            }
        }
        /// <summary>
        /// A single stored task is wrapped in a one-item list; otherwise the control's selection is
        /// returned as it is.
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

        private TaskListViewControl taskControl = null;
        private ReminderInfo taskInfo = null;

        // Constructor
        public OpenTaskLinkMenuCommand(TaskListViewControl taskControl)
        {
            this.taskControl = taskControl;
            this.Text = TITLE;
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.Case;
        }
        public OpenTaskLinkMenuCommand(ReminderInfo taskInfo)
        {
            this.taskInfo = taskInfo;
            this.Text = TITLE;
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.Case;
        }

        // Executes the Open Link MenuCommand
        protected override void OnClick(EventArgs e)
        {
            try
            {
                base.OnClick(e);

                foreach(ReminderInfo info in Tasks)
                {
                    if (info.Info == null)
                    {
                        MessageBox.Show("This task does not have a link", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        continue;
                    }
                    TaskAttachmentOpenHelper.OpenAttachment(info.Info);
                }
            }
            catch (Exception k)
            {
                CMSLogger.Logger.Error(k);
            }
        }
    }
}
