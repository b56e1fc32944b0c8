/*
 * Records one notification subscription: the event class, the notification type, the receiving
 * sink, a cookie and a priority. Key joins the class and the type into an uppercase lookup string.
 */
using System;

namespace CMS.Business.Notification
{
    /// <summary>
    /// Cache data for tracking the accessed events
    /// </summary>
	public class EventCacheData
	{
		public EventCacheData(){}
		public string eventClass;
		public NotificationType eventType;
        /// <summary>
        /// Key is rebuilt on every read, so changing eventClass or eventType later changes it. For
        /// example, "Archive" with DELETE gives "ARCHIVE:DELETE".
        /// </summary>
        public string Key { get { return ( eventClass + ":" + eventType ).ToUpper(); } }
		public int cookie       = 0;
		public INotificationSink sink     = null;
        public Priority priority = Priority.Normal;

		/// <summary>
		/// Sets priority to Priority.Normal by chaining to the five-argument constructor.
		/// </summary>
		public EventCacheData(  string eventClass, 
								NotificationType eventType,
								INotificationSink sink,
							    int cookie)
            : this(eventClass, eventType, sink, cookie, Priority.Normal)
		{
		}
		
        public EventCacheData(  string eventClass,
								NotificationType eventType,
								INotificationSink sink,
								int cookie, Priority priority)
		{
            this.eventClass = eventClass;
			this.eventType  = eventType;
			this.sink		= sink;
			this.cookie		= cookie;
            this.priority   = priority;
        }
	}
}
