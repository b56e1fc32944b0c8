namespace BribeDor
{
	/// <summary>
	/// BarWidthList starts null; BarCount is stored separately from its length.
	/// </summary>
	public class WidthItem
	{
		public int[] BarWidthList;

		public int BarCount;

		public int CheckSum;

		public bool Processed;
	}
}
