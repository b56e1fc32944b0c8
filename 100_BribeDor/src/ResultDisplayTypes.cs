/*
 * Chooses whether results are displayed or hidden.
 */
namespace BribeDor
{
	public enum ResultDisplayTypes
	{
		Display,
		Hide
	}
}
