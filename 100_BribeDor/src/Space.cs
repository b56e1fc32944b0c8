using System;

namespace BribeDor
{
	/// <summary>
	/// A blank region of a character's grid under one label: its bounds, the spans of its top
	/// and bottom rows, and its pixel count. Spaces sort top to bottom, then left to right.
	/// </summary>
	public class Space : IComparable
	{
		public int Label;
		public int X;
		public int Y;
		public int X2;
		public int Y2;
		public int TopX;
		public int TopX2;
		public int BottomX;
		public int BottomX2;
		public int Count;
		public bool Active = true;

		public Space(int pLabel)
		{
			Label = pLabel;
		}

		public int CompareTo(object pObject)
		{
			Space other = (Space) pObject;
			if (Y != other.Y)
			{
				return Y.CompareTo(other.Y);
			}
			return X.CompareTo(other.X);
		}
	}
}
