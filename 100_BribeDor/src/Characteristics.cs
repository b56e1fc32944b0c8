using System;
using System.Collections;

namespace BribeDor
{
	/// <summary>
	/// Shape features measured on one glyph's matrix. FillGrid labels the grid: 1 is ink, and each
	/// blank region joined by its sides gets its own label from 2 up to LastLabel.
	/// </summary>
	public class Characteristics
	{
		public const byte Ink = 1;
		public const byte LastLabel = 250;

		private Vector matrix;
		public int Width;
		public int Height;
		public byte[] CharacterList = new byte[0];
		public int HoleCount;
		public bool HoleMiddle;
		public bool HoleBottom;
		public Hole Hole1 = new Hole();
		public Hole Hole2 = new Hole();

		/// <summary>
		/// A blank region that touches no edge of the glyph: its pixel count and where its centre
		/// lies in the glyph's height (upper, middle or lower third).
		/// </summary>
		public class Hole
		{
			public int Count;
			public bool Top;
			public bool Middle;
			public bool Bottom;
		}

		/// <summary>
		/// The glyph measured next; its size becomes Width and Height.
		/// </summary>
		public Vector Matrix
		{
			get { return matrix; }
			set
			{
				matrix = value;
				Width = value.Width;
				Height = value.Height;
				CharacterList = new byte[0];
			}
		}

		private bool IsInk(int pColumn, int pRow)
		{
			return matrix.GetIndexPixel(pColumn, pRow);
		}

		/// <summary>
		/// Labels the grid. False when there is no matrix or more blank regions than labels.
		/// </summary>
		public bool FillGrid()
		{
			if (matrix == null || Width <= 0 || Height <= 0)
			{
				return false;
			}
			CharacterList = new byte[Width * Height];
			for (int row = 0; row < Height; row++)
			{
				for (int column = 0; column < Width; column++)
				{
					if (IsInk(column, row))
					{
						CharacterList[row * Width + column] = Ink;
					}
				}
			}
			int label = 1;
			Stack pending = new Stack();
			for (int index = 0; index < CharacterList.Length; index++)
			{
				if (CharacterList[index] != 0)
				{
					continue;
				}
				if (label == LastLabel)
				{
					return false;
				}
				label++;
				CharacterList[index] = (byte) label;
				pending.Push(index);
				while (pending.Count > 0)
				{
					int current = (int) pending.Pop();
					int column = current % Width;
					int row = current / Width;
					if (column > 0) Visit(current - 1, label, pending);
					if (column < Width - 1) Visit(current + 1, label, pending);
					if (row > 0) Visit(current - Width, label, pending);
					if (row < Height - 1) Visit(current + Width, label, pending);
				}
			}
			return true;
		}

		private void Visit(int pIndex, int pLabel, Stack pPending)
		{
			if (CharacterList[pIndex] == 0)
			{
				CharacterList[pIndex] = (byte) pLabel;
				pPending.Push(pIndex);
			}
		}

		/// <summary>
		/// Finds the holes: Hole1 is the first met from the top, or from the bottom when
		/// pFromBottom, and Hole2 the next. HoleCount counts them up to 2, and HoleMiddle and
		/// HoleBottom tell where Hole1 lies.
		/// </summary>
		public void CalculateHoles(bool pFromBottom)
		{
			Hole1 = new Hole();
			Hole2 = new Hole();
			HoleCount = 0;
			HoleMiddle = false;
			HoleBottom = false;
			if (!FillGrid())
			{
				return;
			}
			int labels = LastLabel + 1;
			int[] count = new int[labels];
			int[] rowSum = new int[labels];
			bool[] outer = new bool[labels];
			int[] order = new int[labels];
			int found = 0;
			for (int step = 0; step < Height; step++)
			{
				int row = pFromBottom ? Height - 1 - step : step;
				for (int column = 0; column < Width; column++)
				{
					int label = CharacterList[row * Width + column];
					if (label == Ink)
					{
						continue;
					}
					if (count[label] == 0)
					{
						order[found++] = label;
					}
					count[label]++;
					rowSum[label] += row;
					if (row == 0 || column == 0 || row == Height - 1 || column == Width - 1)
					{
						outer[label] = true;
					}
				}
			}
			for (int index = 0; index < found; index++)
			{
				int label = order[index];
				if (outer[label])
				{
					continue;
				}
				Hole hole = HoleCount == 0 ? Hole1 : Hole2;
				hole.Count = count[label];
				int third = (rowSum[label] / count[label]) * 3 / Height;
				hole.Top = third == 0;
				hole.Middle = third == 1;
				hole.Bottom = third >= 2;
				HoleCount++;
				if (HoleCount == 2)
				{
					break;
				}
			}
			HoleMiddle = Hole1.Middle;
			HoleBottom = Hole1.Bottom;
		}

		/// <summary>
		/// How far the left edge leans over the upper half: columns moved right per row going up
		/// from the middle row to the top ink row; 0 when it does not lean that way.
		/// </summary>
		public void Calculate_Slopes(ref double pSlope)
		{
			pSlope = 0.0;
			int top = FirstInkRow(true);
			int middle = Height / 2;
			if (top < 0 || middle <= top)
			{
				return;
			}
			int topLeft = EdgeColumn(top, true);
			int middleLeft = EdgeColumn(middle, true);
			if (topLeft < 0 || middleLeft < 0)
			{
				return;
			}
			pSlope = Math.Max(0.0, (double) (topLeft - middleLeft) / (middle - top));
		}

