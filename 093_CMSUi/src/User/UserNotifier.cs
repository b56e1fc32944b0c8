/*
 * Keeps the client's cached logged-on user current by listening for USER notifications. The single
 * instance is created eagerly. Start registers a sink built with the caller's
 * SynchronizationContext and keeps the returned cookie, and Shutdown uses that cookie to
 * unregister.
 */
using System;
using System.Threading;

using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.User
{
	public class UserNotifier
	{
		/// <summary>
		/// The constructor is protected to ensure singleton access.
		/// </summary>
		protected UserNotifier()
		{
			
		}

		/// <summary>
		/// Single instance of this type through which all access must be made.
		/// </summary>
		public static UserNotifier Instance
		{
			get
			{
				return instance;
			}
		}

		private static UserNotifier instance = new UserNotifier();
		/// <summary>
		/// -1 means not registered, so Shutdown before Start makes no call.
		/// </summary>
		int userCookie = -1;

		public class EventSink : UiEventSink
		{
			public EventSink(SynchronizationContext context) : base(context) {}

			public override void OnUiEvent(CMS.Business.Notification.ObjectEventArgs e)
			{
				// Only UPDATE events whose object is exactly UserInfo and whose ID matches the
				// logged-on user replace Authentication's cached user and show a reminder; all
				// others are ignored.
				if (e.EventObject.GetType() != typeof(CMS.Business.User.UserInfo)) return;
                CMS.Business.User.IUserInfo user = e.EventObject as CMS.Business.User.IUserInfo;
                if (user == null) return;
                if (user.ID != Authentication.Instance.LoggedOnUser.ID) return;  

				if (e.EventType != CMS.Business.Notification.NotificationType.UPDATE) return;
			
				Authentication.Instance.LoggedOnUser = user;
				CMS.Ui.Forms.ReminderMessageBox.Show("The User Credentials Have Been Updated");
			}

		}

		public void Start()
		{
			EventSink sink = new EventSink(SynchronizationContext.Current);
			CMS.Business.Notification.INotificationSink iSink = sink;
			userCookie = Util.BusinessAdapter.Instance.Notification.Register(iSink, CMS.Business.Notification.NotificationClass.USER.ToString(), CMS.Business.Notification.NotificationType.ALL);
		}

		public void Shutdown()
		{
			if (userCookie != -1) 
			{
				Util.BusinessAdapter.Instance.Notification.Unregister(userCookie);
			}
		}

	
	}
}
