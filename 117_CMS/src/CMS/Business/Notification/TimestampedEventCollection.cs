using System;
using System.Collections;
using System.Collections.Concurrent;

namespace CMS.Business.Notification
{
    /// <summary>
    /// Cache of events during the collection window.  This is invoked when the "Pull" model
    /// is in affect where events are cached until the UI needs to pull the changes.
    /// </summary>
	public class TimestampedEventCollection
	{
        /// <summary>
        /// The event itself is the dictionary key, so each instance is stored once and the value
        /// holds its timestamp.
        /// </summary>
        private ConcurrentDictionary< TimestampedEvent, long > timestampedEvents = null;

		private string notifyClass = String.Empty;

		public TimestampedEventCollection( string notifyClass )
		{
			this.notifyClass = notifyClass;
            timestampedEvents = new ConcurrentDictionary< TimestampedEvent, long >();
		}

		public string NotifyClass
		{
			get { return notifyClass; }
		}

		public int Count
		{
			get { return timestampedEvents.Count; }
		}

		public ArrayList Values
		{
			get
            {
                // The result is a snapshot sorted by timestamp, oldest first.
                ArrayList values = new ArrayList( timestampedEvents.Count );

                foreach ( TimestampedEvent timestampedEvent in timestampedEvents.Keys )
                {
                    values.Add( timestampedEvent );
                }
                
				values.Sort( new TimestampedEventComparer() );
				return values;
			}
		}

        public void Add(TimestampedEvent timestampedEvent)
        { 
            if (timestampedEvent == null)
            {
                return;
            }

            //Add it to the list.  Existing values will be overriden
            timestampedEvents[ timestampedEvent ] = timestampedEvent.Timestamp;
        }

		/// <summary>
		/// An event is removed on the second purge pass after it was added: the first pass marks it
		/// dirty, the next removes it. The timestamp argument is not used.
		/// </summary>
		public int Purge( long beforeTimestamp )
		{
            ArrayList eventsToPurge = new ArrayList();

            foreach (TimestampedEvent timestampedEvent in timestampedEvents.Keys)
			{
				if (timestampedEvent == null)
				{
					continue;
				}
				else if ( timestampedEvent.Dirty )
				{
					eventsToPurge.Add( timestampedEvent );
				}
				else
				{
					timestampedEvent.Dirty = true;
				}
			}

			//Purge any dirty collection
			foreach( TimestampedEvent evt in eventsToPurge )
			{
                long nulliFy = 0;
                // TryRemove does nothing if another thread has already removed the event.
                timestampedEvents.TryRemove( evt, out nulliFy );
			}
			return eventsToPurge.Count;
		}
	}
}
