using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Business.Notification
{
    /// <summary>
    /// Pull based manager of events.  As UI components open up in CMS, they
    /// listen for the notifications, that way they can receive the "snap-shot"
    /// of what events may have occurred that they need to act upon.
    /// 
    /// The UI component pulls the events in with regularity, usually at  real-timeish
    /// basis.
    /// </summary>
	public class PullEventManager : IEventManager
	{
		/// <summary>
		/// Singleton instance
		/// </summary>
        static IEventManager instance = new PullEventManager();
        public static IEventManager Instance {get { return instance; }}
        
		private ConcurrentDictionary< string, TimestampedEventCollection > activeNotifications = null;
	    private TimeSpan subtract = TimeSpan.Zero;
        private Thread purgeThread = null;
        private ArrayList emptyList = new ArrayList( 0 );
        private bool keepAlive = true;
		private PullEventManager()
		{
            // Event classes are matched without regard to case.
            activeNotifications = new ConcurrentDictionary< string, TimestampedEventCollection >( StringComparer.OrdinalIgnoreCase );
            // The purge interval is read from configuration in milliseconds and defaults to 60000
            // (one minute).
            this.subtract = new TimeSpan( 0, 0, 0, 0, CMSConfigurationSettings.GetConfigInt("cms.event.purge.interval", 60000) );
            ThreadStart run = new ThreadStart(OnPurge);
            this.purgeThread = new Thread(run);
            this.purgeThread.IsBackground = true;
            this.purgeThread.Start();
		}

        /// <summary>
        /// The interval in which to purge events that are no longer used.
        /// </summary>
        public long PullPurgeInterval
        {
            get { return Convert.ToInt64( this.subtract.TotalMilliseconds ); }
        }

        /// <summary>
        /// The event loop purge, executed at a configurable interval.
        /// </summary>
        private void OnPurge()
        {
            // Falls back to one minute if the configured span does not fit in an int.
            int interval = 60000;
            try
            {
                interval = Convert.ToInt32( this.subtract.TotalMilliseconds );
            }
            catch( Exception )
            {
            }
            // Shutdown clears keepAlive, but the loop notices only after its current sleep ends.
            while( keepAlive )
            {
                try
                {
                    Thread.Sleep( interval );
                    DateTime dateTime = DateTime.Now;

                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        CMSLogger.Logger.DebugFormat("Purging the Pull Event Manager at {0}", dateTime.ToString("F"));
                    }
                    // Ticks are 100 ns units while the interval is in milliseconds; the
                    // collection's Purge ignores this value anyway.
                    this.Purge( dateTime.Ticks - interval );
                }
                catch (Exception err)
                {
                    CMSLogger.Logger.Error("PROBLEM PURGING EVENTS: " + err.ToString());
                }
            }
        }

        /// <summary>
        /// Fires the event to the notification mechanism - which is a pull-based mechanism for this manager.
        /// </summary>
        /// <param name="eventObj">The event to fire</param>
        public void Fire( ObjectEventArgs eventObj )
		{
            try
            {
                // GetOrAdd creates the collection for a new event class; the one constructed but
                // not used is simply discarded.
                activeNotifications.GetOrAdd( eventObj.EventClass, new TimestampedEventCollection( eventObj.EventClass ) ).Add( new TimestampedEvent( eventObj ) ); ;
            }
            catch ( Exception err )
            {
                CMSLogger.Logger.Error( err );
            }
        }
		
        #region IEventManager Members

        /// <summary>
        /// Sinks do not register in the pull model, so Add always returns 0 and Remove does
        /// nothing.
        /// </summary>
        public int Add(ref INotificationSink sink, ref string eventClass, ref NotificationType eventType)
        {
            return 0;
        }

        public void Remove(ref int cookie)
        { 
        }

        public void Shutdown()
        {
             keepAlive = false;
        }
        #endregion

        /// <summary>
        /// Pulls the events from the cache manager.
        /// </summary>
        /// <param name="classes">The event classes to pull into the system</param>
        /// <returns>The events satisfying the classes</returns>
        public ArrayList Pull( string[] classes )
        {
            ArrayList list = new ArrayList();
            foreach ( String eventClass in classes )
            {
                // Each requested class contributes only the newest event per object key.
                list.AddRange( this.CurrentTimestampedEvents( eventClass ) );
            }

            // Events from several classes are merged and ordered by timestamp, oldest first.
            list.Sort( new TimestampedEventComparer() );

            return ToEventCollection( list );
        }
        
        private ArrayList CurrentTimestampedEvents( string notifyClass )
        {
            try
            {
                // An unknown class yields the shared empty list, which callers must not change.
                ArrayList allValues = this.activeNotifications.ContainsKey( notifyClass ) ?
                    this.activeNotifications[ notifyClass ].Values : this.emptyList;

                if ( allValues.Count == 0 )
                {
                    return allValues;
                }
                Dictionary< string, TimestampedEvent > tmp = new Dictionary< string, TimestampedEvent >( StringComparer.OrdinalIgnoreCase );
                foreach( TimestampedEvent t in allValues )
                {
                    string key = t.Key;
                    // The newest event per key wins, but a DELETE always replaces the held entry
                    // so deletions are not hidden.
                    if ( !tmp.ContainsKey( key ) 
                            || ( tmp[ key ].Timestamp < t.Timestamp ) 
                            || t.EventObj.EventType == NotificationType.DELETE )
                    {
                        tmp[ t.Key ] = t;
                    }
                }

				return new ArrayList( tmp.Values );
            }
            catch ( Exception err )
            {
                CMSLogger.Logger.Error( err );
                return this.emptyList;
            }
        }
        
        private ArrayList ToEventCollection( ArrayList timestampedCollection )
        {
            if ( timestampedCollection == null || timestampedCollection.Count == 0 )
            {
                return this.emptyList;
            }
            ArrayList list = new ArrayList( timestampedCollection.Count );
            foreach( TimestampedEvent evt in timestampedCollection )
            {
                list.Add( evt.EventObj );
            }

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("    {0} events were detected", list.Count);
            }

            return list;
        }

        /// <summary>
		/// Purges all events before the specified timestamp.
		/// </summary>
		/// <param name="beforeTimestamp">The timestamp</param>
		private void Purge( long beforeTimestamp )
		{
            try
            {
                // Purges a copy of the collection list in parallel, so classes added during the
                // pass wait until the next one.
                Parallel.ForEach( new List< TimestampedEventCollection >( activeNotifications.Values ), delegate ( TimestampedEventCollection collection )
                {
                    collection.Purge( beforeTimestamp );
                } );
            }
            catch( Exception err )
            {
                CMSLogger.Logger.Error( err );
            }
		}
	}
}
