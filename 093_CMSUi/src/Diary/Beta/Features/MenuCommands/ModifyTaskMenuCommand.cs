/*
 * Menu command that opens the reminder wizard in Modify mode on one task. The task is either a
 * fixed ReminderInfo or the current selection of a task list control. When the wizard returns OK
 * and a list control was given, the task is removed from that control.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Reminder;
using CMS.Business.Util;
using CMS.Ui.Images;
using CMS.Ui.Reminder.Wizards;
using CMS.Ui.Util;
using CMS.Business.Security.Shared;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
	public class ModifyTaskMenuCommand : Ui.MenuCommands.CMSMenuCommand
	{
    public ReminderInfo Task 
    {
      // A fixed task wins; otherwise the control's selection is read on each access; with neither,
      // the result is null.
      get { return this.taskInfo != null ? this.taskInfo : this.taskControl != null ? this.taskControl.SelectedTask : null; }      
    }

    private TaskListViewControl taskControl = null;
    private ReminderInfo taskInfo = null;

    /// <summary>
    /// Constructor.
    /// </summary>
    public ModifyTaskMenuCommand()
    {
      // This constructor sets only Enabled, from the UPDATE permission; Text, image and task stay
      // unset, and the other two constructors leave Enabled at its default.
      this.Enabled = RoleController.Instance.HasPermission("Tasks", new[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
    }

    /// <summary>
		/// Constructor.
		/// </summary>
    public ModifyTaskMenuCommand( TaskListViewControl taskControl )
    {
      this.taskControl = taskControl;
      this.Text = TITLE;
      this.ImageIndex = CMSImageList.Instance.ModifyReminder;      
    }

		/// <summary>
		/// Constructor.
		/// </summary>
		public ModifyTaskMenuCommand( ReminderInfo taskInfo )
		{
      this.taskInfo = taskInfo;
			this.Text = TITLE;
      this.ImageIndex = CMSImageList.Instance.ModifyReminder;
		}

		protected override void OnClick( EventArgs e )
		{
			base.OnClick( e );

      ReminderInfo tInfo = this.Task;
      if (tInfo == null)
      {
        // With no task, the click does nothing.
        return;
      }

			// Open form.
			ReminderWizard wizard = new ReminderWizard( ReminderWizard.ReminderWizardType.Modify );
			wizard.Reminder = tInfo;

			wizard.StartPosition = FormStartPosition.CenterParent;
			if ( wizard.ShowDialog() == DialogResult.OK )
			{
        if (this.taskControl != null)
        {
          this.taskControl.Remove(tInfo);
        }
			}
		}

		private static string TITLE = "Open Task...";
	}
}
