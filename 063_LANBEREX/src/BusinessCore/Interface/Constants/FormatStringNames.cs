namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Strings to define the names of the format strings
	/// </summary>
	public class FormatStringNames
	{
		/// <summary>
		/// Format string for displaying NaturalPerson names to a user.
		/// </summary>
		public const string DisplayFullName = "BusinessCore.FormatStringNames.DisplayFullName";

		/// <summary>
		/// Format string for printing NaturalPerson names to documents.
		/// </summary>
		public const string PrintFullName = "BusinessCore.FormatStringNames.PrintFullName";
	}
}
