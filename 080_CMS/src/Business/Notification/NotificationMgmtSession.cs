/*
 * Stamps each event with a sequence number and hands it to a pull-based event manager, which
 * clients poll by event class. ComponentStartupPhase1 installs PullEventManager.Instance and must
 * run before Fire or PullPurgeInterval. Register always returns -1, and Unregister and StartThread
 * do nothing.
 */
using System;
using System.Collections;
using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.Notification
{
	/// <summary>
	/// Summary description for NotificationSession.
	/// </summary>
	public class NotificationMgmtSession :
				  AMgmtSession,
				  INotificationSource,
				  INotificationPullSource
	{
		public long PullPurgeInterval
		{
			// Reads from the event manager, so it needs startup to have set one.
			get { return eventManager.PullPurgeInterval; }
		}

		IEventManager eventManager = null;

		/// <summary>
		/// Sequence number for fired events, advanced only inside the writer lock.
		/// </summary>
		long timestamp = 0;

		public NotificationMgmtSession() : base()
		{
		}

		public override string Name
		{
			get
			{
				return "NotificationMgmtSession";
			}
		}

		//---------------------------- ASession Interface --------------------
		public override bool ComponentStartupPhase1()
		{
			string username = "Event notifications have been configured to work with a pull event manager.";
			CMSLogger.Logger.Info(username);
			eventManager = PullEventManager.Instance;

			return true;
		}

		public override bool ComponentShutdown()
		{
			if (eventManager != null)
				eventManager.Shutdown();

			// Shuts down the proxy singleton only when its instance is the concrete
			// PullNotificationSessionProxy type.
			if (PullNotificationSessionProxy.Instance is PullNotificationSessionProxy)
				(PullNotificationSessionProxy.Instance as PullNotificationSessionProxy).Shutdown();

			return base.ComponentShutdown();
		}

		//---------------------------- INotificationSource Interface ---------
		public int Register(INotificationSink sink, string eventClass, NotificationType eventType)
		{
			return Register(sink, eventClass, eventType, Priority.Normal);
		}

		public int Register(INotificationSink sink, string eventClass, NotificationType eventType, Priority priority)
		{
			return -1;
		}

		public void Unregister(int cookie)
		{
		}

		public void Fire(ObjectEventArgs newEvent)
		{
			// A null event or event object is logged and dropped, not thrown.
			if (newEvent == null || newEvent.EventObject == null)
			{
				CMSLogger.Logger.Error("Event object must be valid.");
			}
			else
			{
				try
				{
					// Enter the mutex.
					_readWriteLock.AcquireWriterLock(360000);

					// Update the timestamp...
					newEvent.Timestamp = timestamp++;

					// Events are stamped 0, 1, 2 and so on. When the counter reaches long.MaxValue
					// it wraps to 0, so long.MaxValue itself is never assigned.
					if (timestamp == long.MaxValue)
						timestamp = 0;

					// Exceptions from the event manager are logged and not passed to the caller.
					eventManager.Fire(newEvent);

				}
				catch (Exception e)
				{
					CMSLogger.Logger.Error(e);
				}
				finally
				{
					// Release the Mutex.
					_readWriteLock.ReleaseWriterLock();
				}
			}
		}

		//---------------------------- INotificationPullSource Interface -----
		public ObjectEventArgsIterator Pull(string[] classes)
		{
			// Before startup sets a manager, pulling returns an empty iterator.
			if (eventManager == null)
				return new ObjectEventArgsIterator(new ArrayList());
			else
				return new ObjectEventArgsIterator(eventManager.Pull(classes));
		}
		#region INotificationSource Members


		public void StartThread()
		{
		}

		#endregion
	}
}
