/*
 * Names the role a barcode character can play, such as start, stop, checksum, data or parity.
 */
namespace BribeDor
{
	public enum CharacterTypes
	{
		UndefinedCharacter,
		StartCharacter,
		StopCharacter,
		CheckSumCharacter,
		DataCharacter,
		InvalidCharacter,
		TerminatingCharacter,
		FunctionCharacter,
		StartStopCharacter,
		SentinalCharacter,
		SecondCharacter,
		ParityCharacter
	}
}
