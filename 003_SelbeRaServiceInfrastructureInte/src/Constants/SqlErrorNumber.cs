namespace SelbeRa.Service.Infrastructure.Interface.Constants
{
	/// <summary>
	///     Collection of error numbers
	/// </summary>
	public static class SqlErrorNumber
	{
		/// <summary>
		/// Zero means no SQL error occurred; 208 and 2627 are SQL Server error numbers.
		/// </summary>
		public const int None = 0; //No error, expexted Sql Error
		public const int InvalidObjectName = 208;
		public const int PrimaryKeyDuplicateInsert = 2627;
	}
}
