namespace CMS.Business.Notification
	{
	/// <summary>
	/// Summary description for INotificationSource.
	/// </summary>
	public interface INotificationSource
		{

		void StartThread();

		bool Ping();

		/// <summary>
		/// Register returns a cookie, and that cookie is the only thing Unregister takes to end the
		/// subscription.
		/// </summary>
		int Register(INotificationSink sink, string eventClass, 
			NotificationType eventType);

		/// <summary>
		/// This overload also takes a Priority, while the shorter overload leaves the priority out.
		/// </summary>
		int Register(INotificationSink sink, string eventClass, 
			NotificationType eventType, Priority ePriority);

		void Unregister(int cookie);

		void Fire(ObjectEventArgs newEvent);
		}	// End of Interface : INotificationSource
	}	// End of Namespace  : CMS.Business.Notification
