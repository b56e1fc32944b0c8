/*
 * Menu command that opens the reminder wizard in New mode with a fresh, unhandled task. The task's
 * date, the user passed next to the logged-on user, and an optional attachment all come from
 * whichever constructor built the command, so nothing is read from the screen at click time. Any
 * exception raised while building or showing the wizard is logged and swallowed.
 */
using System;
using CMS.Business.Reminder;
using CMS.Business.Util;
using CMS.Ui.Reminder.Wizards;
using CMS.Ui.Util;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.Security.Shared;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
	public class CreateTaskMenuCommand : Ui.MenuCommands.CMSMenuCommand
	{

		/// <summary>
		/// User handed to the new task alongside the logged-on user; the first two constructors set
		/// it to the logged-on user.
		/// </summary>
		private IUserInfo userInfo = null;
    /// <summary>
    /// The initializer runs when the command is built, so with the parameterless constructor the
    /// task date is the creation time, not the click time.
    /// </summary>
    private DateTime currentDate = DateTime.Now;
    /// <summary>
    /// Data-driven item handed to the new task; it stays null unless a constructor supplies one.
    /// </summary>
    private IDDInfoDescriptor attachment = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		public CreateTaskMenuCommand()
		{
			// Only the parameterless constructor checks the CREATE permission; the other
			// constructors leave Enabled at its default.
			this.Text = TITLE;
			this.userInfo = Authentication.Instance.LoggedOnUser;
			this.ImageIndex = Images.CMSImageList.Instance.CreateReminder;
			this.Enabled = RoleController.Instance.HasPermission( "Tasks", new[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID );
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public CreateTaskMenuCommand( IDDInfoDescriptor attachment )
		{
      this.Text = TITLE;
			this.userInfo = Authentication.Instance.LoggedOnUser;
      this.currentDate = DateTime.Now;
      this.attachment = attachment;
      this.ImageIndex = Images.CMSImageList.Instance.CreateReminder;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public CreateTaskMenuCommand( IUserInfo userInfo, DateTime currentDate, IDDInfoDescriptor attachment )
		{
			this.Text = TITLE;
			this.userInfo = userInfo;
			this.currentDate = currentDate;
      this.attachment = attachment;
      this.ImageIndex = Images.CMSImageList.Instance.CreateReminder;
		 
		}

		protected override void OnClick( EventArgs e )
		{
			try
			{
				// Base click handling runs inside the try, so its exceptions are logged as well.
				base.OnClick( e );

				// Init task to create.
				ReminderInfo newReminder = new ReminderInfo( InfoBase.INVALID_ID, string.Empty, DateTimeUtil.AsLocalDt( currentDate ), 
          string.Empty, Authentication.Instance.LoggedOnUser, this.userInfo, ReminderStatus.Unhandled, this.attachment );

				// Open wizard.
				ReminderWizard wizard = new ReminderWizard( ReminderWizard.ReminderWizardType.New );
        wizard.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				wizard.Reminder = newReminder;
				// ToUsers starts as a new empty list rather than null.
				wizard.ToUsers = new System.Collections.Generic.List<IUserInfo>();
				wizard.ShowDialog();
			}
			catch (Exception ex)
			{
				// The failure is only logged; the user sees no message.
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// One caption shared by all three constructors.
		/// </summary>
		private static string TITLE = "New Task...";
	}
}
