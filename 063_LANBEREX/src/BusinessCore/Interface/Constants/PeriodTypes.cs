namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Constants to specify the type of reporting periods supported by the underlying infrastructure
	/// </summary>
	public class PeriodTypes
	{
		/// <summary>
		/// Annual reporting period
		/// </summary>
		public const string Annual = @"Annual";

		/// <summary>
		/// Monthly reporting period
		/// </summary>
		public const string Monthly = @"Monthly";
	}
}
