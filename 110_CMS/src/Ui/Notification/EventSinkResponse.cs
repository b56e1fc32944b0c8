/*
 * Singleton that delivers locally raised events to the notification sink. The sink is taken lazily
 * from the notification session, whose NotificationSessionProxy also implements the sink
 * interface, and each Respond call hands the event straight to its OnEvent.
 */
using CMS.Business;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Ui.User;
using System.Runtime.Remoting.Messaging;

namespace CMS.Ui.Notification
{
	public class EventSinkResponse
	{
		public static EventSinkResponse Instance
		{
			get {
				return instance;
			}
		}

		private INotificationSink eventSink = null;
		public INotificationSink EventSink
		{
			get
			{
				if (eventSink == null)
				{
					eventSink = NotificationMgmtSessionSingleton.Session as INotificationSink;
				}

				return eventSink;
			}
			set {
				eventSink = value;
			}
		}

		public EventSinkResponse()
		{
		}

		public void Respond(LocalObjectEventArgs e)
		{
			EventSink.OnEvent(e);
		}

		private static EventSinkResponse instance = new EventSinkResponse();
	}
}
