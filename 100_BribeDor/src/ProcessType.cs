/*
 * Names the two modes: process or analyze.
 */
namespace BribeDor
{
	public enum ProcessType
	{
		Process,
		Analyze
	}
}
