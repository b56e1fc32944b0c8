/*
 * Declares the named texts for labels, separators, errors and a time format as static read-only
 * fields that only code in this assembly can read. No initializer or static constructor assigns
 * them, so each holds null. Because they are readonly, only a static constructor of this class
 * could ever set them.
 */
namespace BribeDor
{
	/// <summary>
	/// The texts of Page were not shipped: they are declared here with no text.
	/// </summary>
	internal static class Strings
	{
		/// <summary>
		/// Every caller gets null from these fields: concatenating one adds no text, while passing
		/// one as the format to string.Format throws ArgumentNullException.
		/// </summary>
		public static readonly string ColumnSectionSeparator;
		public static readonly string ColumnsBottomError;
		public static readonly string ColumnsEnd;
		public static readonly string ColumnsStart;
		public static readonly string ColumnsTopError;
		public static readonly string CreateColumnsError;
		public static readonly string MergeColumnsError;
		public static readonly string MergeRowsError;
		public static readonly string MergeSmallRowsError;
		public static readonly string NormalizeColumnsError;
		public static readonly string ObsoleteColumnsEnd;
		public static readonly string ObsoleteColumnsStart;
		public static readonly string PrintSpaces;
		public static readonly string RemoveColumnsError;
		public static readonly string ResetSpaces;
		public static readonly string ResetSpacesCommand;
		public static readonly string RowBoundariesError;
		public static readonly string RowResultsHeader;
		public static readonly string RowResultsSeparator;
		public static readonly string RowSectionSeparator;
		public static readonly string RowsEnd;
		public static readonly string RowsError;
		public static readonly string RowsStart;
		public static readonly string SectionLabel;
		public static readonly string SectionResultsHeader;
		public static readonly string SectionResultsSeparator;
		public static readonly string SectionsEnd;
		public static readonly string SectionsError;
		public static readonly string SectionsStart;
		/// <summary>
		/// If passed to DateTime.ToString, a null format falls back to the general date and time
		/// pattern.
		/// </summary>
		public static readonly string TimeFormat;
		public static readonly string WordBoundariesError;
		public static readonly string WordsEnd;
		public static readonly string WordsError;
		public static readonly string WordsStart;
		public static readonly string ZonesError;
	}
}