		/// <summary>
		/// True when one row holds an unbroken run of ink over three quarters of the width.
		/// </summary>
		public bool CheckHorizontalLine()
		{
			for (int row = 0; row < Height; row++)
			{
				int run = 0;
				for (int column = 0; column < Width; column++)
				{
					run = IsInk(column, row) ? run + 1 : 0;
					if (run * 4 >= Width * 3 && Width > 2)
					{
						return true;
					}
				}
			}
			return false;
		}

		public bool GetFlangeTopLeft() { return Flange(true, true); }
		public bool GetFlangeTopRight() { return Flange(true, false); }
		public bool GetFlangeBottomLeft() { return Flange(false, true); }
		public bool GetFlangeBottomRight() { return Flange(false, false); }

		/// <summary>
		/// A flange: the top (or bottom) ink row reaches into the outer quarter of its side, while
		/// the middle row leaves that quarter blank.
		/// </summary>
		private bool Flange(bool pTop, bool pLeft)
		{
			int edgeRow = FirstInkRow(pTop);
			if (edgeRow < 0)
			{
				return false;
			}
			int quarter = Math.Max(1, Width / 4);
			return InkInColumns(edgeRow, pLeft, quarter) && !InkInColumns(Height / 2, pLeft, quarter);
		}

		private bool InkInColumns(int pRow, bool pLeft, int pColumns)
		{
			for (int step = 0; step < pColumns; step++)
			{
				if (IsInk(pLeft ? step : Width - 1 - step, pRow))
				{
					return true;
				}
			}
			return false;
		}

		public int GetUpperLeftCorner() { return Corner(true, true); }
		public int GetUpperRightCorner() { return Corner(true, false); }
		public int GetLowerLeftCorner() { return Corner(false, true); }
		public int GetLowerRightCorner() { return Corner(false, false); }

		/// <summary>
		/// How far the ink stands off a corner of the matrix: the first diagonal line across the
		/// corner (pixels whose steps from the corner add up to d) that holds ink; 0 when the corner
		/// pixel itself is ink.
		/// </summary>
		private int Corner(bool pTop, bool pLeft)
		{
			for (int distance = 0; distance < Width + Height - 1; distance++)
			{
				for (int down = 0; down <= distance; down++)
				{
					int across = distance - down;
					if (down >= Height || across >= Width)
					{
						continue;
					}
					if (IsInk(pLeft ? across : Width - 1 - across, pTop ? down : Height - 1 - down))
					{
						return distance;
					}
				}
			}
			return Width + Height;
		}

		/// <summary>
		/// A vertical stroke through all of the upper (pTop) or lower half: some column with ink in
		/// every row of that half.
		/// </summary>
		public void GetHalfVerticals(ref bool pTop, ref bool pBottom)
		{
			int middle = Height / 2;
			pTop = FullColumn(0, middle);
			pBottom = FullColumn(middle, Height);
		}

		private bool FullColumn(int pFromRow, int pToRow)
		{
			if (pToRow <= pFromRow)
			{
				return false;
			}
			for (int column = 0; column < Width; column++)
			{
				int row = pFromRow;
				while (row < pToRow && IsInk(column, row))
				{
					row++;
				}
				if (row == pToRow)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The runs of ink met going down the middle column.
		/// </summary>
		public int GetVerticalBreaks()
		{
			int runs = 0;
			bool inRun = false;
			for (int row = 0; row < Height; row++)
			{
				bool ink = IsInk(Width / 2, row);
				if (ink && !inRun)
				{
					runs++;
				}
				inRun = ink;
			}
			return runs;
		}

		/// <summary>
		/// The runs of ink met going across the middle row.
		/// </summary>
		public int GetHorizontalBreaks()
		{
			int runs = 0;
			bool inRun = false;
			for (int column = 0; column < Width; column++)
			{
				bool ink = IsInk(column, Height / 2);
				if (ink && !inRun)
				{
					runs++;
				}
				inRun = ink;
			}
			return runs;
		}

		/// <summary>
		/// A stem rises alone over the top quarter (pTop) or hangs alone below the bottom quarter
		/// (pBottom): the ink of those rows stays within a third of the width.
		/// </summary>
		public void GetStemTopBottom(ref bool pTop, ref bool pBottom)
		{
			int quarter = Math.Max(1, Height / 4);
			pTop = NarrowRows(0, quarter);
			pBottom = NarrowRows(Height - quarter, Height);
		}

		private bool NarrowRows(int pFromRow, int pToRow)
		{
			int left = Width;
			int right = -1;
			for (int row = pFromRow; row < pToRow; row++)
			{
				int first = EdgeColumn(row, true);
				if (first < 0)
				{
					continue;
				}
				left = Math.Min(left, first);
				right = Math.Max(right, EdgeColumn(row, false));
			}
			return right >= 0 && (right - left + 1) * 3 <= Width;
		}

		private int FirstInkRow(bool pTop)
		{
			for (int step = 0; step < Height; step++)
			{
				int row = pTop ? step : Height - 1 - step;
				if (EdgeColumn(row, true) >= 0)
				{
					return row;
				}
			}
			return -1;
		}

		private int EdgeColumn(int pRow, bool pLeft)
		{
			for (int step = 0; step < Width; step++)
			{
				int column = pLeft ? step : Width - 1 - step;
				if (IsInk(column, pRow))
				{
					return column;
				}
			}
			return -1;
		}
	}
}
