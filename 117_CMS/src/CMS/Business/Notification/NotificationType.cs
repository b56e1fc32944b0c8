namespace CMS.Business.Notification
	{
	/// <summary>
	/// ALL is 0, beside CREATE, DELETE and UPDATE, and is given as an event type when a listener
	/// registers. None (no type filter) and SENT_TO_UI (every event sent to the client) are the
	/// names the client's listeners give ALL (STANDARD too). A logged-on user's session comes as
	/// USER_LOGON (CREATE) and goes as USER_LOGOFF (DELETE); a document checked out is an UPDATE
	/// (OBJECT_CHECKEDOUT).
	/// </summary>
	public enum NotificationType { ALL = 0, CREATE = 1, DELETE = 2, UPDATE = 3, None = ALL, SENT_TO_UI = ALL, Assign = 4, Regular = ALL, BOTH_ADD_AND_REMOVE_EVENTS = ALL, REFRESH = UPDATE, Unknown = ALL, Undefined = ALL, Info = ALL, NOTYPE = ALL, AttentionChange = UPDATE, STANDARD = ALL, Upgraded = UPDATE, USER_LOGON = CREATE, USER_LOGOFF = DELETE, OBJECT_CHECKEDOUT = UPDATE, EventNotification = ALL, CmsSystem = ALL, NOTIFY_SELF = ALL, RESETOBJECT = UPDATE, INSTANTIATE = CREATE, Action = UPDATE, LOCAL_OBJECT_CREATED = CREATE, LOCAL_OBJECT_IMPORTED = CREATE, LOCAL_OBJECT_DELETED = DELETE }
	}
