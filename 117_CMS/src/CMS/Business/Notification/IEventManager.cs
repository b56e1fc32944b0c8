/*
 * Event hub: fires events, pulls queued events by class name, and adds or removes sinks. Add
 * returns an int that Remove then takes back by ref.
 */
using System.Collections;

namespace CMS.Business.Notification
	{
	public interface IEventManager
		{
		long PullPurgeInterval{ get; }

		void Fire(ObjectEventArgs newEvent);

		ArrayList Pull(string[] classes);

		int Add(ref INotificationSink sink, ref string eventClass, 
			ref NotificationType eventType);

		void Remove(ref int cookie);

		void Shutdown();
		}
	}
