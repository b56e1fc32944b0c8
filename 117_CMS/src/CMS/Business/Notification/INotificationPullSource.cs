namespace CMS.Business.Notification
	{
	/// <summary>
	/// Summary description for INotificationPullSource.
	/// </summary>
	public interface INotificationPullSource : INotificationSource 
		{
		/// <summary>
		/// PullPurgeInterval is a long held next to Pull, and Pull takes the event class names to
		/// return.
		/// </summary>
		long PullPurgeInterval{ get; }

		ObjectEventArgsIterator Pull(string[] classes);
		}	// End of Interface : INotificationPullSource
	}	// End of Namespace  : CMS.Business.Notification
