using System.Collections;

namespace BribeDor
{
	/// <summary>
	/// Orders a character's bars and spaces: sort order 1 puts the widest first, any other
	/// order puts them back in their sequence along the row.
	/// </summary>
	public class CharacterItemSort : IComparer
	{
		private int sortOrder;

		public CharacterItemSort(int pSortOrder)
		{
			sortOrder = pSortOrder;
		}

		public int Compare(object x, object y)
		{
			RowStatisticBar.CharacterItem a = (RowStatisticBar.CharacterItem) x;
			RowStatisticBar.CharacterItem b = (RowStatisticBar.CharacterItem) y;
			if (sortOrder == 1)
			{
				return b.Width.CompareTo(a.Width);
			}
			return a.Sequence.CompareTo(b.Sequence);
		}
	}
}
