/*
 * Names the shape rules a character can be checked against, from slashes and filled corners to
 * zone and hole enforcement.
 */
namespace BribeDor
{
	public enum RuleType
	{
		None,
		BackSlash,
		ForwardSlash,
		Double_Angle_Quotes,
		LowerCase_a,
		TopRight_Filled,
		BottomLeft_Filled,
		TopRight_Blank,
		TopLeft_Blank,
		EnforceHoleOrientation,
		EnforceZones,
		NoTopHalfVertical,
		NoBottomHalfVertical
	}
}
