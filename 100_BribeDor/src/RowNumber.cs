/*
 * Holds a row index, its vertical bounds, an orientation and a merged flag.
 */
namespace BribeDor
{
	public class RowNumber
	{
		public int Row;

		public int Y1;

		public int Y2;

		public int Orientation;

		public bool Merged;
	}
}
