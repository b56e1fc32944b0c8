namespace BribeDor
{
	/// <summary>
	/// One width for each bar and space of a row; BarCount is stored separately from its length.
	/// </summary>
	public class WidthItem
	{
		public int[] BarWidthList;

		public int BarCount;

		public int CheckSum;

		public bool Processed;

		public WidthItem(int pCount)
		{
			BarWidthList = new int[pCount];
			BarCount = pCount;
		}
	}
}
