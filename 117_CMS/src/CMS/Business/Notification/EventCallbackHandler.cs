using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using CMS.Business.Util;

namespace CMS.Business.Notification
{
    /// <summary>
    /// Handles the fireing of events to the callback objects
    /// </summary>
	public class EventCallbackHandler
	{
		private List<EventCacheData> callback = new List<EventCacheData>();

		public EventCallbackHandler()
		{
		}

		public void AddCallBack( EventCacheData callback )
		{
            // The list is re-sorted after every add, so lower priorities always come first.
            lock( this.callback )
            {
                this.callback.Add( callback );
                this.callback.Sort( new EvenCacheDataComparer() );
            }
		}

		public void RemoveCallBack( EventCacheData callback )
		{
            lock( this.callback )
            {
                this.callback.Remove( callback );
            }
		}

        #region OnEvent
		public void Fire( ObjectEventArgs newEvent )
		{

			// Returns early when there are no registrations, which skips the snapshot and task
			// work below.
			if ( this.Empty() )
				return;

			try
			{					
				ArrayList badSinks = new ArrayList();

				if (CMSLogger.Logger.IsDebugEnabled)
				{
					CMSLogger.Logger.Debug("    Firing to " + this.callback.Count + " callbacks");
				}
				
                long t = DateTime.Now.Ticks;

                ConcurrentBag< EventCacheData > tempCallback = null;

                lock( callback )
                {
                    // Takes a snapshot under the lock, so registrations added or removed during
                    // dispatch do not affect this event.
                    tempCallback = new ConcurrentBag<EventCacheData>( callback.ToArray() );
                }

                // Dispatch runs on a background task and Fire does not wait for it, so the timing
                // logged below covers only the start of the task.
                System.Threading.Tasks.Task.Factory.StartNew( () => Parallel.ForEach( tempCallback, delegate( EventCacheData eventData )
                {
				    try
				    {
						// Sinks run in parallel, so their order is not guaranteed despite the
						// priority sort.
						eventData.sink.OnEvent( newEvent );
				    }
				    catch (Exception err)
				    {
                        //This "sink" is bad for consumption.  Remove this sink from the mix.
				        badSinks.Add(eventData);
						CMSLogger.Logger.Error( "Firing Event", err );
				    }
                } ) );

                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.DebugFormat("    {0} to dispatch", new TimeSpan(DateTime.Now.Ticks - t));
                }
				
                // This loop may run before the task has added any failed sinks, and the removal
                // happens outside the lock.
                foreach ( EventCacheData x in badSinks )
                {
                    this.callback.Remove( x );
                }
            }
			catch (Exception)
			{
			}
        }
        #endregion

        #region Queries
        /// <summary>
		/// Checks to see if there are any callback objects registered with this object
		/// </summary>
		/// <returns>Whether there are any callback objects</returns>
        public bool Empty()
		{
            lock( callback )
            {
                // The list is read under the same lock that guards changes to it.
                return callback.Count == 0 || callback.Count == 0;
            }
		}
        #endregion
	}

	/// <summary>
	/// Helper comparer class for sorting the events (so that all "best effort")
	/// events come last
	/// </summary>
    public class EvenCacheDataComparer : IComparer<EventCacheData>
	{
        #region IComparer Members

        /// <summary>
        /// Sorts by ascending priority value; items of equal priority may be reordered, since
        /// List.Sort is not stable.
        /// </summary>
        public int Compare(EventCacheData x, EventCacheData y)
	    {
            if (x.priority < y.priority)
            {
                return -1;
            }

            if (x.priority > y.priority)
            {
                return 1;
            }

            return 0;
        }

		#endregion
    }
}
