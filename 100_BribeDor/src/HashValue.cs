/*
 * Groups three Vector values: original, thinned and sampled matrices.
 */
namespace BribeDor
{
	public class HashValue
	{
		public Vector OriginalMatrix;

		public Vector ThinnedMatrix;

		public Vector SampleMatrix;
	}
}
