/*
 * Builds the client context menu's Diary submenu and the commands inside it. Each command is bound
 * to the client descriptor passed to its constructor. ClientDiaryMenuItem adds, in order, the
 * task, call log and appointment creators, then a separator, then the show-diary command. The
 * create commands set Enabled from the logged-on user's CREATE permission on their area. When
 * clicked, each fills a new task, call log or appointment with the client and the current time,
 * then opens the matching editor. The show command displays the diary form inside the desktop MDI
 * parent with the client as its default.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Reminder;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Diary.Calendar.Shared;
using CMS.Diary.Calendar.Ui;
using CMS.Ui.Calendar;
using CMS.Ui.CallLog.Wizards;
using CMS.Ui.Desktop;
using CMS.Ui.Diary.Beta;
using CMS.Ui.Diary.Beta.Features.MenuCommands;
using CMS.Ui.Forms.Calendar;
using CMS.Ui.Images;
using CMS.Business.Localisation;
using CMS.Ui.MenuCommands;
using CMS.Ui.Reminder.Wizards;
using CMS.Ui.Status;
using CMS.Ui.Util;
using WaitCursor=  CMS.Ui.Util.WaitCursor;

namespace CMS.Ui.Client.MenuItems
{
    /// <summary>
    /// Container item whose only work is done in the constructor. Clicking the children does the
    /// work.
    /// </summary>
    public class ClientDiaryMenuItem : BaseClientMenuCommand
    {
        public ClientDiaryMenuItem(IClientInfoDescriptor clientInfoDes)
            : base(clientInfoDes)
        {
            this.Text = Local.Instance.GetText(LocalTextID.Diary);
            this.ImageIndex = CMSImageList.Instance.Diary;
            // The task item sets its own Enabled state from the Tasks CREATE permission in its
            // constructor, so it is added here without a further check.
            this.MenuCommands.Add(new CreateReminderMenuItem(clientInfoDes));
            var callLog = new CreateCallLogMenuItem(clientInfoDes);
            callLog.Enabled = RoleController.Instance.HasPermission("CallLogs", new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
            this.MenuCommands.Add(callLog);

            var appointment = new CreateAppointmentMenuItem(clientInfoDes);
            appointment.Enabled = RoleController.Instance.HasPermission("Appointments", new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
            this.MenuCommands.Add(appointment);

            // The separator keeps the three create commands apart from the command that only views
            // the diary.
            this.MenuCommands.Add(new SeparatorMenuCommand());
            this.MenuCommands.Add(new ShowClientDiaryMenuItem(clientInfoDes));
        }
    }

    public class ShowClientDiaryMenuItem : BaseClientMenuCommand
    {
        public ShowClientDiaryMenuItem(IClientInfoDescriptor clientInfoDes)
            : base(clientInfoDes)
        {
            this.Text = "Show Diary...";
            this.ImageIndex = CMSImageList.Instance.Diary;
        }

        protected override void OnClick(EventArgs e)
        {
            
            // The wait cursor lives only for this using block, which disposes it even if a call
            // inside throws.
            using (var cursor = new WaitCursor())
            {
                CMSStatus.Instance.Text = "Showing Diary.";
                // The form comes from the static Instance property rather than being built here.
                // It is placed in the desktop MDI parent and maximized before it is shown.
                var form = DiaryForm.Instance;
                form.MdiParent = DesktopMdiParent.Instance.MdiParent;
                form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                form.Show();
                // The client is set as the diary's default info only after Show. BringToFront then
                // raises the window above the other MDI children.
                form.DefaultInfo = this.clientInfoDes;
                form.BringToFront();
            }
            
        }
    }

    internal class CreateAppointmentMenuItem : BaseClientMenuCommand
    {
        public CreateAppointmentMenuItem(IClientInfoDescriptor clientInfoDes)
            : base(clientInfoDes)
        {
            this.Text = CreateAppointmentMenuItem.TITLE;
            this.Enabled = RoleController.Instance.HasPermission("Appointments", new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
            this.ImageIndex = CMSImageList.Instance.Diary;
        }

        /// <summary>
        /// Public, static and writable. The constructor copies whatever value it holds at that
        /// moment into Text.
        /// </summary>
        public static string TITLE = "Add Appointment...";

        protected override void OnClick(EventArgs e)
        {
            try
            {
                // The wait cursor and status text set here are reset in the finally block, whether
                // the editor opens or an exception is caught.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                CMSStatus.Instance.Text = "Adding Appointment.";

                // The new appointment carries the client descriptor as its single attachment.
                var attachments = new System.Collections.Generic.List<IDDInfoDescriptor>();
                attachments.Add(this.clientInfoDes);
                var app = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
                // Only calendars of the logged-on user are offered in the editor, whichever user's
                // default calendar is picked below.
                var calendars = app.GetCalendarsForUser(Authentication.Instance.LoggedOnUser.ID);
                var ctrl = new CalendarUiController();
                var info = new DiaryAppointment();
                // Start and end come from two separate DateTime.Now reads, so an appointment
                // created at 10:00 runs to 10:30.
                info.StartDate = DateTime.Now;
                info.EndDate = DateTime.Now.AddMinutes(30);
                info.Attachments = attachments;
                info.Subject = ctrl.GetDefaultAppointmentSubject(this.clientInfoDes);

                //Get the Default User for subscription.
                var defaultSubscribingUserId = CMS.Config.CMSConfigurationSettings.GetConfigInt("cms.app.default.user", Authentication.Instance.LoggedOnUser.ID);
                // A configured user id of -1 skips calendar selection. Otherwise that user's
                // default calendar is looked up and assigned unless it is also -1. For example,
                // user 7 with default calendar 12 makes the appointment open in calendar 12.
                if (defaultSubscribingUserId != -1)
                {
                    var calendarId = app.GetDefaultCalendarIdForUser(defaultSubscribingUserId);

                    if (calendarId != -1)
                    {
                        info.CalendarId = calendarId;
                    }

                }

                // The editor receives the prefilled appointment and the calendar list, and
                // AppointmentFormMDIHelper decides how it is hosted.
                var form = new AppointmentEditForm(info, calendars);
                AppointmentFormMDIHelper.ShowInMDIContainer(form);
            }
            catch (Exception ex)
            {
                // Any failure while preparing or opening the editor is only logged. The user sees
                // no message, just the status reset below.
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                CMSStatus.Instance.Text = "Ready.";
            }
        }
    }

    internal class CreateReminderMenuItem : BaseClientMenuCommand
    {
        public CreateReminderMenuItem(IClientInfoDescriptor clientInfoDes)
            : base(clientInfoDes)
        {
            this.Text = CreateReminderMenuItem.TITLE;
            this.Enabled = RoleController.Instance.HasPermission("Tasks", new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
            this.ImageIndex = CMSImageList.Instance.Task;
        }

        /// <summary>
        /// Public, static and writable, and read by the constructor for the menu text.
        /// </summary>
        public static string TITLE = "Add Task...";

        protected override void OnClick(EventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                CMSStatus.Instance.Text = "Adding Task.";
                // InfoBase.INVALID_ID is passed as the id of the not-yet-stored reminder. It is
                // given the start of today (StartOfDay, then AsLocalDt) rather than the current
                // time, with Unhandled status and the client descriptor attached.
                var info = new ReminderInfo(InfoBase.INVALID_ID,
                                            this.clientInfoDes.Name,
                                            DateTimeUtil.AsLocalDt(DateTimeUtil.StartOfDay(DateTime.Now)),
                                            string.Empty,
                                            Authentication.Instance.LoggedOnUser,
                                            null,
                                            Business.Reminder.ReminderStatus.Unhandled,
                                            this.clientInfoDes);

                // The wizard opens in New mode with an empty recipient list and blocks until
                // closed.
                var dlg = new ReminderWizard(ReminderWizard.ReminderWizardType.New);
                dlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                dlg.Reminder = info;
                dlg.ToUsers = new System.Collections.Generic.List<Business.User.IUserInfo>();
                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                // Exceptions from building the reminder or running the wizard are logged only.
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                CMSStatus.Instance.Text = "Ready.";
            }
        }
    }

	public class CreateCallLogMenuItem : BaseClientMenuCommand
	{
		public CreateCallLogMenuItem(IClientInfoDescriptor clientInfoDes) : base(clientInfoDes)
		{
			this.Text = CreateCallLogMenuItem.TITLE;
			this.Enabled = RoleController.Instance.HasPermission("CallLogs", new string[] {"CREATE"}, Authentication.Instance.LoggedOnUser.ID);
			this.ImageIndex = CMSImageList.Instance.CreateCallLog;
		}

		public static string TITLE = "Add Call Log...";

		protected override void OnClick(EventArgs e)
		{
			// The status text brackets the modal wizard, so "Ready." is written only once
			// ShowDialog returns.
			CMSStatus.Instance.Text = "Creating Call Log.";
			var dlg = new CallLogWizard(this.clientInfoDes);
			// The call time defaults to now and the recipients to CallLogCreateHelper's default
			// users.
			dlg.When = DateTime.Now;
			dlg.To = CallLogCreateHelper.GetDefaultUsers();
			dlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			dlg.ShowDialog();
			CMSStatus.Instance.Text = "Ready.";
		}
	}
}
