/*
 * Lists the six languages a caller can select, English first.
 */
namespace BribeDor
{
	public enum LanguageType
	{
		English,
		Spanish,
		Italian,
		French,
		German,
		Swedish
	}
}
