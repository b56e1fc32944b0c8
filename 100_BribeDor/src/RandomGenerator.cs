using System;

namespace BribeDor
{
	/// <summary>
	/// Random whole numbers for the network's starting weights.
	/// </summary>
	public class RandomGenerator
	{
		private Random random = new Random();

		/// <summary>
		/// A number from pLow to pHigh, both included.
		/// </summary>
		public int RandomRange(int pLow, int pHigh)
		{
			return random.Next(pLow, pHigh + 1);
		}
	}
}
