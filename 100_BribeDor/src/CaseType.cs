/*
 * Names the character classes: upper, lower, numeric, special or all characters.
 */
namespace BribeDor
{
	public enum CaseType
	{
		UpperCase,
		LowerCase,
		Numeric,
		SpecialCharacters,
		AllCharacters
	}
}
