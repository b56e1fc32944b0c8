/*
 * Lists the marks that can sit over a letter, from none to ring.
 */
namespace BribeDor
{
	public enum DotType
	{
		None,
		Dot,
		Circumflex,
		Grave,
		Acute,
		Diaeresis,
		Tilde,
		Ring
	}
}
