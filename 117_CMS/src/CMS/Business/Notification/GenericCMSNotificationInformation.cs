/*
 * Describes a single notification event as a serializable argument object: its class name,
 * notification type, payload object and acting user. The file also provides an iterator over lists
 * of these objects. Constructors that take a NotificationClass turn it into its description string
 * and chain to the string constructor, which maps document entities onto the archive class. The
 * five-argument overloads run that chain first and then set the propagate flag. EventKey and
 * EventID build uppercase identifiers, and EventID adds details specific to the payload.
 */
using System;
using System.Collections;
using System.Text;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Util;

namespace CMS.Business.Notification
{
	[Serializable]
	public class ObjectEventArgs
	{
		protected NotificationType eventType;
		protected object eventObject = null;
		protected string eventClass = null;

		/// <summary>
		/// No constructor assigns timestamp, so it stays Int64.MinValue until its setter is called.
		/// </summary>
		private long timestamp = Int64.MinValue;
		/// <summary>
		/// The parameterless constructor is the only one that leaves userID at Int32.MinValue.
		/// </summary>
		private int userID = Int32.MinValue;
        private bool userPropagate = false;

		public ObjectEventArgs()
		{
		}

		public ObjectEventArgs( string eventClass, 
								NotificationType eventType, 
								object eventObject,
								int userID)
		{
            // Document and document-shortcut entity names are folded into the archive class
            // description. The DOCUMENT comparison ignores case, while the DOCUMENT_SHORTCUT
            // comparison is case-sensitive.
            this.eventClass = string.Compare(eventClass, KnownDataDrivenEntities.DOCUMENT, true) == 0
                                || string.Compare(eventClass , KnownDataDrivenEntities.DOCUMENT_SHORTCUT ) == 0
                                    ? EnumUtil.GetDescription(NotificationClass.ARCHIVE)
                                    :  eventClass;
			this.eventType = eventType;
			this.eventObject = eventObject;
			this.userID = userID;
		}

		public ObjectEventArgs( NotificationClass eventClass, 
								NotificationType eventType, 
								object eventObject,
								int userID)
			:	this( EnumUtil.GetDescription(eventClass), eventType, eventObject, userID)
		{
		}

		public ObjectEventArgs( string eventClass, 
								NotificationType eventType, 
								object eventObject,
								int userID,
                                bool userPropagate )
            : this(eventClass, eventType, eventObject, userID)
		{
			// This runs after the chained constructor, so the archive mapping of eventClass has
			// already been applied.
			this.userPropagate = userPropagate;
		}

		public ObjectEventArgs( NotificationClass eventClass, 
								NotificationType eventType, 
								object eventObject,
								int userID,
                                bool userPropagate )
            : this(eventClass, eventType, eventObject, userID)
		{
			this.userPropagate = userPropagate;
		}

		#region IObjectEventArgs Members

		public string EventClass
		{
			get
			{
				return this.eventClass;
			}
		}

		public NotificationType EventType
		{
			get
			{
				return this.eventType;
			}
		}

		/// <summary>
		/// This should be an IInfo object or null
		/// </summary>
		public object EventObject
		{
			get
			{
				return this.eventObject;
			}
		}

		public int UserID
		{
			get
			{
				return this.userID;
			}
		}

		public long Timestamp
		{
			get { return timestamp; }
			set { timestamp = value; }
		}

		public bool UserPropagate
		{
			get { return this.userPropagate; }
			set { this.userPropagate = value; }
		}

		public string EventKey
		{
			get
			{
                // Uses the same format as EventCacheData.Key, so events can be matched to
                // subscriptions. For example, class "Archive" with type DELETE yields
                // "ARCHIVE:DELETE".
                return ( EventClass + ":" + EventType ).ToUpper();
			}
		}

		public string EventID
		{
			get
			{
				// Appends "ID:Name" directly after the key, with no separator, and only when the
				// payload implements IInfo. Otherwise EventID equals EventKey. For example, ID 5
				// and Name "Doc" give "ARCHIVE:DELETE5:Doc".
				StringBuilder builder = new StringBuilder( EventKey );
				IInfo info = eventObject as IInfo;
				if ( info != null )
				{
					builder.Append( info.ID + ":" + info.Name );
				}
				return builder.ToString();
			}
		}
        #endregion
	}

	#region Iterator
	/// <summary>
	/// This class iterates over a collection of <see cref="ObjectEventArgs"/> objects.
	/// </summary>
	public class ObjectEventArgsIterator : IteratorBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="objects"></param>
		public ObjectEventArgsIterator( ArrayList objects )
			: base( objects ) {}
	}
	#endregion
}
