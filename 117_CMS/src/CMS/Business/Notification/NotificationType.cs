namespace CMS.Business.Notification
	{
	/// <summary>
	/// ALL is 0, beside CREATE, DELETE and UPDATE, and is given as an event type when a listener
	/// registers.
	/// </summary>
	public enum NotificationType { ALL = 0, CREATE = 1, DELETE = 2, UPDATE = 3 }
	}
