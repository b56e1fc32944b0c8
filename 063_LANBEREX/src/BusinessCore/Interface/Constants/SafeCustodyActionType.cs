using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Safe Custodies types supported
	/// </summary>
	public class SafeCustodyActionType
	{
		/// <summary>
		/// Created
		/// </summary>
		[EnumInfo("Created")]
		public const string Created = "Created";
		/// <summary>
		/// Modified
		/// </summary>
		[EnumInfo("Modified")]
		public const string Modified = "Modified";
		/// <summary>
		/// Checked In
		/// </summary>
		[EnumInfo("Checked In")]
		public const string CheckedIn = "CheckedIn";
		/// <summary>
		/// Checked Out
		/// </summary>
		[EnumInfo("Checked Out")]
		public const string CheckedOut = "CheckedOut";
		/// <summary>
		/// Dispatched
		/// </summary>
		[EnumInfo("Dispatched")]
		public const string Dispatched = "Dispatched";
		/// <summary>
		/// Deleted
		/// </summary>
		[EnumInfo("Deleted")]
		public const string Deleted = "Deleted";
	}

	/// <summary>
	/// Returns a string natural key for a EnumInfo object
	/// </summary>
	public class SafeCustodyActionTypeInfo : EnumInfo
	{
		/// <summary>
		/// Returns the string natural key for the EnumInfo instance
		/// </summary>
		public string Value
		{
			// The natural key is the constant string, such as "CheckedIn". The EnumInfo text, such
			// as "Checked In", is for display.
			get { return (string) InternalValue; }
		}
	}
}
