using System;

namespace BribeDor
{
	/// <summary>
	/// A pixel on Segment's lists; coordinates sort by row, then by column.
	/// </summary>
	public class Coordinate : IComparable
	{
		public int X;
		public int Y;
		public bool Processed;

		public Coordinate(int pX, int pY)
		{
			X = pX;
			Y = pY;
		}

		public int CompareTo(object pObject)
		{
			Coordinate other = (Coordinate) pObject;
			if (Y != other.Y)
			{
				return Y.CompareTo(other.Y);
			}
			return X.CompareTo(other.X);
		}
	}
}
