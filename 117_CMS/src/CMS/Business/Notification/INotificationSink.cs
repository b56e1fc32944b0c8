namespace CMS.Business.Notification
	{
	public interface INotificationSink
		{
		/// <summary>
		/// OnEvent is the single callback through which a source hands each fired event to a
		/// registered sink.
		/// </summary>
		void OnEvent(ObjectEventArgs newEvent);

		}	// end of Interface : INotificationSink
	}	// end of Namespace  : CMS.Business.Notification
