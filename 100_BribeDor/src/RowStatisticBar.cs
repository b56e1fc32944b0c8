using System;
using System.Collections;

namespace BribeDor
{
	/// <summary>
	/// One row of bars as Segment groups them: its items (a space, then a bar, left to right),
	/// the characters a decoder reads from them and the best result over the symbologies tried.
	/// Rows sort by Sequence, the order in which Segment found them.
	/// </summary>
	public class RowStatisticBar : IComparable
	{
		public ArrayList Items = new ArrayList();
		public ArrayList Characters = new ArrayList();
		private ArrayList backupItems = new ArrayList();

		public int Sequence;
		public int Orientation;
		public int Count;
		public int BarCount;
		public bool Deleted;
		public bool Valid;

		public int X1;
		public int Y1;
		public int X2;
		public int Y2;
		public int X1_Mask;
		public int Y1_Mask;
		public int X2_Mask;
		public int Y2_Mask;

		public BarcodeTypes BarcodeType;
		public string BarcodeValue = "";
		public string BarcodeRawValue = "";
		public StatusCodeTypes StatusCode;
		public string StatusMessage = "";
		public int CheckSum;
		public int CheckSum2;
		public int CharacterLength;
		public int ValidCount;
		public int InvalidCount;
		public int NarrowWidth;
		public int NarrowWidth_Black;
		public int NarrowWidth_White;

		public BarcodeTypes BestBarcodeType;
		public string BestBarcodeValue = "";
		public StatusCodeTypes BestStatusCode = StatusCodeTypes.Undefined_Barcode;
		public string BestStatusMessage = "";
		public int BestLength;
		public int BestValidCount;
		public int BestInvalidCount;

		/// <summary>
		/// Keeps a copy of each item, so that every symbology tried starts from the same widths.
		/// </summary>
		public void BackupItems()
		{
			backupItems.Clear();
			foreach (Item item in Items)
			{
				backupItems.Add(item.Copy());
			}
		}

		/// <summary>
		/// Puts back copies of the items kept by BackupItems.
		/// </summary>
		public void RestoreItems()
		{
			Items.Clear();
			foreach (Item item in backupItems)
			{
				Items.Add(item.Copy());
			}
		}

		public int CompareTo(object pObject)
		{
			return Sequence.CompareTo(((RowStatisticBar) pObject).Sequence);
		}

		/// <summary>
		/// A bar (Black) or the space before it, with its extent on the page.
		/// </summary>
		public class Item
		{
			public int UniqueID;
			public int Sequence;
			public bool Black;
			public int Width;
			public int TrueWidth;
			public int MinimumWidth;
			public int MaximumWidth;
			public int WidthSum;
			public int WidthCount;
			public int TrueLeft;
			public int TrueRight;
			public int X1;
			public int Y1;
			public int X2;
			public int Y2;
			public int X1_Mask;
			public int X2_Mask;

			public Item Copy()
			{
				return (Item) MemberwiseClone();
			}
		}

		/// <summary>
		/// One symbol of a barcode: the bars and spaces it spans and what they decode to.
		/// </summary>
		public class Character
		{
			public ArrayList CharacterItems = new ArrayList();
			public int Sequence;
			public CharacterTypes CharacterType;
			public string BinaryValues = "";
			public char CharacterUnit;
			public string CharacterValue = "";
			public int NumberValue;
			public int CheckSum;
			public int CodeIndex;
			public int CharacterSet;
			public int CharacterSet2;
			public int ActionType;
			public int ActionValue;
			public int Parity;
			public bool Even;
			public int WidthSum;
			public int NarrowWidth;
			public int NarrowWidth_Black;
			public int NarrowWidth_White;
			public StatusCodeTypes StatusCode;
			public string StatusMessage = "";
		}

		/// <summary>
		/// One bar or space of a Character.
		/// </summary>
		public class CharacterItem
		{
			public int Sequence;
			public bool Black;
			public int Width;
			public bool Wide;
		}
	}
}
