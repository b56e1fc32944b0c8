/*
 * Names the levels of a layout: page, section, row, word and column.
 */
namespace BribeDor
{
	public enum ZoneType
	{
		Page,
		Section,
		Row,
		Word,
		Column
	}
}
