/*
 * Tool snap-in for internal mail whose title carries the logged-on user's unread count, such as
 * "Internal Mail (3)". The constructor subscribes to internal-email notifications and starts a
 * background thread that fetches the starting count. After that, OnEvent adjusts the count for
 * each event, and both paths rebuild the title and raise NameChanged. The finalizer drops the
 * subscription.
 */
namespace CMS.Ui.Tools
{
	using System;
	using System.Threading;
	using System.Windows.Forms;
	using CMS.Business.Domain;
	using CMS.Business.Notification;
	using CMS.Business.Security.Shared;
	using CMS.Business.Util;
	using CMS.Config;
	using CMS.Ui.Controls.InternalEmail;
	using CMS.Ui.SnapIn;
	using CMS.Ui.Util;
	using CMS.Util;

	public class InternalEmailButton : AToolSnapIn, INotificationSink
	{
		const string IM_TITLE = "Internal Mail";

		private string name = IM_TITLE;
		public override event EventHandler NameChanged;
		/// <summary>
		/// Cookie from Register, needed to unregister; -1 means no subscription.
		/// </summary>
		private int notCookie = -1;
		/// <summary>
		/// Stays -1 until _GetCount replaces it, which overwrites any adjustment an earlier event
		/// made.
		/// </summary>
		private int count = -1;

		#region constructor
		public InternalEmailButton()
		{
			notCookie = BusinessAdapter.Instance.Notification.Register(this, EnumUtil.GetDescription(NotificationClass.INTERNALEMAIL), NotificationType.BOTH_ADD_AND_REMOVE_EVENTS);
			var getCountThread = new Thread(_GetCount);
			getCountThread.Start();
		}

		~InternalEmailButton()
		{
			if (notCookie != -1)
			{		
				try
				{
					BusinessAdapter.Instance.Notification.Unregister(notCookie);
				}
				catch (Exception) {}
			}
		}
		#endregion

		#region IToolSnapIn implementation
	
		public override string Title
		{
			get
			{
				return name;
			}
		}

		public override int Group
		{
			get
			{
				return 1;
			}
		}		

		public override int Importance
		{
			get
			{
				return 1;
			}
		}

		public override string IconName
		{
			get
			{
				return "InternalMail";
			}
		}
		
		public override bool IsSupported(CMS.Business.User.IUserInfo userInfo)
		{
			// The permission name is the same string used as the title prefix.
			return (RoleController.Instance.HasPermission(IM_TITLE,new[] {"READ"},Authentication.Instance.LoggedOnUser.ID) && 
				CMSConfigurationSettings.GetConfigBoolean("cms.internalemail.display",true));
		}

		public override bool Invoke(CMS.Business.User.IUserInfo userInfo, Form mdiParent)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				InternalEmailGridViewer.ShowInstance();

				Cursor.Current = Cursors.Default;
			}
			catch(Exception exc)
			{
				MessageBox.Show("It was not possible to load Internal Emails at this time", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				CMSLogger.Logger.Error(exc);
				return false;
			}			
			return true;
		}
		#endregion

		#region INotificationSink  Members

		public void OnEvent(ObjectEventArgs newEvent)
		{
			if (newEvent == null)
			{
				return;
			}

			if (newEvent.EventType == NotificationType.CREATE)
			{
				return;
			}

			try
			{
				//only interested in events pertaining to the logged on user
				if (newEvent.UserID != Authentication.Instance.LoggedOnUser.ID)
				{
					return;
				}

				// DELETE lowers the count and any other non-CREATE event raises it. From 2, one
				// DELETE gives 1 and "Internal Mail (1)"; a second gives 0 and plain "Internal
				// Mail".
				count += (newEvent.EventType == NotificationType.DELETE) ? -1 : 1;
				name = (count > 0) ? $"{IM_TITLE} ({count})" : IM_TITLE;

				NameChanged?.Invoke(this, new NewNameEventArgs(name));
			}
			catch (Exception) {}
		}

		#endregion

		#region private methods

		/// <summary>
		/// Runs on the thread started in the constructor, which passes no state.
		/// </summary>
		private void _GetCount(object state)
		{
			count = BusinessAdapter.Instance.InternalEmail.GetUnreadCount(Authentication.Instance.LoggedOnUser.ID);
			name = (count > 0) ? $"{IM_TITLE} ({count})" : IM_TITLE;

			// Raised on this worker thread, or on whichever thread delivered an event, so handlers
			// that touch controls must marshal to the UI thread.
			NameChanged?.Invoke(this, new NewNameEventArgs(name));
		}
		#endregion
	}
}
