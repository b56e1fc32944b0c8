/*
 * Names the two layouts, by rows or by columns.
 */
namespace BribeDor
{
	public enum FormatType
	{
		RowFormat,
		ColumnFormat
	}
}
