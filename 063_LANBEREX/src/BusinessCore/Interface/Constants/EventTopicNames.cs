namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// String Constants to provide string values for event topic names
	/// </summary>
	public class EventTopicNames
	{
		/// <summary>
		/// Raised on each happening of a task reminder that is due.
		/// </summary>
		public const string TaskReminderDue = "event://BusinessCore/TaskReminderDue";

		/// <summary>
		/// Raised when a task is completing, i.e. after it's marked completed in the database but before it has been committed.
		/// </summary>
		public const string TaskCompleting = "event://BusinessCore/TaskCompleting";

		/// <summary>
		/// Raised when a task has been completed, i.e. after it's marked completed in the database and it has been committed..
		/// </summary>
		public const string TaskCompleted = "event://BusinessCore/TaskCompleted";

		/// <summary>
		/// Raised when a matter creation or change is committing
		/// </summary>
		public const string MatterCommitting = "event://LANBEREX.BusinessCore/MatterStatusChanging";

		/// <summary>
		/// Raised when a matter creation or change is committed
		/// </summary>
		public const string MatterCommitted = "event://LANBEREX.BusinessCore/MatterCommitted";

		/// <summary>
		/// Raised after an ACL change on a matter
		/// </summary>
		public const string MatterACLCommitted = "event://LANBEREX.BusinessCore/MatterACLCommitted";
		
		/// <summary>
		/// Raised after an ACL change on a client
		/// </summary>
		public const string ClientACLCommitted = "event://LANBEREX.BusinessCore/ClientACLCommitted";

		/// <summary>
		/// Raised when a matter is being merged
		/// </summary>
		public const string MatterMerging = "event://LANBEREX.BusinessCore/MatterMerging";
		
		/// <summary>
		/// Raised when a matter email notification are being sent
		/// </summary>
		public const string MatterNotificationCommitted = "event://LANBEREX.BusinessCore/MatterNotificationCommitted";

		/// <summary>
		/// Raised when a client creation or change is committing
		/// </summary>
		public const string ClientCommitting = "event://LANBEREX.BusinessCore/ClientCommitting";

		/// <summary>
		/// Raised when a client creation or change is committed
		/// </summary>
		public const string ClientCommitted = "event://LANBEREX.BusinessCore/ClientCommitted";

		/// <summary>
		/// Raised when a property list is committed
		/// </summary>
		public const string PropertiesCommitted = "event://LANBEREX.BusinessCore/PropertiesCommitted";

		/// <summary>
		/// Raised when an entity or organisation is committing
		/// </summary>
		public const string EntityCommitting = "event://LANBEREX.BusinessCore/EntityCommitting";
		
		/// <summary>
		/// Raised when an entity or organisation is committed
		/// </summary>
		public const string EntityCommitted = "event://LANBEREX.BusinessCore/EntityCommitted";
		
		/// <summary>
		/// Raised when an employee is changed
		/// </summary>
		public const string EmployeeCommitted = "event://LANBEREX.BusinessCore/EmployeeCommitted";

		/// <summary>
		/// Raised after divisions committed in business settings
		/// </summary>
		public const string DivisionsCommitted = "event://Bd.BusinessCore/DivisionsCommitted";
	}
}
