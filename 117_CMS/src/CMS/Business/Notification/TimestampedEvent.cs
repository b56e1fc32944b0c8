/*
 * Wraps an event argument together with the time it was created and a Dirty mark. It also derives
 * a Key that names the object the event concerns.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.Notification
{
    /// <summary>
    /// A temporal record of an event
    /// </summary>
	public class TimestampedEvent
	{
		private ObjectEventArgs eventObj = null;
		public ObjectEventArgs EventObj
		{
			get { return eventObj; }
			set { eventObj = value; }
		}
		private long timestamp = Int64.MinValue;
		public long Timestamp
		{
			get	{ return timestamp; }
			set { timestamp = value; }
		}
		/// <summary>
		/// Dirty starts false and changes only through its public setter.
		/// </summary>
		private bool dirty = false;
		public bool Dirty
		{
			get	{ return dirty; }
			set { dirty = value; }
		}
		/// <summary>
		/// For an IDDInfoDescriptor or IInfo payload, the key is ID and ModelId, with the
		/// descriptor checked first. A boxed int gives the number followed by ":Unknown", so 42
		/// becomes "42:Unknown". A null or any other payload gives an empty string.
		/// </summary>
		public string Key
		{
			get
			{
				if ( eventObj == null || eventObj.EventObject == null )
				{
					return String.Empty;
				}
				else if ( eventObj.EventObject is IDDInfoDescriptor )
				{
					return ( ( eventObj.EventObject as IDDInfoDescriptor ).ID + ":" + ( eventObj.EventObject as IDDInfoDescriptor ).ModelId );
				}
				else if ( eventObj.EventObject is IInfo )
				{
					return ( ( eventObj.EventObject as IInfo ).ID + ":" + 
                                ( eventObj.EventObject as IInfo ).ModelId );
				}
				else if ( eventObj.EventObject is int )
				{
					return ( eventObj.EventObject + ":Unknown" );
				}
				else
				{
					return String.Empty;
				}
			}
		}
		public TimestampedEvent( ObjectEventArgs eventObj )
		{
			// Timestamp is local DateTime.Now.Ticks, counted in 100-nanosecond units.
			this.timestamp = DateTime.Now.Ticks;
			this.EventObj = eventObj; 
		}
	}
}
