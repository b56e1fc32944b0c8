/*
 * Names the error correction modes: none, or iterating over brightness.
 */
namespace BribeDor
{
	public enum ErrorCorrectionTypes
	{
		None,
		IterateBrightness
	}
}
