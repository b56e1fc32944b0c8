/*
 * Singleton that shows a taskbar alert for reminders sent to the logged-on user by someone else
 * and due today or later. Start registers an EventSink for reminder update notifications and
 * stores the returned cookie, which Shutdown needs to unregister. Clicking the alert calls
 * ThreadSafeShowTask, which opens the reminder in a modify wizard inside the MDI parent.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CMS.Config;
using CMS.Business.Reminder;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Business.Util;

namespace CMS.Ui.Diary
{
	/// <summary>
	/// TaskNotifier
	/// </summary>
	public class TaskNotifier
	{
		public static TaskNotifier Instance
		{
			get { return instance; }
		}
		private static TaskNotifier instance = new TaskNotifier();

		private class EventSink : UiEventSink
		{
			protected delegate void ThreadSafeMethod(object[] args);

			private bool Showing
			{
				get { return isShowing; }
				set { isShowing = value; }
			}
			private bool isShowing = false;

			public EventSink(SynchronizationContext context) : base(context) {}

			public override void OnUiEvent(ObjectEventArgs e)
			{
				ReminderInfo reminder = e.EventObject as ReminderInfo;
				if(reminder == null) return;
				try
				{
                    // Skips reminders addressed to another user and any reminder the logged-on
                    // user sent, even to themselves.
                    if ((reminder.ToUser.ID != CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID) ||
                        (reminder.FromUser.ID == CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID))
					{
						// This notification is not for us
						return;
					}

					// Compares dates only, so a reminder due earlier today still shows while one
					// due yesterday does not.
					if (DateTimeUtil.StartOfDay(reminder.When) >= DateTimeUtil.StartOfDay(DateTime.Now))
					{
						string titleText = TaskbarNotifyController.FormatTitleMessage(CMS.Business.Domain.DomainManager.Instance.Domain, "Task Notification", reminder.Subject);
						// The reminder comes back to ThreadSafeShowTask as the only element of
						// args when the alert is clicked.
						TaskbarNotifyController.DisplayMessage(	titleText, "Click here to view", reminder, ThreadSafeShowTask );
					}
				
				}
				catch (Exception ex)
				{
					// Errors are logged and not rethrown, so they never leave the sink.
					CMSLogger.Logger.Error(ex);
				}
			}

			protected void ThreadSafeShowTask(object[] args)
			{
				// Any args other than exactly one ReminderInfo are ignored.
				ReminderInfo reminder = (args.Length == 1 && args[0] is ReminderInfo) ? args[0] as ReminderInfo : null;

				if(reminder == null) return;

                Reminder.Wizards.ReminderWizard wizard = new CMS.Ui.Reminder.Wizards.ReminderWizard(CMS.Ui.Reminder.Wizards.ReminderWizard.ReminderWizardType.Modify);
                wizard.Reminder = reminder;
                wizard.MdiParent = Desktop.DesktopMdiParent.Instance.MdiParent;
                wizard.StartPosition = FormStartPosition.CenterParent;

                wizard.Show();
			}
		}

		protected TaskNotifier() {}

		public void Start()
		{
			// The sink receives the synchronization context of the thread that calls Start.
			cookie = Ui.Util.BusinessAdapter.Instance.Notification.Register(new EventSink(SynchronizationContext.Current), NotificationClass.REMINDER.ToString(), NotificationType.UPDATE);
		}

		public void Shutdown()
		{
			// A cookie of -1 means Start has not registered a sink.
			if (cookie != -1)
			{
				CMS.Ui.Util.BusinessAdapter.Instance.Notification.Unregister(cookie);
			}
		}

		private int cookie = -1;
	}
}
