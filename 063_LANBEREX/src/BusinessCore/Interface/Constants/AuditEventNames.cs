using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Constants used to specify the names of audit events.
	/// </summary>
	public class AuditEventNames
	{
		/// <summary>
		/// Matter changed.
		/// </summary>
		[EnumInfo("Matter Changed")]
		public const string MatterChanged = "BusinessCore.MatterChanged";
		/// <summary>
		/// The event names all use the "BusinessCore." prefix. Changing a value changes the name
		/// recorded for later audit entries.
		/// </summary>
		[EnumInfo("Client Changed")]
		public const string ClientChanged = "BusinessCore.ClientChanged";
		[EnumInfo("Transaction Changed")]
		public const string TransactionChanged = "BusinessCore.TransactionChanged";
		[EnumInfo("WorkItemEntry Changed")]
		public const string WorkItemEntryChanged = "BusinessCore.WorkItemEntryChanged";
	}
}
