/*
 * Decodes one-dimensional barcodes from rows of alternating bars and spaces held in SG.BarList,
 * each a RowStatisticBar whose Items carry pixel extents and widths. CalculateBarcodeMasks records
 * true widths and mask bounds, MergeBarcodes joins fragments of one barcode and drops short rows,
 * and ProcessOneBarcode chooses symbologies by bar count. For each symbology, ProcessPriority
 * builds candidate width vectors, writes each one into the items and runs the matching Process_
 * decoder until one succeeds, while the row's Best fields keep the best partial result. SetText
 * then joins the error-free values into Text.
 */
using System;
using System.Collections;
using System.Drawing;

namespace BribeDor
{
	/// <summary>
	/// Barcode decoder
	/// </summary>
	public sealed partial class Barcode
	{
		// Class Variables

		private const int Code128StartA = 103;
		/// <summary>
		/// Together with Code128StartA above, these are the Code 128 symbol values for start A,
		/// start B, start C and stop. Process_Code128_OneCharacterB compares the table CodeValue
		/// against them. The start values also serve as the active character set stored in
		/// Character.CharacterSet, which Process_Code128_BuildBarcode uses to pick the A, B or C
		/// column of a symbol.
		/// </summary>
		private const int Code128StartB = 104;
		private const int Code128StartC = 105;
		private const int Code128Stop = 106;
		/// <summary>
		/// Shift characters recognised by Code39_ConvertFullAscii: when one of these four is
		/// followed by another character, the pair is decoded as one extended character instead of
		/// two separate ones.
		/// </summary>
		private const string Code93ShiftCharacters = "/+%$";
		/// <summary>
		/// Public, and read by CalculateBarcodeMasks, MergeBarcodes and SetText through BarList and
		/// by the width routines through HashList, so it must be assigned before any of them runs.
		/// </summary>
		public Segment SG;
		/// <summary>
		/// Used only by GetDemoBitmap, which renders the current _Text through it.
		/// </summary>
		private BMP _Bmp;
		public DBG DB = new DBG();
		/// <summary>
		/// Read only by the Text getter, which passes _Text through its Encrypt method before
		/// returning it.
		/// </summary>
		private AutoScaleImage _AutoScaleImage;
		private Globalizer _Globalizer = new Globalizer();
		private RandomGenerator _RandomGenerator = new RandomGenerator();
		private bool _Flag1;
		private bool _Abort;
		private bool _Flag2;
		/// <summary>
		/// The value All switches ProcessOneBarcode into trying every symbology whose bar-count
		/// test passes; any other value decodes only that type.
		/// </summary>
		private BarcodeTypes _BarcodeType;
		/// <summary>
		/// Joined decoded values of all error-free rows, built by SetText. Process_Code39 clears it
		/// at the start of each attempt, and GetDemoBitmap reads it directly.
		/// </summary>
		private string _Text;
		/// <summary>
		/// One slot per row of SG.BarList after SetText; rows whose status is not No_Error leave
		/// their slot null.
		/// </summary>
		private string[] _Values;
		/// <summary>
		/// Code 128 symbol table filled by Code128_LocateValues, where each entry's position equals
		/// its code value. Checksum and value building index it directly by Character.CodeIndex, so
		/// the entries must stay in that order.
		/// </summary>
		private ArrayList _Code128Table;
		private ArrayList _AuxiliaryList;
		/// <summary>
		/// When set, Codabar appends _ErrorCharacter to the value for each untranslatable
		/// character, and Code 93 stores it as that character's CharacterValue.
		/// </summary>
		private bool _DisplayErrors;
		/// <summary>
		/// Placeholder written for undecodable characters and the default result of several
		/// lookups. Process_2of5_ValidateChecksumCharacter treats a character value equal to it as
		/// a failed digit.
		/// </summary>
		private char _ErrorCharacter;
		private bool _Flag3;
		/// <summary>
		/// Set once Code128_LocateValues has filled _Code128Table, so later calls return without
		/// clearing and refilling it.
		/// </summary>
		private bool _Code128TableLoaded;
		private int _Status;
		private ErrorCorrectionTypes _ErrorCorrection;
		/// <summary>
		/// When false, the Code 93, Code 128, EAN-13 and 2 of 5 checksum checks return success at
		/// once and Code 39 skips its check. EAN-13 still labels its check digit but appends it to
		/// the value only when this and _DisplayChecksum are both set.
		/// </summary>
		private bool _Checksum;
		/// <summary>
		/// Controls whether checksum characters are copied into the decoded value. In
		/// Process_Code39 it also gates the comparison, so a wrong Code 39 check character is
		/// reported only when this flag is set.
		/// </summary>
		private bool _DisplayChecksum;
		/// <summary>
		/// When set, Codabar, Code 93 and Code 39 fail or flag a row whose first and last
		/// characters are not start and stop characters.
		/// </summary>
		private bool _StartStopCodesRequired;
		/// <summary>
		/// When set, start and stop characters are included in the decoded value for Codabar, Code
		/// 93 and Code 39.
		/// </summary>
		private bool _StartStopCodesDisplay;
		/// <summary>
		/// Single-character string that Process_Code39 compares with each decoded character to find
		/// start and stop characters; the setter keeps it exactly one character long.
		/// </summary>
		private string _StartStopCodesCharacter;

		/// <summary>
		/// Returns the Text property, so the result goes through the same _AutoScaleImage.Encrypt
		/// step as Text.
		/// </summary>
		public override string ToString()
		{
			return Text;
		}

		/// <summary>
		/// Bar-count screen used both to choose candidate symbologies in ProcessOneBarcode and to
		/// check a fixed type. It passes when the row has a multiple of four black bars and at
		/// least twelve, so 12 and 16 pass while 14 or 8 fail.
		/// </summary>
		private bool Valid_Codabar(RowStatisticBar RS)
		{
			if (RS.BarCount%4 == 0 && RS.BarCount >= 12)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// (BarCount - 1) must be a multiple of three and BarCount at least 16, so 16, 19 and 22
		/// bars pass while 17 or 13 fail.
		/// </summary>
		private bool Valid_Code93(RowStatisticBar RS)
		{
			if ((RS.BarCount - 1)%3 == 0 && RS.BarCount >= 16)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only a row of exactly 30 black bars is accepted; EAN-13 and UPC-A share this test.
		/// </summary>
		private bool Valid_EAN13(RowStatisticBar RS)
		{
			if (RS.BarCount == 30)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// (BarCount - 6) must be a multiple of five with at least 11 bars: 11, 16 and 21 pass, 12
		/// fails.
		/// </summary>
		private bool Valid_Standard2of5(RowStatisticBar RS)
		{
			if ((RS.BarCount - 6)%5 == 0 && RS.BarCount >= 11)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// (BarCount - 4) must be a multiple of five with at least 9 bars: 9, 14 and 19 pass, 10
		/// fails.
		/// </summary>
		private bool Valid_Interleaved2of5(RowStatisticBar RS)
		{
			if ((RS.BarCount - 4)%5 == 0 && RS.BarCount >= 9)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// (BarCount - 1) must be a multiple of three with at least 4 bars: 4, 7 and 10 pass, 5
		/// fails.
		/// </summary>
		private bool Valid_Code128(RowStatisticBar RS)
		{
			if ((RS.BarCount - 1)%3 == 0 && RS.BarCount >= 4)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Rejects a row only when its bar count is below 8 and not a multiple of five, so 7 fails,
		/// 5 passes, and every count of 8 or more passes.
		/// </summary>
		private bool Valid_Code39(RowStatisticBar RS)
		{
			if (RS.BarCount%5 > 0 && RS.BarCount < 8)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Adds the first width candidate: each item's TrueWidth, as recorded by
		/// CalculateBarcodeMasks (or by MergeBarcodes for a joining space), copied into a new
		/// WidthItem in item order. The vector is appended only when WidthExists finds no identical
		/// one already in pWidthList. An exception returns false and leaves the list as it was.
		/// </summary>
		public bool Process_Width_Initial(RowStatisticBar RS, ArrayList pWidthList)
		{
			int RSCount = 0;
			bool Status = true;
			int RSItemsCount = RS.Items.Count;
			try
			{
				WidthItem WI = new WidthItem(RSItemsCount);
				RSCount = 0;
				while (RSCount < RSItemsCount)
				{
					RowStatisticBar.Item RSItem = (RowStatisticBar.Item) RS.Items[RSCount];
					WI.BarWidthList[RSCount] = RSItem.TrueWidth;
					RSCount = RSCount + 1;
				}
				if (!WidthExists(WI, pWidthList))
				{
					pWidthList.Add(WI);
				}
				return Status;
			}
			catch (Exception Exc)
			{
				string ErrorString = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Recomputes per-item width statistics over scan lines pY1 up to but not including pY2
		/// with Get_Width_Statistics. It then derives three candidates: WidthSum over WidthCount
		/// through IntegerDivideRound, MinimumWidth, and MaximumWidth of each item. For an item
		/// measured as 3, 4 and 4 pixels on three lines the inputs are sum 11, count 3, minimum 3
		/// and maximum 4. Each candidate is appended only if it is not already in pWidthList.
		/// </summary>
		public bool Process_Width_Statistics(RowStatisticBar RS, ArrayList pWidthList, int pY1, int pY2)
		{
			int RSCount = 0;
			bool Exists = false;
			int RSItemsCount = RS.Items.Count;
			RowStatisticBar.Item RSItem;
			WidthItem WI1 = new WidthItem(RS.Items.Count);
			WidthItem WI2 = new WidthItem(RS.Items.Count);
			WidthItem WI3 = new WidthItem(RS.Items.Count);
			try
			{
				Get_Width_Statistics(RS, pWidthList, pY1, pY2);
				RSCount = 0;
				while (RSCount < RSItemsCount)
				{
					RSItem = (RowStatisticBar.Item) RS.Items[RSCount];
					int AverageWidth = _Globalizer.IntegerDivideRound(RSItem.WidthSum, RSItem.WidthCount);
					WI1.BarWidthList[RSCount] = AverageWidth;
					WI2.BarWidthList[RSCount] = RSItem.MinimumWidth;
					WI3.BarWidthList[RSCount] = RSItem.MaximumWidth;
					RSCount = RSCount + 1;
				}
				Exists = WidthExists(WI1, pWidthList);
				if (!Exists)
				{
					pWidthList.Add(WI1);
				}
				Exists = WidthExists(WI2, pWidthList);
				if (!Exists)
				{
					pWidthList.Add(WI2);
				}
				Exists = WidthExists(WI3, pWidthList);
				if (!Exists)
				{
					pWidthList.Add(WI3);
				}
				return true;
			}
			catch (Exception Exc)
			{
				string ErrorString = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Measures every item on each scan line from pY1 up to but not including pY2 and
		/// accumulates WidthSum, WidthCount, MinimumWidth and MaximumWidth on the items themselves.
		/// It resets them first, so each call starts fresh. A row with fewer than three items
		/// returns false, as does an exception.
		/// </summary>
		public bool Get_Width_Statistics(RowStatisticBar RS, ArrayList pWidthList, int pY1, int pY2)
		{
			int I = 0;
			int RSCount = 0;
			int LocalY = 0;
			int LeftTrim = 0;
			int RightTrim = 0;
			bool Status = true;
			int RSItemsCount = RS.Items.Count;
			HashValue HV = new HashValue();
			try
			{
				if (RSItemsCount < 3)
				{
					return false;
				}
				RSCount = 0;
				// Reset the accumulators; a MinimumWidth or MaximumWidth of 0 means no sample yet,
				// which the min and max updates below rely on.
				while (RSCount < RSItemsCount)
				{
					RowStatisticBar.Item RSItem = (RowStatisticBar.Item) RS.Items[RSCount];
					RSItem.WidthSum = 0;
					RSItem.WidthCount = 0;
					RSItem.MinimumWidth = 0;
					RSItem.MaximumWidth = 0;
					RSCount = RSCount + 1;
				}
				LocalY = pY1;
				while (LocalY < pY2)
				{
					WidthItem WI = new WidthItem(RSItemsCount);
					RSCount = 0;
					while (RSCount < RSItemsCount)
					{
						RowStatisticBar.Item RSItem = (RowStatisticBar.Item) RS.Items[RSCount];
						if (RSItem.Black)
						{
							// The item's pixel mask comes from SG.HashList keyed by UniqueID, and
							// ROW turns the absolute scan line into a row index local to the
							// item's own box, which starts at Y1.
							HV = (HashValue) SG.HashList[RSItem.UniqueID];
							int ROW = LocalY - RSItem.Y1;
							RSItem.Width = RSItem.X2 - RSItem.X1 + 1;
							// LeftTrim is the index of the first set pixel on this line and
							// RightTrim the last. With X1 10, X2 17 and set pixels at local
							// columns 2 to 5, they are 2 and 5, giving X1_Mask 12, X2_Mask 15 and
							// a width of 4. A line with no set pixel leaves LeftTrim at the box
							// width and RightTrim at -1, so the computed width is the negative of
							// the box width.
							LeftTrim = 0;
							I = 0;
							while (I < RSItem.Width)
							{
								if (HV.OriginalMatrix.GetIndexPixel(I, ROW))
								{
									break;
								}
								I = I + 1;
							}
							LeftTrim = I;
							I = RSItem.Width - 1;
							while (I >= 0)
							{
								if (HV.OriginalMatrix.GetIndexPixel(I, ROW))
								{
									break;
								}
								I = I - 1;
							}
							RightTrim = I;
							// X1_Mask and X2_Mask hold the trimmed edges on this line. The space
							// pass below reads them from the neighbouring bars, so bars must be
							// measured before spaces on each line.
							RSItem.X1_Mask = RSItem.X1 + LeftTrim;
							RSItem.X2_Mask = RSItem.X1 + RightTrim;
							RSItem.Width = RightTrim - LeftTrim + 1;
							RSItem.WidthSum = RSItem.WidthSum + RSItem.Width;
							RSItem.WidthCount += 1;
							// Zero stands for no sample yet. The non-short-circuit | evaluates
							// both comparisons, but the outcome is the same as with ||.
							if (RSItem.MinimumWidth == 0 | RSItem.MinimumWidth > RSItem.Width)
							{
								RSItem.MinimumWidth = RSItem.Width;
							}
							if (RSItem.MaximumWidth == 0 | RSItem.MaximumWidth < RSItem.Width)
							{
								RSItem.MaximumWidth = RSItem.Width;
							}
						}
						RSCount = RSCount + 1;
					}
					// Second pass: a space's width is the gap between its neighbours' trimmed
					// edges, next.X1_Mask - prev.X2_Mask - 1, so prev.X2_Mask 15 and next.X1_Mask
					// 20 give 4. The first and last items lack a neighbour on one side, so they
					// get Width 0 and no sample.
					RSCount = 0;
					while (RSCount < RSItemsCount)
					{
						RowStatisticBar.Item RSItem = (RowStatisticBar.Item) RS.Items[RSCount];
						if (!RSItem.Black)
						{
							RSItem.Width = 0;
							if (RSCount >= 1 && RSCount <= RSItemsCount - 2)
							{
								RowStatisticBar.Item RSItemPrevious = (RowStatisticBar.Item) RS.Items[RSCount - 1];
								RowStatisticBar.Item RSItemNext = (RowStatisticBar.Item) RS.Items[RSCount + 1];
								if (RSItemPrevious.Black && RSItemNext.Black)
								{
									RSItem.Width = RSItemNext.X1_Mask - RSItemPrevious.X2_Mask - 1;
									RSItem.WidthSum = RSItem.WidthSum + RSItem.Width;
									RSItem.WidthCount += 1;
									if (RSItem.MinimumWidth == 0 | RSItem.MinimumWidth > RSItem.Width)
									{
										RSItem.MinimumWidth = RSItem.Width;
									}
									if (RSItem.MaximumWidth == 0 | RSItem.MaximumWidth < RSItem.Width)
									{
										RSItem.MaximumWidth = RSItem.Width;
									}
								}
							}
						}
						RSCount = RSCount + 1;
					}
					// A trailing space cannot be measured from neighbours, so its statistics are
					// pinned to its TrueWidth on every line: sum, minimum and maximum equal
					// TrueWidth and the count is 1, so the average candidate is built from
					// TrueWidth over 1.
					RowStatisticBar.Item RSItem2 = (RowStatisticBar.Item) RS.Items[RSItemsCount - 1];
					if (!RSItem2.Black)
					{
						RSItem2.WidthSum = RSItem2.TrueWidth;
						RSItem2.WidthCount = 1;
						RSItem2.MinimumWidth = RSItem2.TrueWidth;
						RSItem2.MaximumWidth = RSItem2.TrueWidth;
					}
					LocalY = LocalY + 1;
				}
				return Status;
			}
			catch (Exception Exc)
			{
				string ErrorString = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Adds one candidate per scan line from RS.Y1_Mask up to but not including RS.Y2_Mask.
		/// Each bar on that line is trimmed exactly as Get_Width_Statistics does, but the line's
		/// widths are stored directly instead of accumulated. Duplicate vectors are skipped, so a
		/// clean barcode adds few entries and a noisy one can add one per line. Item.Width and the
		/// bar masks are left at the last line's values.
		/// </summary>
		public bool Process_Width_Iterate(RowStatisticBar RS, ArrayList pWidthList)
		{
			int RSCount = 0;
			int I = 0;
			int LocalY = 0;
			int LeftTrim = 0;
			int RightTrim = 0;
			bool Status = false;
			int RSItemsCount = RS.Items.Count;
			HashValue HV = new HashValue();
			try
			{
				if (RSItemsCount < 3)
				{
					return false;
				}
				LocalY = RS.Y1_Mask;
				// Each line's vector is a new WidthItem, so values from the previous line do not
				// carry into it; items that are neither measured bars nor interior spaces keep
				// whatever the new WidthItem holds, except a trailing space, which gets TrueWidth.
				while (LocalY < RS.Y2_Mask)
				{
					WidthItem WI = new WidthItem(RSItemsCount);
					RSCount = 0;
					while (RSCount < RSItemsCount)
					{
						RowStatisticBar.Item RSItem = (RowStatisticBar.Item) RS.Items[RSCount];
						if (RSItem.Black)
						{
							HV = (HashValue) SG.HashList[RSItem.UniqueID];
							int ROW = LocalY - RSItem.Y1;
							RSItem.Width = RSItem.X2 - RSItem.X1 + 1;
							LeftTrim = 0;
							I = 0;
							while (I < RSItem.Width)
							{
								if (HV.OriginalMatrix.GetIndexPixel(I, ROW))
								{
									break;
								}
								I = I + 1;
							}
							LeftTrim = I;
							I = RSItem.Width - 1;
							while (I >= 0)
							{
								if (HV.OriginalMatrix.GetIndexPixel(I, ROW))
								{
									break;
								}
								I = I - 1;
							}
							RightTrim = I;
							RSItem.X1_Mask = RSItem.X1 + LeftTrim;
							RSItem.X2_Mask = RSItem.X1 + RightTrim;
							RSItem.Width = RightTrim - LeftTrim + 1;
							WI.BarWidthList[RSCount] = RSItem.Width;
						}
						RSCount = RSCount + 1;
					}
					RSCount = 0;
					while (RSCount < RSItemsCount)
					{
						RowStatisticBar.Item RSItem = (RowStatisticBar.Item) RS.Items[RSCount];
						if (!RSItem.Black)
						{
							RSItem.Width = 0;
							if (RSCount >= 1 && RSCount <= RSItemsCount - 2)
							{
								RowStatisticBar.Item RSItemPrevious = (RowStatisticBar.Item) RS.Items[RSCount - 1];
								RowStatisticBar.Item RSItemNext = (RowStatisticBar.Item) RS.Items[RSCount + 1];
								if (RSItemPrevious.Black && RSItemNext.Black)
								{
									RSItem.Width = RSItemNext.X1_Mask - RSItemPrevious.X2_Mask - 1;
									WI.BarWidthList[RSCount] = RSItem.Width;
								}
							}
						}
						RSCount = RSCount + 1;
					}
					RowStatisticBar.Item RSItem2 = (RowStatisticBar.Item) RS.Items[RSItemsCount - 1];
					if (!RSItem2.Black)
					{
						RSItem2.Width = RSItem2.TrueWidth;
						WI.BarWidthList[RSItemsCount - 1] = RSItem2.Width;
					}
					bool DuplicateFound = WidthExists(WI, pWidthList);
					if (!DuplicateFound)
					{
						pWidthList.Add(WI);
					}
					LocalY = LocalY + 1;
				}
				return Status;
			}
			catch (Exception Exc)
			{
				string ErrorString = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Recomputes only the interior space widths into WI from the bars' current X1_Mask and
		/// X2_Mask, using the same next.X1_Mask - prev.X2_Mask - 1 rule as the width passes. Bars
		/// and edge items in WI are left untouched, and any exception is swallowed, so the method
		/// reports true in every case.
		/// </summary>
		private bool Process_Width_Spaces(RowStatisticBar RS, WidthItem WI)
		{
			int RSCount = 0;
			int RSItemsCount = RS.Items.Count;
			HashValue HV = new HashValue();
			try
			{
				RSCount = 0;
				while (RSCount < RSItemsCount)
				{
					RowStatisticBar.Item RSItem = (RowStatisticBar.Item) RS.Items[RSCount];
					if (!RSItem.Black)
					{
						RSItem.Width = 0;
						if (RSCount >= 1 && RSCount <= RSItemsCount - 2)
						{
							RowStatisticBar.Item RSItemPrevious = (RowStatisticBar.Item) RS.Items[RSCount - 1];
							RowStatisticBar.Item RSItemNext = (RowStatisticBar.Item) RS.Items[RSCount + 1];
							if (RSItemPrevious.Black && RSItemNext.Black)
							{
								RSItem.Width = RSItemNext.X1_Mask - RSItemPrevious.X2_Mask - 1;
								WI.BarWidthList[RSCount] = RSItem.Width;
							}
						}
					}
					RSCount = RSCount + 1;
				}
			}
			catch (Exception)
			{
			}
			return true;
		}

		/// <summary>
		/// Applies candidate pIndex by writing its widths into Item.Width, which every decoder
		/// reads. It refuses a null list, an index past the end, or a vector whose length differs
		/// from the current item count, since each entry maps to the item at the same index.
		/// </summary>
		public bool GetOneWidth(RowStatisticBar RS, ArrayList pWidthlist, int pIndex)
		{
			int RSCount = 0;
			int WictListCount = 0;
			int RSItemsCount = 0;
			int WIValue = 0;
			try
			{
				if (pWidthlist == null)
				{
					return false;
				}
				if (pWidthlist.Count <= pIndex)
				{
					return false;
				}
				WidthItem WI = (WidthItem) pWidthlist[pIndex];
				WictListCount = WI.BarWidthList.Length;
				RSItemsCount = RS.Items.Count;
				if (WictListCount != RSItemsCount)
				{
					return false;
				}
				RSCount = 0;
				while (RSCount < WictListCount)
				{
					WIValue = WI.BarWidthList[RSCount];
					RowStatisticBar.Item RSItem = (RowStatisticBar.Item) RS.Items[RSCount];
					RSItem.Width = WIValue;
					RSCount = RSCount + 1;
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Linear search for a vector equal element by element to pWidthItem. The comparison runs
		/// over the stored entry's length, so vectors must have the same size, as every caller here
		/// builds them from the row's item count. An empty list returns false, and an exception
		/// returns true, which makes the caller skip adding the vector.
		/// </summary>
		public bool WidthExists(WidthItem pWidthItem, ArrayList pWidthList)
		{
			int WIValue = 0;
			int WLValue = 0;
			WidthItem WLItem = null;
			bool Status = false;
			int I = 0;
			try
			{
				if (pWidthList.Count == 0)
				{
					return false;
				}
				{
					int WLCount = 0;
					while (WLCount < pWidthList.Count)
					{
						WLItem = (WidthItem) pWidthList[WLCount];
						Status = true;
						I = 0;
						while (I < WLItem.BarWidthList.Length)
						{
							WIValue = pWidthItem.BarWidthList[I];
							WLValue = WLItem.BarWidthList[I];
							if (WIValue != WLValue)
							{
								Status = false;
								break;
							}
							I = I + 1;
						}
						if (Status)
						{
							return true;
						}
						WLCount = WLCount + 1;
					}
				}
				return false;
			}
			catch (Exception Exc)
			{
				string ErrorMessage = Exc.Message;
				return true;
			}
		}

		/// <summary>
		/// Builds the ordered candidate list that ProcessPriority walks: the TrueWidth vector
		/// first, then, for Orientation 0 rows only, average, minimum and maximum vectors over the
		/// whole mask height and over each half, then one vector per scan line. Order matters
		/// because decoding stops at the first candidate that succeeds. The return is false when a
		/// step fails or the list is empty, but ProcessPriority uses whatever list was built.
		/// </summary>
		public bool CreateWidthList(RowStatisticBar RS, ref ArrayList pWidthList)
		{
			pWidthList = new ArrayList();
			bool Status1 = true;
			bool Status2 = true;
			bool Status3 = true;
			int StatLine = 0;
			try
			{
				Status1 = Process_Width_Initial(RS, pWidthList);
				if (RS.Orientation == 0)
				{
					if (Status1)
					{
						StatLine = RS.Y2_Mask - RS.Y1_Mask;
						StatLine = StatLine/2;
						StatLine = RS.Y1_Mask + StatLine;
						Status2 = Process_Width_Statistics(RS, pWidthList, RS.Y1_Mask, RS.Y2_Mask);
						Status2 = Process_Width_Statistics(RS, pWidthList, RS.Y1_Mask, StatLine);
						int pY = _Globalizer.IntegerDivideRound(RS.Y2_Mask, 2);
						Status2 = Process_Width_Statistics(RS, pWidthList, StatLine, RS.Y2_Mask);
						if (Status2)
						{
							Status3 = Process_Width_Iterate(RS, pWidthList);
						}
					}
				}
				if (!Status1 || !Status2 || !Status3)
				{
					return false;
				}
				if (pWidthList == null)
				{
					return false;
				}
				if (pWidthList.Count == 0)
				{
					return false;
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Checks that the row's bar count suits pBarcodeType by dispatching to the matching Valid_
		/// test. The Code 128 variants, Code 39 and Code 93 with their extended forms, and EAN-13
		/// with UPC-A share tests; types not listed here, such as All, give false.
		/// </summary>
		public bool ValidateBarcodeType(RowStatisticBar RS, BarcodeTypes pBarcodeType)
		{
			bool Status = false;
			try
			{
				if (pBarcodeType == BarcodeTypes.Codabar && Valid_Codabar(RS))
				{
					Status = true;
				}
				else if ((pBarcodeType == BarcodeTypes.Code128 || pBarcodeType == BarcodeTypes.Code128A || pBarcodeType == BarcodeTypes.Code128B || pBarcodeType == BarcodeTypes.Code128C) && Valid_Code128(RS))
				{
					Status = true;
				}
				else if ((pBarcodeType == BarcodeTypes.Code39 || pBarcodeType == BarcodeTypes.Code39Extended) && Valid_Code39(RS))
				{
					Status = true;
				}
				else if ((pBarcodeType == BarcodeTypes.Code93 || pBarcodeType == BarcodeTypes.Code93Extended) && Valid_Code93(RS))
				{
					Status = true;
				}
				else if ((pBarcodeType == BarcodeTypes.EAN_13 || pBarcodeType == BarcodeTypes.UPC_A) && Valid_EAN13(RS))
				{
					Status = true;
				}
				else if (pBarcodeType == BarcodeTypes.Interleaved2of5 && Valid_Interleaved2of5(RS))
				{
					Status = true;
				}
				else if (pBarcodeType == BarcodeTypes.Standard2of5 && Valid_Standard2of5(RS))
				{
					Status = true;
				}
				else if (pBarcodeType == BarcodeTypes.UPC_A && Valid_EAN13(RS))
				{
					Status = true;
				}
				return Status;
			}
			catch (Exception Exc)
			{
				string ErrorMessage = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Trims edge items the decoders do not expect before characters are grouped: Code 93 and
		/// Code 128 lose the first and last items, EAN-13 and UPC-A only the first, and the 2 of 5
		/// types drop the first or last item only when it is a space. Code 39 and Codabar rows are
		/// left whole. It edits RS.Items in place and sets RS.Count to the new length; for Code
		/// 128, a row of 20 items becomes 18, the multiple of six that Process_Code128 requires.
		/// </summary>
		public bool PreProcess(RowStatisticBar RS, BarcodeTypes pBarcodeType)
		{
			try
			{
				if (pBarcodeType == BarcodeTypes.Code93 || pBarcodeType == BarcodeTypes.Code93Extended)
				{
					if (RS.Items.Count >= 2)
					{
						RS.Items.RemoveAt(RS.Items.Count - 1);
						RS.Items.RemoveAt(0);
					}
				}
				if (pBarcodeType == BarcodeTypes.EAN_13 || pBarcodeType == BarcodeTypes.UPC_A)
				{
					if (RS.Items.Count >= 1)
					{
						RS.Items.RemoveAt(0);
					}
				}
				if (pBarcodeType == BarcodeTypes.Code128 || pBarcodeType == BarcodeTypes.Code128A || pBarcodeType == BarcodeTypes.Code128B || pBarcodeType == BarcodeTypes.Code128C)
				{
					if (RS.Items.Count >= 2)
					{
						RS.Items.RemoveAt(RS.Items.Count - 1);
						RS.Items.RemoveAt(0);
					}
				}
				if (pBarcodeType == BarcodeTypes.Interleaved2of5 || pBarcodeType == BarcodeTypes.Standard2of5)
				{
					if (RS.Items.Count >= 2)
					{
						RowStatisticBar.Item RSItem = (RowStatisticBar.Item) RS.Items[RS.Items.Count - 1];
						if (!RSItem.Black)
						{
							RS.Items.RemoveAt(RS.Items.Count - 1);
						}
						RSItem = (RowStatisticBar.Item) RS.Items[0];
						if (!RSItem.Black)
						{
							RS.Items.RemoveAt(0);
						}
					}
				}
				RS.Count = RS.Items.Count;
				return true;
			}
			catch (Exception Exc)
			{
				string ErrorString = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Clears the per-attempt outputs before another decode attempt: characters, values, status
		/// and both checksums. The Best fields are not touched, so the best result recorded by
		/// UpdateBestBarcodeStatistics survives across attempts and candidates.
		/// </summary>
		private void ResetBarcodeValues(RowStatisticBar RS)
		{
			RS.Characters.Clear();
			RS.BarcodeValue = "";
			RS.BarcodeRawValue = "";
			RS.StatusCode = StatusCodeTypes.No_Error;
			RS.StatusMessage = "";
			RS.CheckSum = 0;
			RS.CheckSum2 = 0;
		}

		/// <summary>
		/// Marks the row Deleted when it was never classified, when its trimmed value has at most
		/// one character, or when that length does not exceed InvalidCount; a value "AB?" with
		/// InvalidCount 3 is deleted because 3 &lt;= 3. It returns true only for a row that is kept
		/// and whose status is No_Error.
		/// </summary>
		public bool PostValidateBarcode(RowStatisticBar RS)
		{
			if (RS.StatusCode == StatusCodeTypes.Undefined_Barcode)
			{
				RS.Deleted = true;
			}
			if (RS.BarcodeValue.Trim().Length <= 1)
			{
				RS.Deleted = true;
			}
			if (RS.BarcodeValue.Trim().Length <= RS.InvalidCount)
			{
				RS.Deleted = true;
			}
			if (RS.Deleted)
			{
				return false;
			}
			if (RS.StatusCode != StatusCodeTypes.No_Error)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Decodes one row either as the configured BarcodeType or, when that is All, as every
		/// symbology whose bar-count test passes. A row that no test accepts is marked
		/// Undefined_Barcode and Deleted, and the method still returns true, meaning the row was
		/// handled rather than decoded. Exceptions return false, as does a set Abort flag before
		/// any work.
		/// </summary>
		public bool ProcessOneBarcode(RowStatisticBar pRS)
		{
			bool Status1 = false;
			bool Status2 = false;
			if (_Abort)
			{
				return false;
			}
			try
			{
				if (BarcodeType == BarcodeTypes.All)
				{
					// These extra RowStatisticBar objects are only holders: each keeps its
					// symbology's Valid flag and, via CopyRSProperties, a copy of the result pRS
					// held after that attempt, for CheckAnyStatus to inspect.
					RowStatisticBar RSCode128 = new RowStatisticBar();
					RowStatisticBar RSCode39 = new RowStatisticBar();
					RowStatisticBar RSStandard2of5 = new RowStatisticBar();
					RowStatisticBar RSInterleaved2of5 = new RowStatisticBar();
					RowStatisticBar RSCode93 = new RowStatisticBar();
					RowStatisticBar RSCodabar = new RowStatisticBar();
					RowStatisticBar RSEAN13 = new RowStatisticBar();
					RSCode39.Valid = Valid_Code39(pRS);
					RSCode128.Valid = Valid_Code128(pRS);
					RSStandard2of5.Valid = Valid_Standard2of5(pRS);
					RSInterleaved2of5.Valid = Valid_Interleaved2of5(pRS);
					RSCode93.Valid = Valid_Code93(pRS);
					RSCodabar.Valid = Valid_Codabar(pRS);
					RSEAN13.Valid = Valid_EAN13(pRS);
					if (!RSCode128.Valid && !RSCode39.Valid && !RSStandard2of5.Valid && !RSInterleaved2of5.Valid && !RSCode93.Valid && !RSCodabar.Valid && !RSEAN13.Valid)
					{
						pRS.StatusCode = StatusCodeTypes.Undefined_Barcode;
						pRS.StatusMessage = "Invalid Barcode";
						pRS.Deleted = true;
						return true;
					}
					// PreProcess removes items, so the original list is saved once here and
					// restored before each symbology. pRS itself carries each attempt's result,
					// later symbologies overwrite earlier ones, and the Code 39 and Code 93
					// attempts run as their extended forms.
					pRS.BackupItems();
					if (RSCode39.Valid)
					{
						pRS.RestoreItems();
						Status1 = PreProcess(pRS, BarcodeTypes.Code39);
						if (Status1)
						{
							Status1 = ProcessPriority(pRS, BarcodeTypes.Code39Extended);
							CopyRSProperties(RSCode39, pRS);
						}
					}
					if (RSCode128.Valid)
					{
						pRS.RestoreItems();
						Status1 = PreProcess(pRS, BarcodeTypes.Code128);
						if (Status1)
						{
							Status1 = ProcessPriority(pRS, BarcodeTypes.Code128);
							CopyRSProperties(RSCode128, pRS);
						}
					}
					if (RSStandard2of5.Valid)
					{
						pRS.RestoreItems();
						Status1 = PreProcess(pRS, BarcodeTypes.Standard2of5);
						if (Status1)
						{
							Status1 = ProcessPriority(pRS, BarcodeTypes.Standard2of5);
							CopyRSProperties(RSStandard2of5, pRS);
						}
					}
					if (RSInterleaved2of5.Valid)
					{
						pRS.RestoreItems();
						Status1 = PreProcess(pRS, BarcodeTypes.Interleaved2of5);
						if (Status1)
						{
							Status1 = ProcessPriority(pRS, BarcodeTypes.Interleaved2of5);
							CopyRSProperties(RSInterleaved2of5, pRS);
						}
					}
					if (RSCode93.Valid)
					{
						pRS.RestoreItems();
						Status1 = PreProcess(pRS, BarcodeTypes.Code93);
						if (Status1)
						{
							Status1 = ProcessPriority(pRS, BarcodeTypes.Code93Extended);
							CopyRSProperties(RSCode93, pRS);
						}
					}
					if (RSCodabar.Valid)
					{
						pRS.RestoreItems();
						Status1 = PreProcess(pRS, BarcodeTypes.Codabar);
						if (Status1)
						{
							Status1 = ProcessPriority(pRS, BarcodeTypes.Codabar);
							CopyRSProperties(RSCodabar, pRS);
						}
					}
					if (RSEAN13.Valid)
					{
						pRS.RestoreItems();
						Status1 = PreProcess(pRS, BarcodeTypes.EAN_13);
						if (Status1)
						{
							Status1 = ProcessPriority(pRS, BarcodeTypes.EAN_13);
							CopyRSProperties(RSEAN13, pRS);
						}
					}
					// The return is true when any attempted symbology finished with No_Error, even
					// if a later attempt left pRS with another status.
					Status2 = CheckAnyStatus(pRS, RSCode39, RSCode128, RSStandard2of5, RSInterleaved2of5, RSCode93, RSCodabar, RSEAN13);
				}
				else
				{
					// Fixed-type path: a row that fails the bar-count test or PreProcess is marked
					// deleted and, as above, reported as handled with true.
					Status1 = ValidateBarcodeType(pRS, BarcodeType);
					if (!Status1)
					{
						pRS.StatusCode = StatusCodeTypes.Undefined_Barcode;
						pRS.StatusMessage = "Invalid Barcode";
						pRS.Deleted = true;
						return true;
					}
					Status1 = PreProcess(pRS, BarcodeType);
					if (!Status1)
					{
						pRS.StatusCode = StatusCodeTypes.Undefined_Barcode;
						pRS.StatusMessage = "Invalid Barcode";
						pRS.Deleted = true;
						return true;
					}
					Status2 = ProcessPriority(pRS, BarcodeType);
				}
				return Status2;
			}
			catch (Exception Exc)
			{
				string S = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Copies result fields from pRS into RS, so the first parameter is the destination.
		/// Characters and Best fields are not copied.
		/// </summary>
		private void CopyRSProperties(RowStatisticBar RS, RowStatisticBar pRS)
		{
			RS.BarcodeType = pRS.BarcodeType;
			RS.BarcodeValue = pRS.BarcodeValue;
			RS.StatusCode = pRS.StatusCode;
			RS.StatusMessage = pRS.StatusMessage;
			RS.ValidCount = pRS.ValidCount;
			RS.InvalidCount = pRS.InvalidCount;
		}

		/// <summary>
		/// True when at least one holder is both Valid and No_Error; pRS is not read.
		/// </summary>
		private bool CheckAnyStatus(RowStatisticBar pRS, RowStatisticBar RSCode39, RowStatisticBar RSCode128, RowStatisticBar RSStandard2of5, RowStatisticBar RSInterleaved2of5, RowStatisticBar RSCode93, RowStatisticBar RSCodabar, RowStatisticBar RSEAN13)
		{
			if (RSCode39.Valid && RSCode39.StatusCode == StatusCodeTypes.No_Error || (RSCode128.Valid && RSCode128.StatusCode == StatusCodeTypes.No_Error || (RSStandard2of5.Valid && RSStandard2of5.StatusCode == StatusCodeTypes.No_Error || (RSInterleaved2of5.Valid && RSInterleaved2of5.StatusCode == StatusCodeTypes.No_Error || (RSCode93.Valid && RSCode93.StatusCode == StatusCodeTypes.No_Error || (RSCodabar.Valid && RSCodabar.StatusCode == StatusCodeTypes.No_Error || RSEAN13.Valid && RSEAN13.StatusCode == StatusCodeTypes.No_Error))))))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs one symbology over the candidate widths: each candidate is written into the items
		/// by GetOneWidth and decoded from a cleared state, stopping at the first success.
		/// Afterwards ValidateBarcode compares the last attempt with the best recorded by
		/// UpdateBestBarcodeStatistics and, when the best is preferable, copies it back into the
		/// row's visible fields. The return is the success of the last decode attempt, and false
		/// when the list is empty.
		/// </summary>
		private bool ProcessPriority(RowStatisticBar RS, BarcodeTypes pBarcodeType)
		{
			bool Status2 = false;
			bool Status3 = false;
			int I = 0;
			ArrayList WidthList = new ArrayList();
			Status2 = CreateWidthList(RS, ref WidthList);
			RS.BarcodeType = pBarcodeType;
			I = 0;
			while (I < WidthList.Count)
			{
				ResetBarcodeValues(RS);
				Status2 = GetOneWidth(RS, WidthList, I);
				Status3 = Process(RS, pBarcodeType);
				if (Status3)
				{
					break;
				}
				I = I + 1;
			}
			Status2 = ValidateBarcode(RS, Status3);
			if (Status2)
			{
				AssignBestBarcodeToOriginal(RS);
			}
			return Status3;
		}

		/// <summary>
		/// Records pBarcodeType on the row and dispatches to its decoder. After every attempt,
		/// successful or not, the outcome goes to UpdateBestBarcodeStatistics so the best result is
		/// kept. Unknown types are marked Undefined_Barcode, which UpdateBestBarcodeStatistics
		/// ignores.
		/// </summary>
		private bool Process(RowStatisticBar RS, BarcodeTypes pBarcodeType)
		{
			bool Status2 = false;
			RS.BarcodeType = pBarcodeType;
			BarcodeTypes BC = pBarcodeType;
			switch (BC)
			{
				case BarcodeTypes.Code39:
				case BarcodeTypes.Code39Extended:
					Status2 = Process_Code39(RS, pBarcodeType);
					break;
				case BarcodeTypes.Code128:
				case BarcodeTypes.Code128A:
				case BarcodeTypes.Code128B:
				case BarcodeTypes.Code128C:
					Status2 = Process_Code128(RS, pBarcodeType);
					break;
				case BarcodeTypes.Standard2of5:
					Status2 = Process_2of5(RS, pBarcodeType);
					break;
				case BarcodeTypes.Interleaved2of5:
					Status2 = Process_2of5Int(RS, pBarcodeType);
					break;
				case BarcodeTypes.Code93:
				case BarcodeTypes.Code93Extended:
					Status2 = Process_Code93(RS, pBarcodeType);
					break;
				case BarcodeTypes.Codabar:
					Status2 = Process_Codabar(RS);
					break;
				case BarcodeTypes.EAN_13:
				case BarcodeTypes.UPC_A:
					Status2 = Process_EAN13(RS, pBarcodeType);
					break;
				default:
					RS.StatusCode = StatusCodeTypes.Undefined_Barcode;
					Status2 = false;
					break;
			}
			UpdateBestBarcodeStatistics(RS, pBarcodeType);
			return Status2;
		}

		/// <summary>
		/// For each row, saves every item's current Width as TrueWidth, the base for the first
		/// width candidate and for trailing-space widths later, and narrows the row's mask to the
		/// overlap of its bars. X1_Mask and Y1_Mask become the largest bar X1 and Y1, X2_Mask and
		/// Y2_Mask the smallest X2 and Y2, starting from the row's own bounds; bars spanning Y 10
		/// to 50 and 12 to 48 give a mask from 12 to 48. An exception is swallowed and leaves later
		/// rows unprocessed.
		/// </summary>
		public void CalculateBarcodeMasks()
		{
			try
			{
				SG.BarList.Sort();
				int RSCount = 0;
				while (RSCount < SG.BarList.Count)
				{
					RowStatisticBar RS = (RowStatisticBar) SG.BarList[RSCount];
					RS.X1_Mask = RS.X1;
					RS.X2_Mask = RS.X2;
					RS.Y1_Mask = RS.Y1;
					RS.Y2_Mask = RS.Y2;
					for (int I = 0; I < RS.Items.Count; I++)
					{
						RowStatisticBar.Item RSItem = (RowStatisticBar.Item) RS.Items[I];
						RSItem.TrueWidth = RSItem.Width;
						if (!RSItem.Black)
						{
							continue;
						}
						if (RSItem.X1 > RS.X1_Mask)
						{
							RS.X1_Mask = RSItem.X1;
						}
						if (RSItem.X2 < RS.X2_Mask)
						{
							RS.X2_Mask = RSItem.X2;
						}
						if (RSItem.Y1 > RS.Y1_Mask)
						{
							RS.Y1_Mask = RSItem.Y1;
						}
						if (RSItem.Y2 < RS.Y2_Mask)
						{
							RS.Y2_Mask = RSItem.Y2;
						}
					}
					RSCount = RSCount + 1;
				}
			}
			catch (Exception Exc)
			{
				string EM = Exc.Message;
			}
		}

		/// <summary>
		/// Joins row fragments of one barcode, first among Orientation 0 rows along X, then among
		/// Orientation 1 rows along Y, and finally removes every deleted row and every row with
		/// eight items or fewer from SG.BarList. A merge appends B's items to A, bridging them with
		/// B's leading space, widens A's bounds to cover B, and marks B deleted with zero counts.
		/// </summary>
		public void MergeBarcodes()
		{
			SG.BarList.Sort();
			for (int PrimaryIndex = 0; PrimaryIndex < SG.BarList.Count; PrimaryIndex++)
			{
				RowStatisticBar A = (RowStatisticBar) SG.BarList[PrimaryIndex];
				// A's last item and narrowest bar are read once per A, before any merges into it.
				RowStatisticBar.Item RSItemA2 = (RowStatisticBar.Item) A.Items[A.Items.Count - 1];
				int NarrowWidth = GetNarrowWidth(A);
				if (A.Orientation == 0 && !A.Deleted)
				{
					for (int SecondaryIndex = 0; SecondaryIndex < SG.BarList.Count; SecondaryIndex++)
					{
						RowStatisticBar B = (RowStatisticBar) SG.BarList[SecondaryIndex];
						RowStatisticBar.Item RSItemB1 = (RowStatisticBar.Item) B.Items[0];
						RowStatisticBar.Item RSItemB2 = (RowStatisticBar.Item) B.Items[1];
						// A fragment must begin with a space followed by a bar to be appended; any
						// row of the current orientation that does not is deleted here, whichever
						// A is being examined.
						if (RSItemB1.Black || !RSItemB2.Black)
						{
							if (B.Orientation == 0)
							{
								B.Count = 0;
								B.BarCount = 0;
								B.Deleted = true;
								continue;
							}
						}
						if (RSItemA2.Black && B.Orientation == 0 && !B.Deleted)
						{
							int NarrowWidthB = GetNarrowWidth(B);
							int NarrowWidthTrue;
							// The narrower of the two rows' narrowest bars sets the joining
							// distance below; GetNarrowWidth returns -1 for a row with no bars.
							if (NarrowWidth < NarrowWidthB)
							{
								NarrowWidthTrue = NarrowWidth;
							}
							else
							{
								NarrowWidthTrue = NarrowWidthB;
							}
							int DistanceBarcodes;
							// Gap along X from A's right edge to B's left edge, counted
							// inclusively, so A.X2 100 and B.X1 106 give 7. When B starts before A
							// ends, the value is A.X2 - B.X1 + 1 instead.
							if (B.X1 > A.X2)
							{
								DistanceBarcodes = B.X1 - A.X2 + 1;
							}
							else
							{
								DistanceBarcodes = A.X2 - B.X1 + 1;
							}
							// Rows merge when they are different rows, overlap vertically, and
							// their gap is below five narrow widths; with narrow widths 2 and 3
							// the limit uses 2, so a gap of 7 passes and a gap of 10 does not.
							if (A.Sequence != B.Sequence && !B.Deleted && A.Y2 > B.Y1 && A.Y1 < B.Y2 && DistanceBarcodes < NarrowWidthTrue*5)
							{
								int StdHeightA = A.Y2 - A.Y1 + 1;
								int StdHeightB = B.Y2 - B.Y1 + 1;
								// The two vertical spans must also nearly coincide: each row's top
								// plus 49% of its height must reach the other's top, and each
								// bottom minus 49% must not pass below the other's bottom. For A
								// spanning 10 to 50 (height 41, 49% about 20.09), B must start by
								// 30.09 and end at 29.91 or later, and B's own span is tested
								// against A likewise.
								if (A.Y1 + 0.49*StdHeightA >= B.Y1 && A.Y2 - 0.49*StdHeightA <= B.Y2 && B.Y1 + 0.49*StdHeightB >= A.Y1 && B.Y2 - 0.49*StdHeightB <= A.Y2)
								{
									if (B.X1 < A.X1)
									{
										A.X1 = B.X1;
									}
									if (B.X2 > A.X2)
									{
										A.X2 = B.X2;
									}
									if (B.Y1 < A.Y1)
									{
										A.Y1 = B.Y1;
									}
									if (B.Y2 > A.Y2)
									{
										A.Y2 = B.Y2;
									}
									int NoOfItemsB = B.Items.Count;
									// Appended items get Sequence values counting up from A's item
									// count plus 100000; the Orientation 1 pass uses an offset of
									// 10000.
									int Sequence = A.Items.Count + 100000;
									RSItemB1.Sequence = Sequence++;
									// B's leading space becomes the join: its width is the gap
									// from A's last item's TrueRight to B's first bar's TrueLeft,
									// inclusive, so TrueRight 100 and TrueLeft 106 give 7. It is
									// stored in both Width and TrueWidth so width candidates start
									// from it.
									RSItemB1.Width = RSItemB2.TrueLeft - RSItemA2.TrueRight + 1;
									RSItemB1.TrueWidth = RSItemB1.Width;
									A.Items.Add(RSItemB1);
									A.Count++;
									// The remaining items keep their widths; only bars raise
									// BarCount, while Count grows for every item.
									for (int ItemIndex = 1; ItemIndex < NoOfItemsB; ItemIndex++)
									{
										RowStatisticBar.Item MergedItem = (RowStatisticBar.Item) B.Items[ItemIndex];
										MergedItem.Sequence = Sequence++;
										A.Items.Add(MergedItem);
										if (MergedItem.Black)
										{
											A.BarCount++;
										}
										A.Count++;
									}
									B.BarCount = 0;
									B.Count = 0;
									B.Deleted = true;
								}
							}
						}
					}
				}
			}
			SG.BarList.Sort();
			for (int PrimaryIndex2 = 0; PrimaryIndex2 < SG.BarList.Count; PrimaryIndex2++)
			{
				RowStatisticBar A2 = (RowStatisticBar) SG.BarList[PrimaryIndex2];
				RowStatisticBar.Item RSItemA3 = (RowStatisticBar.Item) A2.Items[A2.Items.Count - 1];
				int NarrowWidth2 = GetNarrowWidth(A2);
				// Same merge along Y for Orientation 1 rows, comparing Y gaps and requiring X
				// overlap; this pass has no 49% span test.
				if (A2.Orientation == 1 && !A2.Deleted)
				{
					for (int SecondaryIndex2 = 0; SecondaryIndex2 < SG.BarList.Count; SecondaryIndex2++)
					{
						RowStatisticBar B2 = (RowStatisticBar) SG.BarList[SecondaryIndex2];
						RowStatisticBar.Item RSItemB3 = (RowStatisticBar.Item) B2.Items[0];
						RowStatisticBar.Item RSItemB4 = (RowStatisticBar.Item) B2.Items[1];
						if (RSItemB3.Black || !RSItemB4.Black)
						{
							if (B2.Orientation == 1)
							{
								B2.Count = 0;
								B2.BarCount = 0;
								B2.Deleted = true;
								continue;
							}
						}
						if (RSItemA3.Black && B2.Orientation == 1 && !B2.Deleted)
						{
							int NarrowWidthB2 = GetNarrowWidth(B2);
							int NarrowWidthTrue2;
							if (NarrowWidth2 < NarrowWidthB2)
							{
								NarrowWidthTrue2 = NarrowWidth2;
							}
							else
							{
								NarrowWidthTrue2 = NarrowWidthB2;
							}
							int DistanceBarcodes2;
							if (B2.Y1 > A2.Y2)
							{
								DistanceBarcodes2 = B2.Y1 - A2.Y2 + 1;
							}
							else
							{
								DistanceBarcodes2 = A2.Y2 - B2.Y1 + 1;
							}
							if (A2.Sequence != B2.Sequence && !B2.Deleted && A2.X2 > B2.X1 && A2.X1 < B2.X2 && DistanceBarcodes2 < NarrowWidthTrue2*5)
							{
								if (B2.Y1 < A2.Y1)
								{
									A2.Y1 = B2.Y1;
								}
								if (B2.Y2 > A2.Y2)
								{
									A2.Y2 = B2.Y2;
								}
								if (B2.X1 < A2.X1)
								{
									A2.X1 = B2.X1;
								}
								if (B2.X2 > A2.X2)
								{
									A2.X2 = B2.X2;
								}
								int NoOfItemsB2 = B2.Items.Count;
								int Sequence2 = A2.Items.Count + 10000;
								RSItemB3.Sequence = Sequence2++;
								RSItemB3.Width = RSItemB4.TrueLeft - RSItemA3.TrueRight + 1;
								RSItemB3.TrueWidth = RSItemB3.Width;
								A2.Items.Add(RSItemB3);
								A2.Count++;
								for (int ItemIndex2 = 1; ItemIndex2 < NoOfItemsB2; ItemIndex2++)
								{
									RowStatisticBar.Item MergedItem2 = (RowStatisticBar.Item) B2.Items[ItemIndex2];
									MergedItem2.Sequence = Sequence2++;
									A2.Items.Add(MergedItem2);
									if (MergedItem2.Black)
									{
										A2.BarCount++;
									}
									A2.Count++;
								}
								B2.BarCount = 0;
								B2.Count = 0;
								B2.Deleted = true;
							}
						}
					}
				}
			}
			SG.BarList.Sort();
			// Rows with eight items or fewer are marked for removal along with those deleted
			// above.
			for (int I = SG.BarList.Count - 1; I >= 0; I--)
			{
				RowStatisticBar RS = (RowStatisticBar) SG.BarList[I];
				if (RS.Items.Count <= 8)
				{
					RS.Deleted = true;
				}
			}
			// Removes deleted rows one at a time, restarting the scan after each RemoveAt so
			// indexes stay valid; the loop ends after a scan that finds no deleted row. Count
			// covers the empty-list case, where the scan body never runs.
			bool Exists = true;
			int Count = 0;
			while (Exists)
			{
				if (Count > SG.BarList.Count)
				{
					Exists = false;
				}
				Count++;
				for (int Index = 0; Index < SG.BarList.Count; Index++)
				{
					Exists = false;
					if (Index < SG.BarList.Count)
					{
						RowStatisticBar RS = (RowStatisticBar) SG.BarList[Index];
						if (RS.Deleted)
						{
							SG.BarList.RemoveAt(Index);
							Exists = true;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Smallest Width among the row's bars, or -1 when it has none; spaces are ignored.
		/// </summary>
		private int GetNarrowWidth(RowStatisticBar RS1)
		{
			RowStatisticBar R = RS1;
			int Narrow_Width = -1;
			for (int I = 0; I < R.Items.Count; I++)
			{
				RowStatisticBar.Item RSItem = (RowStatisticBar.Item) R.Items[I];
				if (Narrow_Width < 0 || Narrow_Width > RSItem.Width)
				{
					if (RSItem.Black)
					{
						Narrow_Width = RSItem.Width;
					}
				}
			}
			return Narrow_Width;
		}

		/// <summary>
		/// Counts characters with status No_Error as valid and all others as invalid; these counts
		/// drive the best-result comparisons.
		/// </summary>
		private void UpdateCharacterStatistics(RowStatisticBar RS1)
		{
			RowStatisticBar.Character RC;
			int CharacterCount = RS1.Characters.Count;
			int ValidCount = 0;
			int InvalidCount = 0;
			int I = 0;
			while (I < CharacterCount)
			{
				RC = (RowStatisticBar.Character) RS1.Characters[I];
				if (RC.StatusCode == StatusCodeTypes.No_Error)
				{
					ValidCount += 1;
				}
				else
				{
					InvalidCount += 1;
				}
				I = I + 1;
			}
			RS1.ValidCount = ValidCount;
			RS1.InvalidCount = InvalidCount;
		}

		/// <summary>
		/// Decides whether the best recorded result should replace the row's current one, checking
		/// in order: current value empty but best not; current failed but best error-free; current
		/// undefined but best not; best undefined, which keeps the current; and finally more
		/// invalid characters now than in the best. InvalidCount 2 against BestInvalidCount 1
		/// restores the best.
		/// </summary>
		private bool ValidateBarcode(RowStatisticBar pRS, bool pStatus)
		{
			if (pRS.BarcodeValue.Trim().Length == 0 && pRS.BestBarcodeValue.Trim().Length > 0)
			{
				return true;
			}
			if (pRS.StatusCode != StatusCodeTypes.No_Error && pRS.BestStatusCode == StatusCodeTypes.No_Error)
			{
				return true;
			}
			if (pRS.StatusCode == StatusCodeTypes.Undefined_Barcode && pRS.BestStatusCode != StatusCodeTypes.Undefined_Barcode)
			{
				return true;
			}
			if (pRS.BestStatusCode == StatusCodeTypes.Undefined_Barcode)
			{
				return false;
			}
			if (pRS.InvalidCount > pRS.BestInvalidCount)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Refreshes the valid and invalid counts, then ignores attempts with an empty value or
		/// Undefined_Barcode status. Otherwise the attempt becomes the new best when it is
		/// error-free and the best is not, else when it has fewer invalid characters, else when it
		/// has more valid ones. With neither error-free, a best of 3 valid and 2 invalid is
		/// replaced by an attempt with 4 valid and 2 invalid through the last rule.
		/// </summary>
		private void UpdateBestBarcodeStatistics(RowStatisticBar RS1, BarcodeTypes Onthisbarcode)
		{
			UpdateCharacterStatistics(RS1);
			if (RS1.BarcodeValue.Trim().Length == 0)
			{
				return;
			}
			if (RS1.StatusCode == StatusCodeTypes.Undefined_Barcode)
			{
				return;
			}
			if (RS1.StatusCode == StatusCodeTypes.No_Error && RS1.BestStatusCode != StatusCodeTypes.No_Error)
			{
				UpdatePropertiesToBestFound(RS1, Onthisbarcode);
				return;
			}
			if (RS1.BestInvalidCount > RS1.InvalidCount)
			{
				UpdatePropertiesToBestFound(RS1, Onthisbarcode);
				return;
			}
			if (RS1.BestValidCount < RS1.ValidCount)
			{
				UpdatePropertiesToBestFound(RS1, Onthisbarcode);
			}
		}

		/// <summary>
		/// Snapshots the current value, status, counts and type, with BestLength as valid plus
		/// invalid characters.
		/// </summary>
		private void UpdatePropertiesToBestFound(RowStatisticBar RS1, BarcodeTypes Onthisbarcode)
		{
			RS1.BestBarcodeValue = RS1.BarcodeValue;
			RS1.BestStatusCode = RS1.StatusCode;
			RS1.BestStatusMessage = RS1.StatusMessage;
			RS1.BestLength = RS1.ValidCount + RS1.InvalidCount;
			RS1.BestBarcodeType = Onthisbarcode;
			RS1.BestValidCount = RS1.ValidCount;
			RS1.BestInvalidCount = RS1.InvalidCount;
		}

		/// <summary>
		/// Copies the snapshot back into the visible fields. BarcodeType becomes the type recorded
		/// with the best attempt, which for failures inside Process_Code128 and Process_Code93 is
		/// Code128 or Code93 whatever variant was requested.
		/// </summary>
		private void AssignBestBarcodeToOriginal(RowStatisticBar RS1)
		{
			RS1.BarcodeValue = RS1.BestBarcodeValue;
			RS1.StatusCode = RS1.BestStatusCode;
			RS1.StatusMessage = RS1.BestStatusMessage;
			RS1.CharacterLength = RS1.BestLength;
			RS1.BarcodeType = RS1.BestBarcodeType;
			RS1.ValidCount = RS1.BestValidCount;
			RS1.InvalidCount = RS1.BestInvalidCount;
		}

		/// <summary>
		/// Decodes a Codabar row in three passes: group items into characters, turn each
		/// character's widths into a 1/0 module string and look it up, then assemble the value and
		/// check start and stop characters. The return reflects character translation and
		/// exceptions only; a start or stop failure changes StatusCode but not the result.
		/// </summary>
		public bool Process_Codabar(RowStatisticBar RS)
		{
			int I = 0;
			int CountRSFItems = 0;
			int NarrowWidth = 0;
			string BinaryChars = "";
			int CharacterCount = 0;
			bool Status1 = true;
			bool Status2 = true;
			RowStatisticBar.Character RC = new RowStatisticBar.Character();
			try
			{
				RowStatisticBar.Item RSItem;
				RowStatisticBar.CharacterItem RCItem;
				{
					int RSCount = 0;
					while (RSCount < RS.Count)
					{
						// Every eighth item starts a new character and is itself skipped as the
						// gap between characters, so items 1 to 7 form the first character, 9 to
						// 15 the second, and item 0 is never used.
						if (RSCount%8 == 0)
						{
							RC = new RowStatisticBar.Character();
							RC.Sequence = I++;
							CountRSFItems = -1;
							RS.Characters.Add(RC);
							RSCount++;
						}
						RSItem = (RowStatisticBar.Item) RS.Items[RSCount];
						RCItem = new RowStatisticBar.CharacterItem();
						RCItem.Sequence = CountRSFItems++;
						RCItem.Width = RSItem.Width;
						RCItem.Black = RSItem.Black;
						RC.CharacterItems.Add(RCItem);
						RSCount = RSCount + 1;
					}
				}
				// One narrow width serves the whole row: an element at least twice it is wide and
				// written as two modules, otherwise one. With narrow 2, a bar of 2 gives "1" and a
				// space of 5 gives "00".
				NarrowWidth = GetNarrowWidth(RS);
				BinaryChars = "";
				CharacterCount = RS.Characters.Count;
				{
					int RSCharCount = 0;
					while (RSCharCount < CharacterCount)
					{
						RC = (RowStatisticBar.Character) RS.Characters[RSCharCount];
						RC.BinaryValues = "";
						int CharItemCount = RC.CharacterItems.Count;
						int I2 = 0;
						while (I2 < CharItemCount)
						{
							RCItem = (RowStatisticBar.CharacterItem) RC.CharacterItems[I2];
							BinaryChars = "0";
							if (RCItem.Black)
							{
								BinaryChars = "1";
							}
							if (RCItem.Width >= NarrowWidth*2)
							{
								BinaryChars = BinaryChars + BinaryChars;
							}
							RC.BinaryValues = RC.BinaryValues.Trim() + BinaryChars.Trim();
							I2 = I2 + 1;
						}
						// Each failing character overwrites the row status, so the row ends with
						// the status of the last failure.
						Status2 = ValidateCodabarCharacter(ref RC);
						if (!Status2)
						{
							RS.StatusCode = RC.StatusCode;
							RS.StatusMessage = RC.StatusMessage;
							Status1 = false;
						}
						RSCharCount = RSCharCount + 1;
					}
				}
				RS.BarcodeValue = "";
				{
					int I3 = 0;
					while (I3 < CharacterCount)
					{
						RC = (RowStatisticBar.Character) RS.Characters[I3];
						// Error-free data characters always appear in the value, start characters
						// only when StartStopCodesDisplay is set. Failed characters add
						// ErrorCharacter only with DisplayErrors; otherwise they are left out of
						// the value.
						if (RC.StatusCode == StatusCodeTypes.No_Error)
						{
							if (RC.CharacterType == CharacterTypes.DataCharacter || (RC.CharacterType == CharacterTypes.StartCharacter && _StartStopCodesDisplay))
							{
								RS.BarcodeValue = RS.BarcodeValue + RC.CharacterValue;
							}
						}
						else if (_DisplayErrors)
						{
							RS.BarcodeValue = RS.BarcodeValue + _ErrorCharacter.ToString();
						}
						I3 = I3 + 1;
					}
				}
				// When start and stop codes are required, both the first and last characters must
				// be start-type characters; a bad first gives Invalid_Start_Character, a bad last
				// Invalid_Stop_Character, and both together Invalid_Start_Stop_Characters.
				if (RS.StatusCode == StatusCodeTypes.No_Error && _StartStopCodesRequired)
				{
					RC = (RowStatisticBar.Character) RS.Characters[0];
					if (RC.CharacterType != CharacterTypes.StartCharacter)
					{
						RS.StatusCode = StatusCodeTypes.Invalid_Start_Character;
					}
					RC = (RowStatisticBar.Character) RS.Characters[RS.Characters.Count - 1];
					if (RC.CharacterType != CharacterTypes.StartCharacter)
					{
						if (RS.StatusCode == StatusCodeTypes.Invalid_Start_Character)
						{
							RS.StatusCode = StatusCodeTypes.Invalid_Start_Stop_Characters;
						}
						else
						{
							RS.StatusCode = StatusCodeTypes.Invalid_Stop_Character;
						}
					}
				}
				return Status1;
			}
			catch (Exception Exc)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_Barcode;
				RS.StatusMessage = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Looks the module string up in a fixed table, setting the character value and marking
		/// four patterns as start characters. An unknown string gets Unable_To_Translate and the
		/// ErrorCharacter value, and the result is true only for a matched pattern. RC1 is the same
		/// object the caller holds, so the updates are visible to it.
		/// </summary>
		private bool ValidateCodabarCharacter(ref RowStatisticBar.Character RC)
		{
			RowStatisticBar.Character RC1 = RC;
			char Char = _ErrorCharacter;
			CharacterTypes CharType = CharacterTypes.DataCharacter;
			RC1.StatusCode = StatusCodeTypes.No_Error;
			try
			{
				switch (RC1.BinaryValues)
				{
					case "101001101101":
					{
						Char = '0';
						break;
					}
					case "110100101011":
					{
						Char = '1';
						break;
					}
					case "101100101011":
					{
						Char = '2';
						break;
					}
					case "110110010101":
					{
						Char = '3';
						break;
					}
					case "101001101011":
					{
						Char = '4';
						break;
					}
					case "110100110101":
					{
						Char = '5';
						break;
					}
					case "101100110101":
					{
						Char = '6';
						break;
					}
					case "101001011011":
					{
						Char = '7';
						break;
					}
					case "110100101101":
					{
						Char = '8';
						break;
					}
					case "101100101101":
					{
						Char = '9';
						break;
					}
					case "101101001011":
					{
						Char = '-';
						break;
					}
					case "101100100101":
					{
						Char = '$';
						break;
					}
					case "1101011011":
					{
						Char = ':';
						break;
					}
					case "11011011011":
					{
						Char = '/';
						break;
					}
					case "11011010101":
					{
						Char = '.';
						break;
					}
					case "10110110101":
					{
						Char = '+';
						break;
					}
					case "1011001001011":
					{
						Char = 'A';
						CharType = CharacterTypes.StartCharacter;
						break;
					}
					case "1001011011011":
					{
						Char = 'B';
						CharType = CharacterTypes.StartCharacter;
						break;
					}
					case "1010010011011":
					{
						Char = 'C';
						CharType = CharacterTypes.StartCharacter;
						break;
					}
					case "1010011001011":
					{
						Char = 'D';
						CharType = CharacterTypes.StartCharacter;
						break;
					}
					default:
					{
						RC1.StatusCode = StatusCodeTypes.Unable_To_Translate;
						RC1.StatusMessage = "Unable to translate barcode to value.";
						break;
					}
				}
				RC1.CharacterValue = Char.ToString();
				RC1.CharacterType = CharType;
				return RC1.StatusCode == StatusCodeTypes.No_Error;
			}
			catch (Exception)
			{
				RC1.StatusCode = StatusCodeTypes.Unable_To_Translate;
				RC1.StatusMessage = "Unable to translate barcode to value.";
				return false;
			}
		}

		/// <summary>
		/// Retries Code 93 decoding with width offsets 2, 1 and 0 added to every bar and space,
		/// stopping at the first success. Each failed attempt is offered to
		/// UpdateBestBarcodeStatistics under plain Code93, so a partial result can still win.
		/// </summary>
		public bool Process_Code93(RowStatisticBar RS, BarcodeTypes pBarcodeType)
		{
			bool Status1 = true;
			int LongestCount = 0;
			try
			{
				int I = 2;
				while (I >= 0)
				{
					Status1 = Process_Code93_Iteration(RS, pBarcodeType, I, I);
					if (Status1)
					{
						break;
					}
					if (RS.BarcodeValue.Trim().Length > LongestCount)
					{
						LongestCount = RS.BarcodeValue.Trim().Length;
					}
					UpdateBestBarcodeStatistics(RS, BarcodeTypes.Code93);
					I = I - 1;
				}
				return Status1;
			}
			catch (Exception Exc)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_Barcode;
				RS.StatusMessage = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// One Code 93 decode with fixed offsets: groups items by six, builds a module string per
		/// character, looks each up, then checks start and stop, checksums, and assembles the
		/// value. Any failure clears Status1, but every step still runs, so the value and status
		/// describe the whole attempt.
		/// </summary>
		public bool Process_Code93_Iteration(RowStatisticBar RS, BarcodeTypes pBarcodeType, int pBlackOffset, int pWhiteOffset)
		{
			int I = 0;
			int CountRSFItems = 0;
			int CountChars = 0;
			int LocalCount = 0;
			int NarrowWidth = -1;
			string BinaryChars = "";
			bool Status1 = true;
			bool Status2 = true;
			RowStatisticBar.Character RC = new RowStatisticBar.Character();
			try
			{
				// Characters are cleared first, so characters from an earlier offset are not
				// reused.
				ResetBarcodeValues(RS);
				RowStatisticBar.CharacterItem RCItem;
				{
					int RSCount = 0;
					while (RSCount < RS.Items.Count)
					{
						RowStatisticBar.Item RSItem = (RowStatisticBar.Item) RS.Items[RSCount];
						// Six items make one character; the narrowest adjusted width over the
						// whole row becomes the module size used for every character below.
						if (RSCount%6 == 0)
						{
							RC = new RowStatisticBar.Character();
							RC.Sequence = I++;
							CountRSFItems = 0;
							RS.Characters.Add(RC);
						}
						RSItem = (RowStatisticBar.Item) RS.Items[RSCount];
						RCItem = new RowStatisticBar.CharacterItem();
						RCItem.Sequence = CountRSFItems++;
						if (!RSItem.Black)
						{
							RCItem.Width = RSItem.Width + pWhiteOffset;
						}
						else
						{
							RCItem.Width = RSItem.Width + pBlackOffset;
						}
						RCItem.Black = RSItem.Black;
						RC.CharacterItems.Add(RCItem);
						if (RC.NarrowWidth < 0 || RCItem.Width < RC.NarrowWidth)
						{
							RC.NarrowWidth = RCItem.Width;
						}
						if (NarrowWidth < 0 || RCItem.Width < NarrowWidth)
						{
							NarrowWidth = RCItem.Width;
						}
						RC.WidthSum = RC.WidthSum + RCItem.Width;
						RSCount = RSCount + 1;
					}
				}
				BinaryChars = "";
				CountChars = RS.Characters.Count;
				{
					int Count = 0;
					while (Count < CountChars)
					{
						RC = (RowStatisticBar.Character) RS.Characters[Count];
						RC.BinaryValues = "";
						int LowerNarrowWidthRange = NarrowWidth - 1;
						int UpperNarrowWidthRange = NarrowWidth + 1;
						if (LowerNarrowWidthRange <= 0)
						{
							LowerNarrowWidthRange = 1;
						}
						if (UpperNarrowWidthRange <= 0)
						{
							UpperNarrowWidthRange = 1;
						}
						LocalCount = RC.CharacterItems.Count;
						// Tries compensation -1, 0 and +1 in GetBinaryChars until the string is
						// nine modules long; if none fits, the +1 string is kept and fails the
						// lookup. With narrow 3, a width of 6 yields "1", "11" or "111" for the
						// three values.
						int I2 = -1;
						while (I2 <= 1)
						{
							RC.BinaryValues = "";
							int RSItemCount = 0;
							while (RSItemCount < LocalCount)
							{
								RCItem = (RowStatisticBar.CharacterItem) RC.CharacterItems[RSItemCount];
								BinaryChars = GetBinaryChars(NarrowWidth, RCItem.Black, RCItem.Width, I2);
								RC.BinaryValues = RC.BinaryValues.Trim() + BinaryChars.Trim();
								RSItemCount = RSItemCount + 1;
							}
							if (RC.BinaryValues.Trim().Length == 9)
							{
								break;
							}
							I2 = I2 + 1;
						}
						Status2 = ValidateCode93Character(ref RC);
						if (!Status2)
						{
							RS.StatusCode = RC.StatusCode;
							RS.StatusMessage = RC.StatusMessage;
							Status1 = false;
						}
						Count = Count + 1;
					}
				}
				// A missing start or stop star is recorded on the row as Invalid_CheckSum_Value,
				// while the character itself holds the start or stop status.
				Status2 = ProcessCode93_ValidateStartStopCharacters(RS);
				if (!Status2)
				{
					RS.StatusCode = StatusCodeTypes.Invalid_CheckSum_Value;
					Status1 = false;
				}
				Status2 = UpdateCode93CharacterStatistics(RS);
				if (!Status2)
				{
					Status1 = false;
				}
				// The value is assembled even after failures; for Code93Extended it is rebuilt
				// from BarcodeRawValue through the same full-ASCII conversion used for Code 39.
				UpdateBarcodeValue(RS);
				if (pBarcodeType == BarcodeTypes.Code93Extended)
				{
					RS.BarcodeValue = Code39_ConvertFullAscii(RS.BarcodeRawValue);
				}
				return Status1;
			}
			catch (Exception Exc)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_Barcode;
				RS.StatusMessage = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Looks up the nine-module string, setting CharacterUnit and its checksum value; the star
		/// pattern is marked StartStopCharacter with value 0. An unknown string leaves
		/// CharacterUnit as ErrorCharacter and gets Unable_To_Translate with the string in the
		/// message.
		/// </summary>
		private bool ValidateCode93Character(ref RowStatisticBar.Character RC)
		{
			RowStatisticBar.Character RCItem = RC;
			RCItem.CharacterUnit = _ErrorCharacter;
			RCItem.CheckSum = 0;
			RCItem.CharacterType = CharacterTypes.DataCharacter;
			RCItem.StatusCode = StatusCodeTypes.No_Error;
			try
			{
				switch (RCItem.BinaryValues)
				{
					case "100010100":
					{
						RCItem.CharacterUnit = '0';
						RCItem.CheckSum = 0;
						break;
					}
					case "101001000":
					{
						RCItem.CharacterUnit = '1';
						RCItem.CheckSum = 1;
						break;
					}
					case "101000100":
					{
						RCItem.CharacterUnit = '2';
						RCItem.CheckSum = 2;
						break;
					}
					case "101000010":
					{
						RCItem.CharacterUnit = '3';
						RCItem.CheckSum = 3;
						break;
					}
					case "100101000":
					{
						RCItem.CharacterUnit = '4';
						RCItem.CheckSum = 4;
						break;
					}
					case "100100100":
					{
						RCItem.CharacterUnit = '5';
						RCItem.CheckSum = 5;
						break;
					}
					case "100100010":
					{
						RCItem.CharacterUnit = '6';
						RCItem.CheckSum = 6;
						break;
					}
					case "101010000":
					{
						RCItem.CharacterUnit = '7';
						RCItem.CheckSum = 7;
						break;
					}
					case "100010010":
					{
						RCItem.CharacterUnit = '8';
						RCItem.CheckSum = 8;
						break;
					}
					case "100001010":
					{
						RCItem.CharacterUnit = '9';
						RCItem.CheckSum = 9;
						break;
					}
					case "110101000":
					{
						RCItem.CharacterUnit = 'A';
						RCItem.CheckSum = 10;
						break;
					}
					case "110100100":
					{
						RCItem.CharacterUnit = 'B';
						RCItem.CheckSum = 11;
						break;
					}
					case "110100010":
					{
						RCItem.CharacterUnit = 'C';
						RCItem.CheckSum = 12;
						break;
					}
					case "110010100":
					{
						RCItem.CharacterUnit = 'D';
						RCItem.CheckSum = 13;
						break;
					}
					case "110010010":
					{
						RCItem.CharacterUnit = 'E';
						RCItem.CheckSum = 14;
						break;
					}
					case "110001010":
					{
						RCItem.CharacterUnit = 'F';
						RCItem.CheckSum = 15;
						break;
					}
					case "101101000":
					{
						RCItem.CharacterUnit = 'G';
						RCItem.CheckSum = 16;
						break;
					}
					case "101100100":
					{
						RCItem.CharacterUnit = 'H';
						RCItem.CheckSum = 17;
						break;
					}
					case "101100010":
					{
						RCItem.CharacterUnit = 'I';
						RCItem.CheckSum = 18;
						break;
					}
					case "100110100":
					{
						RCItem.CharacterUnit = 'J';
						RCItem.CheckSum = 19;
						break;
					}
					case "100011010":
					{
						RCItem.CharacterUnit = 'K';
						RCItem.CheckSum = 20;
						break;
					}
					case "101011000":
					{
						RCItem.CharacterUnit = 'L';
						RCItem.CheckSum = 21;
						break;
					}
					case "101001100":
					{
						RCItem.CharacterUnit = 'M';
						RCItem.CheckSum = 22;
						break;
					}
					case "101000110":
					{
						RCItem.CharacterUnit = 'N';
						RCItem.CheckSum = 23;
						break;
					}
					case "100101100":
					{
						RCItem.CharacterUnit = 'O';
						RCItem.CheckSum = 24;
						break;
					}
					case "100010110":
					{
						RCItem.CharacterUnit = 'P';
						RCItem.CheckSum = 25;
						break;
					}
					case "110110100":
					{
						RCItem.CharacterUnit = 'Q';
						RCItem.CheckSum = 26;
						break;
					}
					case "110110010":
					{
						RCItem.CharacterUnit = 'R';
						RCItem.CheckSum = 27;
						break;
					}
					case "110101100":
					{
						RCItem.CharacterUnit = 'S';
						RCItem.CheckSum = 28;
						break;
					}
					case "110100110":
					{
						RCItem.CharacterUnit = 'T';
						RCItem.CheckSum = 29;
						break;
					}
					case "110010110":
					{
						RCItem.CharacterUnit = 'U';
						RCItem.CheckSum = 30;
						break;
					}
					case "110011010":
					{
						RCItem.CharacterUnit = 'V';
						RCItem.CheckSum = 31;
						break;
					}
					case "101101100":
					{
						RCItem.CharacterUnit = 'W';
						RCItem.CheckSum = 32;
						break;
					}
					case "101100110":
					{
						RCItem.CharacterUnit = 'X';
						RCItem.CheckSum = 33;
						break;
					}
					case "100110110":
					{
						RCItem.CharacterUnit = 'Y';
						RCItem.CheckSum = 34;
						break;
					}
					case "100111010":
					{
						RCItem.CharacterUnit = 'Z';
						RCItem.CheckSum = 35;
						break;
					}
					case "100101110":
					{
						RCItem.CharacterUnit = '-';
						RCItem.CheckSum = 36;
						break;
					}
					case "111010100":
					{
						RCItem.CharacterUnit = '.';
						RCItem.CheckSum = 37;
						break;
					}
					case "111010010":
					{
						RCItem.CharacterUnit = ' ';
						RCItem.CheckSum = 38;
						break;
					}
					case "111001010":
					{
						RCItem.CharacterUnit = '$';
						RCItem.CheckSum = 39;
						break;
					}
					case "101101110":
					{
						RCItem.CharacterUnit = '/';
						RCItem.CheckSum = 40;
						break;
					}
					case "101110110":
					{
						RCItem.CharacterUnit = '+';
						RCItem.CheckSum = 41;
						break;
					}
					case "110101110":
					{
						RCItem.CharacterUnit = '%';
						RCItem.CheckSum = 42;
						break;
					}
					case "100100110":
					{
						RCItem.CharacterUnit = '$';
						RCItem.CheckSum = 43;
						break;
					}
					case "111011010":
					{
						RCItem.CharacterUnit = '%';
						RCItem.CheckSum = 44;
						break;
					}
					case "111010110":
					{
						RCItem.CharacterUnit = '/';
						RCItem.CheckSum = 45;
						break;
					}
					case "101011110":
					{
						RCItem.CharacterUnit = '*';
						RCItem.CharacterType = CharacterTypes.StartStopCharacter;
						RCItem.CheckSum = 0;
						break;
					}
					default:
					{
						RCItem.StatusCode = StatusCodeTypes.Unable_To_Translate;
						RCItem.StatusMessage = "Unable to translate the following value into a valid Code 93 character: " + RCItem.BinaryValues;
						break;
					}
				}
				if (RCItem.StatusCode == StatusCodeTypes.No_Error)
				{
					return true;
				}
				return false;
			}
			catch (Exception Exc)
			{
				RCItem.StatusCode = StatusCodeTypes.Unable_To_Translate;
				RCItem.StatusMessage = "Unable to translate the barcode to a valid Code 93 character. " + Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Relabels a leading star as StartCharacter and a trailing star as StopCharacter, which
		/// UpdateBarcodeValue needs in order to recognise them. With StartStopCodesRequired, a
		/// first or last character that is not a star fails; without it, such characters are left
		/// as they are.
		/// </summary>
		private bool ProcessCode93_ValidateStartStopCharacters(RowStatisticBar pRS)
		{
			bool Status = true;
			RowStatisticBar RS = pRS;
			RowStatisticBar.Character RC = (RowStatisticBar.Character) RS.Characters[0];
			if (RC.CharacterType == CharacterTypes.StartStopCharacter)
			{
				RC.CharacterType = CharacterTypes.StartCharacter;
			}
			else if (_StartStopCodesRequired)
			{
				RC.StatusCode = StatusCodeTypes.Invalid_Start_Character;
				RC.StatusMessage = "Invalid start character";
				return false;
			}
			RC = (RowStatisticBar.Character) RS.Characters[RS.Characters.Count - 1];
			if (RC.CharacterType == CharacterTypes.StartStopCharacter)
			{
				RC.CharacterType = CharacterTypes.StopCharacter;
			}
			else if (_StartStopCodesRequired)
			{
				RC.StatusCode = StatusCodeTypes.Invalid_Stop_Character;
				RC.StatusMessage = "Invalid stop character";
				return false;
			}
			return Status;
		}

		/// <summary>
		/// Checks the two Code 93 check characters, C third from last and K second from last, the
		/// last being the stop. C sums values from the character before C back to the first with
		/// weights 1, 2, 3 and so on, restarting after 20, mod 47; K starts at C itself and
		/// restarts after 15. For star, A(10), B(11), C worth 31, K, star: C = (11*1 + 10*2 + 0*3)
		/// mod 47 = 31 and K = (31*1 + 11*2 + 10*3 + 0*4) mod 47 = 36.
		/// </summary>
		private bool UpdateCode93CharacterStatistics(RowStatisticBar pRS)
		{
			RowStatisticBar RS = pRS;
			RowStatisticBar.Character RC;
			RowStatisticBar.Character RCC;
			RowStatisticBar.Character RCK;
			int CharacterCount = RS.Characters.Count;
			int Count = 1;
			RS.CheckSum = 0;
			RS.CheckSum2 = 0;
			// Both sums were zeroed just above, so with Checksum off the row reports zero
			// checksums and success.
			if (!Checksum)
			{
				return true;
			}
			// Fewer than three characters makes these indexes negative; the exception reaches the
			// handler in Process_Code93_Iteration, which marks the row Invalid_Barcode. Both check
			// characters are relabelled CheckSumCharacter so the value shows them only with
			// DisplayChecksum.
			RCC = (RowStatisticBar.Character) RS.Characters[RS.Characters.Count - 3];
			RCK = (RowStatisticBar.Character) RS.Characters[RS.Characters.Count - 2];
			RCC.CharacterType = CharacterTypes.CheckSumCharacter;
			RCK.CharacterType = CharacterTypes.CheckSumCharacter;
			int I = CharacterCount - 4;
			while (I >= 0)
			{
				RC = (RowStatisticBar.Character) RS.Characters[I];
				RS.CheckSum = RS.CheckSum + RC.CheckSum*Count;
				Count = Count + 1;
				if (Count > 20)
				{
					Count = 1;
				}
				I = I - 1;
			}
			RS.CheckSum = RS.CheckSum%47;
			Count = 1;
			int Count2 = CharacterCount - 3;
			while (Count2 >= 0)
			{
				RC = (RowStatisticBar.Character) RS.Characters[Count2];
				RS.CheckSum2 = RS.CheckSum2 + RC.CheckSum*Count;
				Count = Count + 1;
				if (Count > 15)
				{
					Count = 1;
				}
				Count2 = Count2 - 1;
			}
			RS.CheckSum2 = RS.CheckSum2%47;
			if (RCC.CheckSum != RS.CheckSum)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_CheckSum_Value;
				RS.StatusMessage = "Checksum value 'C' " + RCC.CheckSum.ToString() + " does not equal calculated checksum value " + RS.CheckSum.ToString();
				return false;
			}
			if (RCK.CheckSum != RS.CheckSum2)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_CheckSum_Value;
				RS.StatusMessage = "Checksum value 'K' " + RCK.CheckSum.ToString() + " does not equal calculated checksum value " + RS.CheckSum2.ToString();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Appends characters to BarcodeValue by type: translated data characters always, start and
		/// stop characters with StartStopCodesDisplay, checksum characters with DisplayChecksum. An
		/// untranslatable data character only gets ErrorCharacter in its CharacterValue when
		/// DisplayErrors is set and adds nothing to the value. The result is also kept as
		/// BarcodeRawValue for the extended conversion.
		/// </summary>
		private void UpdateBarcodeValue(RowStatisticBar pRS)
		{
			RowStatisticBar RS = pRS;
			int CharCount = RS.Characters.Count;
			{
				RowStatisticBar.Character RC;
				int Count = 0;
				while (Count < CharCount)
				{
					RC = (RowStatisticBar.Character) RS.Characters[Count];
					if (RC.CharacterType == CharacterTypes.DataCharacter)
					{
						if (RC.StatusCode == StatusCodeTypes.Unable_To_Translate)
						{
							if (_DisplayErrors)
							{
								RC.CharacterValue = _ErrorCharacter.ToString().Trim();
							}
						}
						else
						{
							RC.CharacterValue = RC.CharacterUnit.ToString();
							RS.BarcodeValue = RS.BarcodeValue + RC.CharacterUnit.ToString();
						}
					}
					else
					{
						if (_StartStopCodesDisplay && (RC.CharacterType == CharacterTypes.StartCharacter || RC.CharacterType == CharacterTypes.StopCharacter))
						{
							RC.CharacterValue = RC.CharacterUnit.ToString();
							RS.BarcodeValue = RS.BarcodeValue + RC.CharacterUnit.ToString();
						}
						else if (RC.CharacterType == CharacterTypes.CheckSumCharacter && _DisplayChecksum)
						{
							RC.CharacterValue = RC.CharacterUnit.ToString();
							RS.BarcodeValue = RS.BarcodeValue + RC.CharacterUnit.ToString();
						}
					}
					++Count;
				}
			}
			RS.BarcodeRawValue = RS.BarcodeValue;
		}

		/// <summary>
		/// Retries EAN-13 and UPC-A decoding with equal offsets 0, 1 and 2 on bars and spaces,
		/// stopping at the first success and recording each failure as a best-result candidate
		/// under the requested type.
		/// </summary>
		public bool Process_EAN13(RowStatisticBar RS, BarcodeTypes pBarcodeType)
		{
			bool Status = true;
			try
			{
				int Count = 0;
				while (Count <= 2)
				{
					Status = Process_EAN13_Iteration(RS, pBarcodeType, Count, Count);
					if (Status)
					{
						break;
					}
					UpdateBestBarcodeStatistics(RS, pBarcodeType);
					Count += 1;
				}
				return Status;
			}
			catch (Exception Exc)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_Barcode;
				RS.StatusMessage = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Splits the 59 items left after PreProcess into fixed ranges: items 0 to 2 as the start
		/// guard, 3 to 26 as six left digits of four items, 27 to 31 as the middle guard, and 32 to
		/// 58 as six right-side characters plus the end guard, giving 15 characters. A row with
		/// fewer items throws and is marked Invalid_Barcode; a count other than 15 characters is
		/// rejected directly.
		/// </summary>
		public bool Process_EAN13_Iteration(RowStatisticBar RS, BarcodeTypes pBarcodeType, int pBlackOffset, int pWhiteOffset)
		{
			int ItemCount = 0;
			int CharCount = 0;
			string BinaryChars = "";
			bool Status1 = true;
			bool Status2 = true;
			int NarrowWidth = -1;
			int Parity = 0;
			int First = 0;
			int Middle = 7;
			int Last = 14;
			try
			{
				RowStatisticBar.Character RC = new RowStatisticBar.Character();
				ResetBarcodeValues(RS);
				RS.NarrowWidth = -1;
				RowStatisticBar.CharacterItem RCItem;
				int BP1 = 3;
				int BP2 = 5;
				int BP3 = 4;
				int LowerRange = 0;
				int UpperRange = 0;
				LowerRange = 0;
				UpperRange = LowerRange + BP1 - 1;
				ProcessCharacter(RS, LowerRange, UpperRange, 3, pBlackOffset, pWhiteOffset);
				LowerRange = UpperRange + 1;
				UpperRange = LowerRange + 6*BP3 - 1;
				ProcessCharacter(RS, LowerRange, UpperRange, 4, pBlackOffset, pWhiteOffset);
				LowerRange = UpperRange + 1;
				UpperRange = LowerRange + BP2 - 1;
				ProcessCharacter(RS, LowerRange, UpperRange, 5, pBlackOffset, pWhiteOffset);
				LowerRange = UpperRange + 1;
				UpperRange = LowerRange + 6*BP3 + BP1 - 1;
				ProcessCharacter(RS, LowerRange, UpperRange, 4, pBlackOffset, pWhiteOffset);
				BinaryChars = "";
				ItemCount = RS.Characters.Count;
				if (ItemCount != 15)
				{
					RS.StatusCode = StatusCodeTypes.Invalid_Barcode;
					RS.StatusMessage = "The number of items found in barcode is not correct for EAN-13.";
					return false;
				}
				int I = 0;
				while (I < ItemCount)
				{
					RC = (RowStatisticBar.Character) RS.Characters[I];
					RC.BinaryValues = "";
					int LowerNarrowWidthRange = NarrowWidth - 1;
					int UpperNarrowWidthRange = NarrowWidth + 1;
					if (LowerNarrowWidthRange <= 0)
					{
						LowerNarrowWidthRange = 1;
					}
					if (UpperNarrowWidthRange <= 0)
					{
						UpperNarrowWidthRange = 1;
					}
					CharCount = RC.CharacterItems.Count;
					// Compensation -1, 0 and +1 are tried until the string has the expected
					// length: 3 modules for the guards at indexes 0 and 14, 5 for the middle guard
					// at 7, and 7 for a digit; a 7-module string is accepted at any index.
					Parity = -1;
					while (Parity <= 1)
					{
						RC.BinaryValues = "";
						int RSItemCount = 0;
						while (RSItemCount < CharCount)
						{
							RCItem = (RowStatisticBar.CharacterItem) RC.CharacterItems[RSItemCount];
							BinaryChars = GetBinaryChars(RS.NarrowWidth, RCItem.Black, RCItem.Width, Parity);
							RC.BinaryValues = RC.BinaryValues.Trim() + BinaryChars.Trim();
							RSItemCount = RSItemCount + 1;
						}
						if (I == First && RC.BinaryValues.Trim().Length == 3 || I == Last && RC.BinaryValues.Trim().Length == 3 || I == Middle && RC.BinaryValues.Trim().Length == 5 || RC.BinaryValues.Trim().Length == 7)
						{
							break;
						}
						Parity = Parity + 1;
					}
					Status2 = ValidateEAN13Character(RC);
					if (!Status2)
					{
						RS.StatusCode = RC.StatusCode;
						RS.StatusMessage = RC.StatusMessage;
						Status1 = false;
					}
					I = I + 1;
				}
				// UpdateEAN13Statistics builds the value and labels the guards, second character
				// and check digit; ValidateEAN13Checksum depends on those labels, so this order
				// must stay.
				Status2 = UpdateEAN13Statistics(RS, pBarcodeType);
				if (!Status2)
				{
					RS.StatusCode = StatusCodeTypes.Invalid_Barcode;
					return false;
				}
				Status2 = ValidateEAN13Checksum(RS);
				return Status2;
			}
			catch (Exception Exc)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_Barcode;
				RS.StatusMessage = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Groups items pLowerRange to pUpperRange inclusive into characters of pR items each,
		/// applying the offsets to spaces and bars. A range whose length is not a multiple of pR
		/// ends with a shorter character, which is how the final 27-item range yields six
		/// characters of four items and the three-item end guard.
		/// </summary>
		private void ProcessCharacter(RowStatisticBar RS, int pLowerRange, int pUpperRange, int pR, int pBlackOffset, int pWhiteOffset)
		{
			int I = 0;
			int CountRSFItems = 0;
			int R = 0;
			RowStatisticBar RSFbar = RS;
			RowStatisticBar.Character RC = new RowStatisticBar.Character();
			{
				RowStatisticBar.CharacterItem RCItem;
				RowStatisticBar.Item RSItem;
				int RSCount = pLowerRange;
				while (RSCount <= pUpperRange)
				{
					RSItem = (RowStatisticBar.Item) RSFbar.Items[RSCount];
					if (R%pR == 0)
					{
						R = 0;
						RC = new RowStatisticBar.Character();
						RC.Sequence = I++;
						CountRSFItems = 0;
						RSFbar.Characters.Add(RC);
					}
					RSItem = (RowStatisticBar.Item) RSFbar.Items[RSCount];
					RCItem = new RowStatisticBar.CharacterItem();
					RCItem.Sequence = CountRSFItems++;
					if (!RSItem.Black)
					{
						RCItem.Width = RSItem.Width + pWhiteOffset;
					}
					else
					{
						RCItem.Width = RSItem.Width + pBlackOffset;
					}
					RCItem.Black = RSItem.Black;
					RC.CharacterItems.Add(RCItem);
					// RS.NarrowWidth starts at -1 on each iteration and is lowered here, so it
					// ends as the narrowest element of the width list and offsets being decoded.
					if (RSFbar.NarrowWidth < 0 || RCItem.Width < RSFbar.NarrowWidth)
					{
						RSFbar.NarrowWidth = RCItem.Width;
					}
					R++;
					RSCount = RSCount + 1;
				}
			}
		}

		/// <summary>
		/// Looks up a module string: the 3-module pattern marks a start-stop guard, the 5-module
		/// pattern the middle guard, and 7-module strings give a digit with parity group 0, 1 or 2,
		/// the ODD, EVEN and ALL locals. CharacterValue and CheckSum are taken from NumberValue
		/// even for guards and failures, so there they hold whatever NumberValue was before.
		/// </summary>
		private bool ValidateEAN13Character(RowStatisticBar.Character RC)
		{
			int ODD = 0;
			int EVEN = 1;
			int ALL = 2;
			try
			{
				RC.CharacterType = CharacterTypes.DataCharacter;
				RC.StatusCode = StatusCodeTypes.No_Error;
				switch (RC.BinaryValues)
				{
					case "101":
					{
						RC.CharacterType = CharacterTypes.StartStopCharacter;
						break;
					}
					case "01010":
					{
						RC.CharacterType = CharacterTypes.SentinalCharacter;
						break;
					}
					case "0001101":
					{
						RC.NumberValue = 0;
						RC.Parity = ODD;
						break;
					}
					case "0011001":
					{
						RC.NumberValue = 1;
						RC.Parity = ODD;
						break;
					}
					case "0010011":
					{
						RC.NumberValue = 2;
						RC.Parity = ODD;
						break;
					}
					case "0111101":
					{
						RC.NumberValue = 3;
						RC.Parity = ODD;
						break;
					}
					case "0100011":
					{
						RC.NumberValue = 4;
						RC.Parity = ODD;
						break;
					}
					case "0110001":
					{
						RC.NumberValue = 5;
						RC.Parity = ODD;
						break;
					}
					case "0101111":
					{
						RC.NumberValue = 6;
						RC.Parity = ODD;
						break;
					}
					case "0111011":
					{
						RC.NumberValue = 7;
						RC.Parity = ODD;
						break;
					}
					case "0110111":
					{
						RC.NumberValue = 8;
						RC.Parity = ODD;
						break;
					}
					case "0001011":
					{
						RC.NumberValue = 9;
						RC.Parity = ODD;
						break;
					}
					case "0100111":
					{
						RC.NumberValue = 0;
						RC.Parity = EVEN;
						break;
					}
					case "0110011":
					{
						RC.NumberValue = 1;
						RC.Parity = EVEN;
						break;
					}
					case "0011011":
					{
						RC.NumberValue = 2;
						RC.Parity = EVEN;
						break;
					}
					case "0100001":
					{
						RC.NumberValue = 3;
						RC.Parity = EVEN;
						break;
					}
					case "0011101":
					{
						RC.NumberValue = 4;
						RC.Parity = EVEN;
						break;
					}
					case "0111001":
					{
						RC.NumberValue = 5;
						RC.Parity = EVEN;
						break;
					}
					case "0000101":
					{
						RC.NumberValue = 6;
						RC.Parity = EVEN;
						break;
					}
					case "0010001":
					{
						RC.NumberValue = 7;
						RC.Parity = EVEN;
						break;
					}
					case "0001001":
					{
						RC.NumberValue = 8;
						RC.Parity = EVEN;
						break;
					}
					case "0010111":
					{
						RC.NumberValue = 9;
						RC.Parity = EVEN;
						break;
					}
					case "1110010":
					{
						RC.NumberValue = 0;
						RC.Parity = ALL;
						break;
					}
					case "1100110":
					{
						RC.NumberValue = 1;
						RC.Parity = ALL;
						break;
					}
					case "1101100":
					{
						RC.NumberValue = 2;
						RC.Parity = ALL;
						break;
					}
					case "1000010":
					{
						RC.NumberValue = 3;
						RC.Parity = ALL;
						break;
					}
					case "1011100":
					{
						RC.NumberValue = 4;
						RC.Parity = ALL;
						break;
					}
					case "1001110":
					{
						RC.NumberValue = 5;
						RC.Parity = ALL;
						break;
					}
					case "1010000":
					{
						RC.NumberValue = 6;
						RC.Parity = ALL;
						break;
					}
					case "1000100":
					{
						RC.NumberValue = 7;
						RC.Parity = ALL;
						break;
					}
					case "1001000":
					{
						RC.NumberValue = 8;
						RC.Parity = ALL;
						break;
					}
					case "1110100":
					{
						RC.NumberValue = 9;
						RC.Parity = ALL;
						break;
					}
					default:
					{
						RC.StatusCode = StatusCodeTypes.Unable_To_Translate;
						RC.StatusMessage = "Unable to translate barcode to value.";
						break;
					}
				}
				RC.CharacterValue = RC.NumberValue.ToString();
				RC.CheckSum = RC.NumberValue;
				if (RC.StatusCode == StatusCodeTypes.No_Error)
				{
					return true;
				}
				return false;
			}
			catch (Exception)
			{
				RC.StatusCode = StatusCodeTypes.Unable_To_Translate;
				RC.StatusMessage = "Unable to translate barcode to value.";
				return false;
			}
		}

		/// <summary>
		/// Checks the 15-character layout and builds the value: character 0 must be a guard
		/// (relabelled start), 14 a guard (relabelled stop), 1 to 6 and 8 to 12 digits, 7 the
		/// middle guard, and 13 is taken as the check digit without a type test. Non-digit
		/// characters are skipped but clear the result, and any layout error leaves StatusCode set.
		/// </summary>
		private bool UpdateEAN13Statistics(RowStatisticBar pRS, BarcodeTypes pBarcodeType)
		{
			bool Status = true;
			RowStatisticBar RS = pRS;
			if (RS.Characters.Count != 15)
			{
				RS.StatusCode = StatusCodeTypes.Undefined_Barcode;
				RS.StatusMessage = "Invalid Barcode: The total number of characters is not 15.";
				return false;
			}
			RowStatisticBar.Character RC = (RowStatisticBar.Character) RS.Characters[0];
			if (RC.CharacterType != CharacterTypes.StartStopCharacter)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_Start_Character;
				RS.StatusMessage = "Invalid barcode: Invalid start character";
				return false;
			}
			RC.CharacterType = CharacterTypes.StartCharacter;
			RC = (RowStatisticBar.Character) RS.Characters[RS.Characters.Count - 1];
			if (RC.CharacterType != CharacterTypes.StartStopCharacter)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_Stop_Character;
				RS.StatusMessage = "Invalid barcode: Invalid stop character";
				return false;
			}
			RC.CharacterType = CharacterTypes.StopCharacter;
			for (int I = 1; I <= 6; I++)
			{
				RC = (RowStatisticBar.Character) RS.Characters[I];
				if (RC.CharacterType != CharacterTypes.DataCharacter)
				{
					RS.StatusCode = StatusCodeTypes.Invalid_Data_Character;
					RS.StatusMessage = "Invalid barcode: Invalid left side data character";
					Status = false;
					continue;
				}
				// The first digit has no bars of its own; GetFirstNumber derives it from the
				// left-side parity pattern. EAN_13 writes it before character 1's digit, UPC_A
				// omits it, and a result of -1 writes ErrorCharacter in place of both.
				if (I == 1)
				{
					RC.CharacterType = CharacterTypes.SecondCharacter;
					int FirstNumber = GetFirstNumber(RS);
					if (FirstNumber >= 0)
					{
						if (pBarcodeType == BarcodeTypes.EAN_13)
						{
							RS.BarcodeValue = RS.BarcodeValue + FirstNumber.ToString();
						}
						RS.BarcodeValue = RS.BarcodeValue + RC.NumberValue.ToString();
						continue;
					}
					RS.BarcodeValue = RS.BarcodeValue + _ErrorCharacter;
					RS.StatusCode = StatusCodeTypes.Invalid_Data_Character;
					RS.StatusMessage = "Invalid barcode: Unable to derive first number";
					Status = false;
					continue;
				}
				RS.BarcodeValue = RS.BarcodeValue + RC.NumberValue.ToString();
			}
			RC = (RowStatisticBar.Character) RS.Characters[7];
			if (RC.CharacterType != CharacterTypes.SentinalCharacter)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_Data_Character;
				RS.StatusMessage = "Invalid barcode: Invalid sentinel character in position 8";
				Status = false;
			}
			for (int I2 = 8; I2 <= 12; I2++)
			{
				RC = (RowStatisticBar.Character) RS.Characters[I2];
				if (RC.CharacterType != CharacterTypes.DataCharacter)
				{
					RS.StatusCode = StatusCodeTypes.Invalid_Data_Character;
					RS.StatusMessage = "Invalid barcode: Invalid right side data character";
					Status = false;
				}
				else
				{
					RS.BarcodeValue = RS.BarcodeValue + RC.NumberValue.ToString();
				}
			}
			// Character 13 becomes the check digit: its value goes to RS.CheckSum for
			// ValidateEAN13Checksum, and into the value only when Checksum and DisplayChecksum are
			// both set.
			RC = (RowStatisticBar.Character) RS.Characters[RS.Characters.Count - 2];
			RC.CharacterType = CharacterTypes.CheckSumCharacter;
			RS.CheckSum = RC.NumberValue;
			if (_Checksum && _DisplayChecksum)
			{
				RS.BarcodeValue = RS.BarcodeValue + RC.NumberValue.ToString();
			}
			return Status;
		}

		/// <summary>
		/// Assigns weights from the right over digits, skipping the already relabelled check
		/// character: index 12 gets 3, index 11 gets 1, and so on alternately across the middle
		/// guard to index 1, which gets 3. The weighted sum plus the derived first digit at weight
		/// 1 gives the expected check digit, which must equal RS.CheckSum.
		/// </summary>
		private bool ValidateEAN13Checksum(RowStatisticBar pRS)
		{
			RowStatisticBar RS = pRS;
			int Count = RS.Characters.Count;
			bool CurrentOddEven = false;
			int EvenInt1 = 0;
			int EvenInt2 = 0;
			bool Status = true;
			if (!Checksum)
			{
				return true;
			}
			int I;
			for (I = Count - 1; I >= 0; I--)
			{
				RowStatisticBar.Character RC = (RowStatisticBar.Character) RS.Characters[I];
				if (RC.CharacterType == CharacterTypes.DataCharacter || RC.CharacterType == CharacterTypes.SecondCharacter)
				{
					RC.Even = CurrentOddEven;
					CurrentOddEven = !CurrentOddEven;
				}
			}
			for (I = 0; I < Count - 1; I++)
			{
				RowStatisticBar.Character RC = (RowStatisticBar.Character) RS.Characters[I];
				if (RC.CharacterType == CharacterTypes.DataCharacter || RC.CharacterType == CharacterTypes.SecondCharacter)
				{
					if (RC.Even)
					{
						EvenInt1 += RC.CheckSum;
					}
					else
					{
						EvenInt2 += RC.CheckSum*3;
					}
				}
			}
			int FirstNumber = GetFirstNumber(RS);
			// Total is 10 minus the weighted sum mod 10, taken mod 10 again so a sum ending in 0
			// gives 0. Example: weighted sum 57 gives 10 - 7 = 3.
			int Total = (10 - (EvenInt1 + EvenInt2 + FirstNumber)%10)%10;
			if (RS.CheckSum != Total)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_CheckSum_Value;
				RS.StatusMessage = "The calculated checksum of " + Total.ToString() + " does not equal the given checksum of " + RS.CheckSum.ToString();
				Status = false;
			}
			return Status;
		}

		/// <summary>
		/// Builds a six-letter string from the parity groups of the left-side digits, '0' for group
		/// 0 and '1' for group 1; right-side digits are group 2 and add nothing. A fixed table maps
		/// the string to the leading digit, or -1 when there is no match.
		/// </summary>
		private int GetFirstNumber(RowStatisticBar pRS)
		{
			RowStatisticBar RS = pRS;
			int Count = RS.Characters.Count;
			string Parity = "";
			int PositiveParity = 1;
			int NegativeParity = 0;
			int I;
			for (I = 0; I < Count - 1; I++)
			{
				RowStatisticBar.Character RC = (RowStatisticBar.Character) RS.Characters[I];
				if ((RC.CharacterType == CharacterTypes.DataCharacter || RC.CharacterType == CharacterTypes.SecondCharacter) && RC.Parity == NegativeParity)
				{
					Parity = Parity + "0";
				}
				if ((RC.CharacterType == CharacterTypes.DataCharacter || RC.CharacterType == CharacterTypes.SecondCharacter) && RC.Parity == PositiveParity)
				{
					Parity = Parity + "1";
				}
			}
			int Number = 0;
			switch (Parity)
			{
				case "000000":
				{
					Number = 0;
					break;
				}
				case "001011":
				{
					Number = 1;
					break;
				}
				case "001101":
				{
					Number = 2;
					break;
				}
				case "001110":
				{
					Number = 3;
					break;
				}
				case "010011":
				{
					Number = 4;
					break;
				}
				case "011001":
				{
					Number = 5;
					break;
				}
				case "011100":
				{
					Number = 6;
					break;
				}
				case "010101":
				{
					Number = 7;
					break;
				}
				case "010110":
				{
					Number = 8;
					break;
				}
				case "011010":
				{
					Number = 9;
					break;
				}
				default:
				{
					Number = -1;
					break;
				}
			}
			return Number;
		}

		/// <summary>
		/// Maps values 0 to 9 to single characters; any other value yields an empty string.
		/// </summary>
		private string Code128DecodeMain(int pValue)
		{
			string Character = "";
			int nValue = pValue;
			switch (nValue)
			{
				case 0:
				{
					Character = " ";
					break;
				}
				case 1:
				{
					Character = "!";
					break;
				}
				case 2:
				{
					Character = '"'.ToString();
					break;
				}
				case 3:
				{
					Character = "#";
					break;
				}
				case 4:
				{
					Character = "$";
					break;
				}
				case 5:
				{
					Character = "%";
					break;
				}
				case 6:
				{
					Character = "&";
					break;
				}
				case 7:
				{
					Character = "'";
					break;
				}
				case 8:
				{
					Character = "(";
					break;
				}
				case 9:
				{
					Character = ")";
					break;
				}
			}
			return Character;
		}

		/// <summary>
		/// Fixed lookup from integer codes to short strings; codes not listed return an empty
		/// string, and an exception is rethrown as OCR_Exception.
		/// </summary>
		private string Code128Decode_Set(int pValue)
		{
			string Character = "";
			try
			{
				switch (pValue)
				{
					case 0:
					case 1:
					case 2:
					case 3:
					case 4:
					case 5:
					case 6:
					case 7:
					case 8:
					case 9:
					case 10:
					case 11:
					case 12:
					case 13:
						Character = " ";
						break;
					case 20:
					case 21:
					case 22:
					case 23:
					case 24:
					case 25:
					case 26:
					case 27:
					case 28:
					case 29:
						Character = "!";
						break;
					case 30:
					case 31:
					case 32:
					case 33:
					case 34:
					case 35:
					case 36:
					case 37:
						Character = ">";
						break;
					case 40:
					case 41:
					case 42:
					case 43:
					case 44:
						Character = "H";
						break;
					case 45:
						Character = "M";
						break;
					case 46:
						Character = "N";
						break;
					case 49:
						Character = "$E";
						break;
					case 50:
						Character = "$F";
						break;
					case 54:
						Character = "$I";
						break;
					case 57:
						Character = "/";
						break;
					case 64:
						Character = "+";
						break;
					case 70:
						Character = "%";
						break;
					case 73:
						Character = "&";
						break;
					case 76:
						Character = "\f";
						break;
					case 80:
					case 81:
					case 82:
					case 83:
						Character = "\u0010";
						break;
					case 84:
						Character = "\u0014";
						break;
					case 87:
						Character = "\u0017";
						break;
					case 90:
					case 91:
						Character = "\u001a";
						break;
					case 93:
						Character = "\u001d";
						break;
					case 94:
						Character = "\u001e";
						break;
					case 99:
						Character = " ";
						break;
					case 471:
						Character = "";
						break;
					case 474:
						Character = "";
						break;
					case 475:
						Character = "";
						break;
					case 477:
						Character = "+A";
						break;
					case 479:
						Character = "%L";
						break;
					case 480:
						Character = "%W";
						break;
					case 482:
						Character = "%U";
						break;
					case 484:
						Character = "+B";
						break;
					case 485:
						Character = "";
						break;
					case 486:
						Character = "%M";
						break;
					case 487:
						Character = "%N";
						break;
					case 489:
						Character = "%O";
						break;
					case 520:
						Character = "+C";
						break;
					case 528:
						Character = "%F";
						break;
					case 529:
						Character = "%G";
						break;
					case 531:
						Character = "%H";
						break;
					case 535:
						Character = "%I";
						break;
					case 539:
						Character = "%J";
						break;
					case 560:
						Character = "%B";
						break;
					case 569:
						Character = ";";
						break;
					case 590:
						Character = "<";
						break;
					case 594:
						Character = "=";
						break;
					case 599:
						Character = ">";
						break;
					case 600:
					case 601:
						Character = "?";
						break;
					case 609:
						Character = "[";
						break;
					case 611:
						Character = "]";
						break;
					case 613:
						Character = "_";
						break;
					case 619:
						Character = "{";
						break;
					case 622:
						Character = "|";
						break;
					case 625:
						Character = "\u007f";
						break;
					case 626:
						Character = "\0";
						break;
					case 690:
					case 691:
					case 692:
						Character = "@";
						break;
					case 729:
						Character = "";
						break;
					case 740:
						Character = "A";
						break;
					case 741:
						Character = "B";
						break;
					case 742:
						Character = "C";
						break;
					case 743:
						Character = "D";
						break;
					case 744:
						Character = "E";
						break;
					case 746:
						Character = "F";
						break;
					case 750:
						Character = "G";
						break;
					case 759:
						Character = "H";
						break;
					case 770:
						Character = "I";
						break;
					case 773:
						Character = "J";
						break;
					case 775:
						Character = "+I";
						break;
					case 777:
						Character = "+K";
						break;
					case 779:
						Character = "M";
						break;
					case 780:
						Character = "N";
						break;
					case 784:
						Character = "O";
						break;
					case 785:
						Character = "P";
						break;
					case 786:
						Character = "Q";
						break;
					case 789:
						Character = "R";
						break;
					case 850:
						Character = "S";
						break;
					case 858:
						Character = "T";
						break;
					case 859:
						Character = "U";
						break;
					case 860:
						Character = "V";
						break;
					case 869:
						Character = "";
						break;
					case 880:
						Character = "W";
						break;
					case 885:
						Character = "X";
						break;
					case 888:
						Character = "Y";
						break;
					case 890:
						Character = "Z";
						break;
					case 893:
						Character = "";
						break;
					case 899:
						Character = "";
						break;
					case 955:
						Character = "";
						break;
					case 977:
						Character = "";
						break;
					case 978:
						Character = "";
						break;
					case 979:
						Character = "";
						break;
					case 980:
						Character = "";
						break;
					case 981:
					case 982:
						Character = "";
						break;
				}
			}
			catch (Exception Exc)
			{
				throw new Errors.OCR_Exception(Exc.Message);
			}
			return Character;
		}

		/// <summary>
		/// Decodes Standard 2 of 5: checks the overall start and stop pattern, groups items into
		/// characters, flags two bars per character as wide, translates the W/N strings and
		/// verifies the check digit. Any failing step returns false at once, so later steps do not
		/// run.
		/// </summary>
		public bool Process_2of5(RowStatisticBar RS, BarcodeTypes pBarcodeType)
		{
			int I = 0;
			int CountRSFItems = 0;
			bool Status2 = true;
			bool Status = true;
			try
			{
				Status2 = Validate_Standard2of5Pattern(RS);
				if (!Status2)
				{
					return false;
				}
				RowStatisticBar.Character RC = new RowStatisticBar.Character();
				RowStatisticBar.CharacterItem RCItem;
				RowStatisticBar.Item RSItem;
				int RSCount = 0;
				while (RSCount < RS.Count)
				{
					// Character boundaries fall at item 0, item 6, every tenth item after 6 while
					// before Count - 6, and at Count - 6. With 36 items the characters start at 0,
					// 6, 16, 26 and 30.
					if (RSCount == 0 || RSCount == 6 || RSCount == RS.Count - 6 || ((RSCount - 6)%10 == 0 && RSCount > 6 && RSCount < RS.Count - 6))
					{
						RC = new RowStatisticBar.Character();
						RC.Sequence = I++;
						CountRSFItems = 0;
						RS.Characters.Add(RC);
					}
					RSItem = (RowStatisticBar.Item) RS.Items[RSCount];
					RCItem = new RowStatisticBar.CharacterItem();
					RCItem.Sequence = CountRSFItems++;
					RCItem.Width = RSItem.Width;
					RCItem.Black = RSItem.Black;
					RC.CharacterItems.Add(RCItem);
					RSCount = RSCount + 1;
				}
				Process_2of5_UpdateCharacterItemStatistics(RS, true);
				Status2 = Process_2of5_ValidateCharacters(RS, true, pBarcodeType);
				if (!Status2)
				{
					return false;
				}
				Process_2of5_BuildBarcodeValue(RS);
				Status2 = Process_2of5_ValidateChecksumCharacter(RS);
				if (!Status2)
				{
					return false;
				}
				return Status;
			}
			catch (Exception Exc)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_Barcode;
				RS.StatusMessage = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Screens a row before decoding. It needs at least 22 items and a non-negative
		/// AverageWidth from GetWidthStatistics, then checks the six leading items as wide bar,
		/// narrow space, wide bar, narrow space, narrow bar, narrow space, and the five trailing
		/// items as wide bar, narrow space, narrow bar, narrow space, wide bar. Here Status, true,
		/// selects bars and the local Black, false, selects spaces.
		/// </summary>
		private bool Validate_Standard2of5Pattern(RowStatisticBar RS)
		{
			bool Status = true;
			bool Black = false;
			int MaxCount = RS.Items.Count - 1;
			int Count = 22;
			int MinimumWidth = 0;
			int AverageWidth = 0;
			int MaximumWidth = 0;
			GetWidthStatistics(RS, ref MinimumWidth, ref AverageWidth, ref MaximumWidth);
			if (AverageWidth < 0 || RS.Items.Count < Count)
			{
				return false;
			}
			if (!Determine_Wide((RowStatisticBar.Item) RS.Items[0], MinimumWidth, AverageWidth, MaximumWidth, Status) || !Determine_Narrow((RowStatisticBar.Item) RS.Items[1], MinimumWidth, AverageWidth, MaximumWidth, Black) || !Determine_Wide((RowStatisticBar.Item) RS.Items[2], MinimumWidth, AverageWidth, MaximumWidth, Status) || !Determine_Narrow((RowStatisticBar.Item) RS.Items[3], MinimumWidth, AverageWidth, MaximumWidth, Black) || !Determine_Narrow((RowStatisticBar.Item) RS.Items[4], MinimumWidth, AverageWidth, MaximumWidth, Status) || !Determine_Narrow((RowStatisticBar.Item) RS.Items[5], MinimumWidth, AverageWidth, MaximumWidth, Black))
			{
				return false;
			}
			if (!Determine_Wide((RowStatisticBar.Item) RS.Items[MaxCount - 4], MinimumWidth, AverageWidth, MaximumWidth, Status) || !Determine_Narrow((RowStatisticBar.Item) RS.Items[MaxCount - 3], MinimumWidth, AverageWidth, MaximumWidth, Black) || !Determine_Narrow((RowStatisticBar.Item) RS.Items[MaxCount - 2], MinimumWidth, AverageWidth, MaximumWidth, Status) || !Determine_Narrow((RowStatisticBar.Item) RS.Items[MaxCount - 1], MinimumWidth, AverageWidth, MaximumWidth, Black) || !Determine_Wide((RowStatisticBar.Item) RS.Items[MaxCount], MinimumWidth, AverageWidth, MaximumWidth, Status))
			{
				return false;
			}
			// Each ten-item group after the first six is checked on its bars: with narrowest 2 and
			// widest 7 the splits are 7 - 5/2 = 5 and 2 + 5/2 = 4, so bars wider than 5 raise
			// NarrowCount and a bar of exactly 5 raises WideCount. A group with more than 2 in
			// NarrowCount or more than 3 in WideCount fails.
			int Count2 = 6;
			int Count3 = 5;
			int Count4 = 10;
			int NumberGroups = (RS.Items.Count - (Count2 + Count3))/Count4;
			RowStatisticBar.Item RSItem;
			int NarrowCount = 0;
			int WideCount = 0;
			int NarrowestWidth = -1;
			int WidestWidth = -1;
			int I = 0;
			while (I < NumberGroups)
			{
				NarrowCount = 0;
				WideCount = 0;
				NarrowestWidth = -1;
				WidestWidth = -1;
				int NoItems = 0;
				while (NoItems < Count4)
				{
					RSItem = (RowStatisticBar.Item) RS.Items[I*Count4 + NoItems + Count2];
					if ((NarrowestWidth < 0 || RSItem.Width < NarrowestWidth) && RSItem.Black)
					{
						NarrowestWidth = RSItem.Width;
					}
					if ((WidestWidth < 0 || RSItem.Width > WidestWidth) && RSItem.Black)
					{
						WidestWidth = RSItem.Width;
					}
					NoItems = NoItems + 1;
				}
				NoItems = 0;
				while (NoItems < Count4)
				{
					RSItem = (RowStatisticBar.Item) RS.Items[I*Count4 + NoItems + Count2];
					if (RSItem.Width > WidestWidth - (WidestWidth - NarrowestWidth)/2 && RSItem.Black == Status)
					{
						NarrowCount = NarrowCount + 1;
					}
					else if (RSItem.Width > NarrowestWidth + (WidestWidth - NarrowestWidth)/2 && RSItem.Black == Status)
					{
						WideCount = WideCount + 1;
					}
					NoItems = NoItems + 1;
				}
				if (NarrowCount > 2 || WideCount > 3)
				{
					return false;
				}
				I = I + 1;
			}
			return true;
		}

		/// <summary>
		/// For each character, sorts the items with CharacterItemSort(1), flags the first two items
		/// of the chosen colour in that order as Wide, then re-sorts with CharacterItemSort(0).
		/// Process_2of5_ValidateCharacters reads these flags; Interleaved 2 of 5 calls this once
		/// for bars and once for spaces.
		/// </summary>
		private void Process_2of5_UpdateCharacterItemStatistics(RowStatisticBar pRS, bool pBlackWidest)
		{
			try
			{
				RowStatisticBar RS = pRS;
				bool Black = pBlackWidest;
				int CharCount = RS.Characters.Count;
				RowStatisticBar.Character RC;
				RowStatisticBar.CharacterItem RCItem;
				int I = 0;
				while (I < CharCount)
				{
					RC = (RowStatisticBar.Character) RS.Characters[I];
					RC.CharacterItems.Sort(new CharacterItemSort(1));
					int FirstWidth = 0;
					int J = 0;
					while (J < RC.CharacterItems.Count)
					{
						RCItem = (RowStatisticBar.CharacterItem) RC.CharacterItems[J];
						if (RCItem.Black == Black && FirstWidth < 2)
						{
							RCItem.Wide = true;
							FirstWidth++;
						}
						J = J + 1;
					}
					RC.CharacterItems.Sort(new CharacterItemSort(0));
					I = I + 1;
				}
			}
			catch (Exception Exc)
			{
				throw new Errors.OCR_Exception(Exc.Message);
			}
		}

		/// <summary>
		/// Builds one W or N letter per item of the chosen colour and looks the string up;
		/// characters with no item of that colour are skipped. For Interleaved 2 of 5 only data
		/// characters are looked up, because start and stop types were set while grouping; Standard
		/// 2 of 5 looks up all characters, start and stop included.
		/// </summary>
		private bool Process_2of5_ValidateCharacters(RowStatisticBar pRS, bool pBlackWidest, BarcodeTypes pBarcodeType)
		{
			try
			{
				RowStatisticBar RS = pRS;
				bool Black = pBlackWidest;
				int CharCount = RS.Characters.Count;
				int CharItemCount = 0;
				string BinaryChars = "";
				bool Found = false;
				int Count = 0;
				bool Status = true;
				bool Status2 = true;
				Count = 0;
				while (Count < CharCount)
				{
					Found = false;
					BinaryChars = "";
					RowStatisticBar.Character RC = (RowStatisticBar.Character) RS.Characters[Count];
					RC.BinaryValues = "";
					CharItemCount = RC.CharacterItems.Count;
					int CharCountValue = 0;
					while (CharCountValue < CharItemCount)
					{
						RowStatisticBar.CharacterItem RCItem = (RowStatisticBar.CharacterItem) RC.CharacterItems[CharCountValue];
						if (RCItem.Black == Black)
						{
							Found = true;
							if (RCItem.Wide)
							{
								BinaryChars = "W";
							}
							else
							{
								BinaryChars = "N";
							}
							RC.BinaryValues = RC.BinaryValues.Trim() + BinaryChars.Trim();
						}
						++CharCountValue;
					}
					if (Found)
					{
						if (pBarcodeType != BarcodeTypes.Interleaved2of5 || RC.CharacterType == CharacterTypes.DataCharacter)
						{
							Status2 = Process_2of5_ValidateCharacter2(RC);
							if (!Status2)
							{
								RS.StatusCode = RC.StatusCode;
								RS.StatusMessage = RC.StatusMessage;
								Status = false;
							}
						}
					}
					Count = Count + 1;
				}
				return Status;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Concatenates the values of data characters only; at this point the check digit is still
		/// a data character until Process_2of5_ValidateChecksumCharacter relabels it.
		/// </summary>
		private void Process_2of5_BuildBarcodeValue(RowStatisticBar pRS)
		{
			RowStatisticBar RS = pRS;
			RS.BarcodeValue = "";
			int CharCount = RS.Characters.Count;
			int I = 0;
			while (I < CharCount)
			{
				RowStatisticBar.Character RC = (RowStatisticBar.Character) RS.Characters[I];
				if (RC.CharacterType == CharacterTypes.DataCharacter)
				{
					RS.BarcodeValue = RS.BarcodeValue + RC.CharacterValue;
				}
				I = I + 1;
			}
		}

		/// <summary>
		/// Verifies the 2 of 5 check digit, the second-to-last character. Walking backwards over
		/// data characters, weights alternate 3, 1, 3 starting with the last data digit; the check
		/// digit is 10 minus the sum mod 10, or 0 when the remainder is 0. For digits 1, 2, 3 the
		/// sum is 9 + 2 + 3 = 14, remainder 4, so the check digit must be 6.
		/// </summary>
		private bool Process_2of5_ValidateChecksumCharacter(RowStatisticBar pRS)
		{
			if (!Checksum)
			{
				return true;
			}
			RowStatisticBar RS = pRS;
			RowStatisticBar.Character RC;
			RowStatisticBar.Character RCCheckSum;
			int CheckSumCalculation = 0;
			bool Counter = true;
			int CheckSumValue = 2;
			bool Status = true;
			int NoCharCount = 0;
			int CheckSum = 0;
			try
			{
				RCCheckSum = (RowStatisticBar.Character) RS.Characters[RS.Characters.Count - CheckSumValue];
				RCCheckSum.CharacterType = CharacterTypes.CheckSumCharacter;
				// A check character or digit equal to ErrorCharacter fails without setting a
				// status; a non-digit value makes int.Parse throw, which the handler reports as
				// Invalid_CheckSum_Value.
				if (RCCheckSum.CharacterValue.ToString() == _ErrorCharacter.ToString())
				{
					return false;
				}
				NoCharCount = RS.Characters.Count - 1;
				while (NoCharCount >= 0)
				{
					RC = (RowStatisticBar.Character) RS.Characters[NoCharCount];
					if (RC.CharacterType == CharacterTypes.DataCharacter)
					{
						if (RC.CharacterValue.ToString() == _ErrorCharacter.ToString())
						{
							return false;
						}
						if (Counter)
						{
							RC.CheckSum = int.Parse(RC.CharacterValue)*3;
							Counter = false;
						}
						else
						{
							RC.CheckSum = int.Parse(RC.CharacterValue);
							Counter = true;
						}
					}
					NoCharCount = NoCharCount - 1;
				}
				NoCharCount = 0;
				while (NoCharCount < RS.Characters.Count)
				{
					RC = (RowStatisticBar.Character) RS.Characters[NoCharCount];
					if (RC.CharacterType == CharacterTypes.DataCharacter)
					{
						CheckSumCalculation += RC.CheckSum;
					}
					NoCharCount = NoCharCount + 1;
				}
				RS.CheckSum = CheckSumCalculation%10;
				if (RS.CheckSum > 0)
				{
					RS.CheckSum = 10 - RS.CheckSum;
				}
				if (RCCheckSum.CharacterValue.Trim().Length == 0)
				{
					RS.StatusCode = StatusCodeTypes.Invalid_CheckSum_Value;
					RS.StatusMessage = "The checksum character is not valid.";
					Status = false;
				}
				if (RCCheckSum.CharacterValue.Trim().Length > 0 && RS.CheckSum != int.Parse(RCCheckSum.CharacterValue))
				{
					RS.StatusCode = StatusCodeTypes.Invalid_CheckSum_Value;
					RS.StatusMessage = "The given checksum of " + RCCheckSum.CharacterValue + " does not match the calculated checksum of " + RS.CheckSum.ToString();
					return false;
				}
				// On success the value is rebuilt from data characters, now without the relabelled
				// check digit.
				RS.BarcodeValue = "";
				CheckSum = 0;
				while (CheckSum < RS.Characters.Count)
				{
					RC = (RowStatisticBar.Character) RS.Characters[CheckSum];
					if (RC.CharacterType == CharacterTypes.DataCharacter)
					{
						RS.BarcodeValue = RS.BarcodeValue + RC.CharacterValue;
					}
					CheckSum = CheckSum + 1;
				}
				return Status;
			}
			catch (Exception Exc)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_CheckSum_Value;
				RS.StatusMessage = "The checksum character is not valid. " + Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Looks up a W/N string: three-letter strings mark start or stop characters with a space
		/// value, and five-letter strings give a digit. Unknown strings get Unable_To_Translate and
		/// end with ErrorCharacter as their value, since the final assignment overwrites the
		/// interim "?".
		/// </summary>
		private bool Process_2of5_ValidateCharacter2(RowStatisticBar.Character RC)
		{
			bool Status = true;
			bool functionReturnValue = false;
			RowStatisticBar.Character RCItem = RC;
			char Character;
			try
			{
				Character = _ErrorCharacter;
				RCItem.CharacterType = CharacterTypes.DataCharacter;
				RCItem.StatusCode = StatusCodeTypes.No_Error;
				switch (RCItem.BinaryValues)
				{
					case "WWN":
					{
						Character = ' ';
						RCItem.CharacterType = CharacterTypes.StartCharacter;
						break;
					}
					case "WNW":
					{
						Character = ' ';
						RCItem.CharacterType = CharacterTypes.StopCharacter;
						break;
					}
					case "NNWWN":
					{
						Character = '0';
						break;
					}
					case "WNNNW":
					{
						Character = '1';
						break;
					}
					case "NWNNW":
					{
						Character = '2';
						break;
					}
					case "WWNNN":
					{
						Character = '3';
						break;
					}
					case "NNWNW":
					{
						Character = '4';
						break;
					}
					case "WNWNN":
					{
						Character = '5';
						break;
					}
					case "NWWNN":
					{
						Character = '6';
						break;
					}
					case "NNNWW":
					{
						Character = '7';
						break;
					}
					case "WNNWN":
					{
						Character = '8';
						break;
					}
					case "NWNWN":
					{
						Character = '9';
						break;
					}
					default:
					{
						RCItem.CharacterValue = "?";
						RCItem.StatusCode = StatusCodeTypes.Unable_To_Translate;
						RCItem.StatusMessage = "Unable to translate barcode to value: " + RCItem.BinaryValues;
						Status = false;
						break;
					}
				}
				RCItem.CharacterValue = Character.ToString();
				functionReturnValue = Status;
			}
			catch (Exception)
			{
				functionReturnValue = false;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Decodes Interleaved 2 of 5, where each ten-item data block holds two digits: its bars go
		/// to one character and its spaces to the next. Boundaries fall at item 0 for a four-item
		/// start, every tenth item from 4 while before Count - 3, and at Count - 3 for a three-item
		/// stop, so 17 items give start, one digit pair and stop. Wide flags and W/N strings are
		/// then built separately for bars and spaces.
		/// </summary>
		public bool Process_2of5Int(RowStatisticBar RS, BarcodeTypes pBarcodeType)
		{
			int I = 0;
			int I2 = 0;
			int I3 = 0;
			bool ItemAvailable = false;
			int RSCount = 0;
			bool Status1 = true;
			bool Status2 = true;
			RowStatisticBar.Character RC = new RowStatisticBar.Character();
			RowStatisticBar.Character RC2 = new RowStatisticBar.Character();
			try
			{
				Status1 = Validate_Interleaved2of5Pattern(RS);
				if (!Status1)
				{
					return false;
				}
				RSCount = RS.Items.Count;
				RowStatisticBar.CharacterItem RCItem;
				RowStatisticBar.Item RSItem;
				int I4 = 0;
				while (I4 < RSCount)
				{
					if (I4 == 0 || I4 == RSCount - 3 || ((I4 - 4)%10 == 0 && I4 > 3 && I4 < RSCount - 3))
					{
						if (I4 == 0 || I4 == RSCount - 3)
						{
							ItemAvailable = false;
						}
						else
						{
							ItemAvailable = true;
						}
						RC = new RowStatisticBar.Character();
						RC.Sequence = I++;
						RC.CharacterType = CharacterTypes.DataCharacter;
						if (!ItemAvailable && I4 == 0)
						{
							RC.CharacterType = CharacterTypes.StartCharacter;
						}
						if (!ItemAvailable && I4 == RSCount - 3)
						{
							RC.CharacterType = CharacterTypes.StopCharacter;
						}
						I2 = 0;
						RS.Characters.Add(RC);
						if (ItemAvailable)
						{
							RC2 = new RowStatisticBar.Character();
							RC2.Sequence = I++;
							RC2.CharacterType = CharacterTypes.DataCharacter;
							I3 = 0;
							RS.Characters.Add(RC2);
						}
					}
					// Outside data blocks every item goes to the current character; inside, bars
					// feed RC and spaces feed RC2, each with its own sequence counter.
					RSItem = (RowStatisticBar.Item) RS.Items[I4];
					if (!ItemAvailable)
					{
						RCItem = new RowStatisticBar.CharacterItem();
						RCItem.Sequence = I2++;
						RCItem.Width = RSItem.Width;
						RCItem.Black = RSItem.Black;
						RC.CharacterItems.Add(RCItem);
					}
					if (ItemAvailable)
					{
						if (RSItem.Black)
						{
							RCItem = new RowStatisticBar.CharacterItem();
							RCItem.Sequence = I2++;
							RCItem.Width = RSItem.Width;
							RCItem.Black = RSItem.Black;
							RC.CharacterItems.Add(RCItem);
						}
						else
						{
							RCItem = new RowStatisticBar.CharacterItem();
							RCItem.Sequence = I3++;
							RCItem.Width = RSItem.Width;
							RCItem.Black = RSItem.Black;
							RC2.CharacterItems.Add(RCItem);
						}
					}
					I4 = I4 + 1;
				}
				// The decode steps run only when either the start or the stop check passes;
				// otherwise the method returns Status2 as initialised.
				if (Process_2of5Int_ValidateStartCharacters(RS) || Process_2of5Int_ValidateStopCharacters(RS))
				{
					// Wide flags are set for bars and then for spaces, since each colour forms its
					// own digits.
					Process_2of5_UpdateCharacterItemStatistics(RS, true);
					Process_2of5_UpdateCharacterItemStatistics(RS, false);
					Status1 = Process_2of5_ValidateCharacters(RS, true, pBarcodeType);
					if (!Status1)
					{
						Status2 = false;
					}
					Status1 = Process_2of5_ValidateCharacters(RS, false, pBarcodeType);
					if (!Status1)
					{
						Status2 = false;
					}
					Process_2of5_BuildBarcodeValue(RS);
					Status1 = Process_2of5_ValidateChecksumCharacter(RS);
					if (!Status1)
					{
						Status2 = false;
					}
				}
				return Status2;
			}
			catch (Exception Exc)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_Barcode;
				RS.StatusMessage = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Accepts the first character when it has four items in bar, space, bar, space order and
		/// its first bar is less than twice the first space. Every pass of the nested loops reads
		/// items 0 and 1, so that single comparison is the whole width test.
		/// </summary>
		private bool Process_2of5Int_ValidateStartCharacters(RowStatisticBar pRS)
		{
			RowStatisticBar RS = pRS;
			try
			{
				RowStatisticBar.Character RC = (RowStatisticBar.Character) RS.Characters[0];
				if (RC.CharacterItems.Count != 4)
				{
					RS.StatusCode = StatusCodeTypes.Invalid_Start_Character;
					RS.StatusMessage = "Invalid Start Character";
					return false;
				}
				RowStatisticBar.CharacterItem RCItem1 = (RowStatisticBar.CharacterItem) RC.CharacterItems[0];
				RowStatisticBar.CharacterItem RCItem2 = (RowStatisticBar.CharacterItem) RC.CharacterItems[1];
				RowStatisticBar.CharacterItem RCItem3 = (RowStatisticBar.CharacterItem) RC.CharacterItems[2];
				RowStatisticBar.CharacterItem RCItem4 = (RowStatisticBar.CharacterItem) RC.CharacterItems[3];
				if (!RCItem1.Black || RCItem2.Black || !RCItem3.Black || RCItem4.Black)
				{
					RS.StatusCode = StatusCodeTypes.Invalid_Start_Character;
					RS.StatusMessage = "Invalid Start Character";
					return false;
				}
				int I3 = 0;
				while (I3 < RC.CharacterItems.Count)
				{
					RCItem1 = (RowStatisticBar.CharacterItem) RC.CharacterItems[0];
					int I4 = 0;
					while (I4 < RC.CharacterItems.Count)
					{
						RCItem2 = (RowStatisticBar.CharacterItem) RC.CharacterItems[1];
						if (RCItem1.Sequence != RCItem2.Sequence && RCItem1.Width >= RCItem2.Width*2)
						{
							RS.StatusCode = StatusCodeTypes.Invalid_Start_Character;
							RS.StatusMessage = "Invalid Start Character";
							return false;
						}
						I4 = I4 + 1;
					}
					I3 = I3 + 1;
				}
				return true;
			}
			catch (Exception)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_Barcode;
				RS.StatusMessage = "Invalid Start Character";
				return false;
			}
		}

		/// <summary>
		/// Checks Characters[0] for exactly three items in bar, space, bar order, with the first
		/// bar at least twice each of the other two; failures report the start-character status and
		/// message.
		/// </summary>
		private bool Process_2of5Int_ValidateStopCharacters(RowStatisticBar pRS)
		{
			RowStatisticBar RS = pRS;
			try
			{
				RowStatisticBar.Character RC = (RowStatisticBar.Character) RS.Characters[0];
				if (RC.CharacterItems.Count != 3)
				{
					RS.StatusCode = StatusCodeTypes.Invalid_Start_Character;
					RS.StatusMessage = "Invalid Start Character";
					return false;
				}
				RowStatisticBar.CharacterItem RCItem1 = (RowStatisticBar.CharacterItem) RC.CharacterItems[0];
				RowStatisticBar.CharacterItem RCItem2 = (RowStatisticBar.CharacterItem) RC.CharacterItems[1];
				RowStatisticBar.CharacterItem RCItem3 = (RowStatisticBar.CharacterItem) RC.CharacterItems[2];
				if (!RCItem1.Black || RCItem2.Black || !RCItem3.Black)
				{
					RS.StatusCode = StatusCodeTypes.Invalid_Start_Character;
					RS.StatusMessage = "Invalid Start Character";
					return false;
				}
				if (RCItem1.Width < RCItem2.Width*2 || RCItem1.Width < RCItem3.Width*2)
				{
					RS.StatusCode = StatusCodeTypes.Invalid_Start_Character;
					RS.StatusMessage = "Invalid Start Character";
					return false;
				}
				return true;
			}
			catch (Exception)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_Barcode;
				RS.StatusMessage = "Invalid Start Character";
				return false;
			}
		}

		/// <summary>
		/// Screens a row for Interleaved 2 of 5: at least 17 items and a non-negative AverageWidth,
		/// four narrow leading items alternating bar and space, and a trailing wide bar, narrow
		/// space, narrow bar. The ten-item groups after the first four get the same NarrowCount and
		/// WideCount limits as Standard 2 of 5.
		/// </summary>
		private bool Validate_Interleaved2of5Pattern(RowStatisticBar RS)
		{
			bool Status = true;
			bool Black = false;
			int MaxCount = RS.Items.Count - 1;
			int Count = 17;
			int MinimumWidth = 0;
			int AverageWidth = 0;
			int MaximumWidth = 0;
			GetWidthStatistics(RS, ref MinimumWidth, ref AverageWidth, ref MaximumWidth);
			if (AverageWidth < 0 || RS.Items.Count < Count)
			{
				return false;
			}
			if (!Determine_Narrow((RowStatisticBar.Item) RS.Items[0], MinimumWidth, AverageWidth, MaximumWidth, Status) || !Determine_Narrow((RowStatisticBar.Item) RS.Items[1], MinimumWidth, AverageWidth, MaximumWidth, Black) || !Determine_Narrow((RowStatisticBar.Item) RS.Items[2], MinimumWidth, AverageWidth, MaximumWidth, Status) || !Determine_Narrow((RowStatisticBar.Item) RS.Items[3], MinimumWidth, AverageWidth, MaximumWidth, Black))
			{
				return false;
			}
			if (!Determine_Wide((RowStatisticBar.Item) RS.Items[MaxCount - 2], MinimumWidth, AverageWidth, MaximumWidth, Status) || !Determine_Narrow((RowStatisticBar.Item) RS.Items[MaxCount - 1], MinimumWidth, AverageWidth, MaximumWidth, Black) || !Determine_Narrow((RowStatisticBar.Item) RS.Items[MaxCount], MinimumWidth, AverageWidth, MaximumWidth, Status))
			{
				return false;
			}
			int Count2 = 4;
			int Count3 = 3;
			int Count4 = 10;
			int NumberGroups = (RS.Items.Count - (Count2 + Count3))/Count4;
			RowStatisticBar.Item RSItem;
			int NarrowCount = 0;
			int WideCount = 0;
			int NarrowestWidth = -1;
			int WidestWidth = -1;
			int I = 0;
			while (I < NumberGroups)
			{
				NarrowCount = 0;
				WideCount = 0;
				NarrowestWidth = -1;
				WidestWidth = -1;
				int NoItems = 0;
				while (NoItems < Count4)
				{
					RSItem = (RowStatisticBar.Item) RS.Items[I*Count4 + NoItems + Count2];
					if ((NarrowestWidth < 0 || RSItem.Width < NarrowestWidth) && RSItem.Black)
					{
						NarrowestWidth = RSItem.Width;
					}
					if ((WidestWidth < 0 || RSItem.Width > WidestWidth) && RSItem.Black)
					{
						WidestWidth = RSItem.Width;
					}
					NoItems = NoItems + 1;
				}
				NoItems = 0;
				while (NoItems < Count4)
				{
					RSItem = (RowStatisticBar.Item) RS.Items[I*Count4 + NoItems + Count2];
					if (RSItem.Width > WidestWidth - (WidestWidth - NarrowestWidth)/2 && RSItem.Black == Status)
					{
						NarrowCount = NarrowCount + 1;
					}
					else if (RSItem.Width > NarrowestWidth + (WidestWidth - NarrowestWidth)/2 && RSItem.Black == Status)
					{
						WideCount = WideCount + 1;
					}
					NoItems = NoItems + 1;
				}
				if (NarrowCount > 2 || WideCount > 3)
				{
					return false;
				}
				I = I + 1;
			}
			return true;
		}

		/// <summary>
		/// Requires the item count to be a multiple of six and the first item to be wider than the
		/// third plus a third of itself: 8 against 4 passes since 4 + 2 = 6, while 6 against 4
		/// fails. It then tries offsets 0, 1 and 2, each as both-colour, spaces-only and bars-only
		/// adjustments, first without and then with ZeroNineSpecial, up to 18 attempts, recording
		/// each failure as a best-result candidate.
		/// </summary>
		public bool Process_Code128(RowStatisticBar RS, BarcodeTypes pBarcodeType)
		{
			bool Status1 = true;
			try
			{
				if (RS.Items.Count%6 != 0)
				{
					return false;
				}
				RowStatisticBar.Item RSItem = (RowStatisticBar.Item) RS.Items[0];
				RowStatisticBar.Item RSItemSecond = (RowStatisticBar.Item) RS.Items[2];
				if (RSItem.Width <= RSItemSecond.Width + RSItem.Width/3)
				{
					return false;
				}
				int I = 0;
				while (I <= 2)
				{
					Status1 = Process_Code128_ValidateCharacters(RS, I, pBarcodeType, I, I, false);
					if (Status1)
					{
						break;
					}
					UpdateBestBarcodeStatistics(RS, BarcodeTypes.Code128);
					Status1 = Process_Code128_ValidateCharacters(RS, I, pBarcodeType, 0, I, false);
					if (Status1)
					{
						break;
					}
					UpdateBestBarcodeStatistics(RS, BarcodeTypes.Code128);
					Status1 = Process_Code128_ValidateCharacters(RS, I, pBarcodeType, I, 0, false);
					if (Status1)
					{
						break;
					}
					UpdateBestBarcodeStatistics(RS, BarcodeTypes.Code128);
					Status1 = Process_Code128_ValidateCharacters(RS, I, pBarcodeType, I, I, true);
					if (Status1)
					{
						break;
					}
					UpdateBestBarcodeStatistics(RS, BarcodeTypes.Code128);
					Status1 = Process_Code128_ValidateCharacters(RS, I, pBarcodeType, 0, I, true);
					if (Status1)
					{
						break;
					}
					UpdateBestBarcodeStatistics(RS, BarcodeTypes.Code128);
					Status1 = Process_Code128_ValidateCharacters(RS, I, pBarcodeType, I, 0, true);
					if (Status1)
					{
						break;
					}
					UpdateBestBarcodeStatistics(RS, BarcodeTypes.Code128);
					I = I + 1;
				}
				return Status1;
			}
			catch (Exception Exc)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_Barcode;
				RS.StatusMessage = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Fills _Code128Table once, guarded by _Code128TableLoaded. Each entry's first argument
		/// equals its position in the list, which the CodeIndex lookups elsewhere rely on.
		/// </summary>
		private void Code128_LocateValues()
		{
			if (_Code128TableLoaded)
			{
				return;
			}
			_Code128Table.Clear();
			_Code128Table.Add(new Code128Symbol(0, "11011001100", ' ', ' ', 0));
			_Code128Table.Add(new Code128Symbol(1, "11001101100", '!', '!', 1));
			_Code128Table.Add(new Code128Symbol(2, "11001100110", '"', '"', 2));
			_Code128Table.Add(new Code128Symbol(3, "10010011000", '#', '#', 3));
			_Code128Table.Add(new Code128Symbol(4, "10010001100", '$', '$', 4));
			_Code128Table.Add(new Code128Symbol(5, "10001001100", '%', '%', 5));
			_Code128Table.Add(new Code128Symbol(6, "10011001000", '&', '&', 6));
			_Code128Table.Add(new Code128Symbol(7, "10011000100", '`', '`', 7));
			_Code128Table.Add(new Code128Symbol(8, "10001100100", '(', '(', 8));
			_Code128Table.Add(new Code128Symbol(9, "11001001000", ')', ')', 9));
			_Code128Table.Add(new Code128Symbol(10, "11001000100", '*', '*', 10));
			_Code128Table.Add(new Code128Symbol(11, "11000100100", '+', '+', 11));
			_Code128Table.Add(new Code128Symbol(12, "10110011100", ',', ',', 12));
			_Code128Table.Add(new Code128Symbol(13, "10011011000", '-', '-', 13));
			_Code128Table.Add(new Code128Symbol(14, "10011000110", '.', '.', 14));
			_Code128Table.Add(new Code128Symbol(15, "10001101100", '\\', '\\', 15));
			_Code128Table.Add(new Code128Symbol(16, "10100110000", '0', '0', 16));
			_Code128Table.Add(new Code128Symbol(17, "10100001100", '1', '1', 17));
			_Code128Table.Add(new Code128Symbol(18, "10010110000", '2', '2', 18));
			_Code128Table.Add(new Code128Symbol(19, "10010000110", '3', '3', 19));
			_Code128Table.Add(new Code128Symbol(20, "10000101100", '4', '4', 20));
			_Code128Table.Add(new Code128Symbol(21, "10000100110", '5', '5', 21));
			_Code128Table.Add(new Code128Symbol(22, "10110010000", '6', '6', 22));
			_Code128Table.Add(new Code128Symbol(23, "10110000100", '7', '7', 23));
			_Code128Table.Add(new Code128Symbol(24, "10011010000", '8', '8', 24));
			_Code128Table.Add(new Code128Symbol(25, "10011000010", '9', '9', 25));
			_Code128Table.Add(new Code128Symbol(26, "10000110100", ':', ':', 26));
			_Code128Table.Add(new Code128Symbol(27, "10000110010", ';', ';', 27));
			_Code128Table.Add(new Code128Symbol(28, "11000010010", '<', '<', 28));
			_Code128Table.Add(new Code128Symbol(29, "11001010000", '=', '=', 29));
			_Code128Table.Add(new Code128Symbol(30, "11110111010", '>', '>', 30));
			_Code128Table.Add(new Code128Symbol(31, "11000010100", '?', '?', 31));
			_Code128Table.Add(new Code128Symbol(32, "10001111010", '&', '&', 32));
			_Code128Table.Add(new Code128Symbol(33, "10100111100", 'A', 'A', 33));
			_Code128Table.Add(new Code128Symbol(34, "10010111100", 'B', 'B', 34));
			_Code128Table.Add(new Code128Symbol(35, "10010011110", 'C', 'C', 35));
			_Code128Table.Add(new Code128Symbol(36, "10111100100", 'D', 'D', 36));
			_Code128Table.Add(new Code128Symbol(37, "10011110100", 'E', 'E', 37));
			_Code128Table.Add(new Code128Symbol(38, "10011110010", 'F', 'F', 38));
			_Code128Table.Add(new Code128Symbol(39, "11110100100", 'G', 'G', 39));
			_Code128Table.Add(new Code128Symbol(40, "11110010100", 'H', 'H', 40));
			_Code128Table.Add(new Code128Symbol(41, "11110010010", 'I', 'I', 41));
			_Code128Table.Add(new Code128Symbol(42, "11011011110", 'J', 'J', 42));
			_Code128Table.Add(new Code128Symbol(43, "11011110110", 'K', 'K', 43));
			_Code128Table.Add(new Code128Symbol(44, "11110110110", 'L', 'L', 44));
			_Code128Table.Add(new Code128Symbol(45, "10101111000", 'M', 'M', 45));
			_Code128Table.Add(new Code128Symbol(46, "10100011110", 'N', 'N', 46));
			_Code128Table.Add(new Code128Symbol(47, "10001011110", 'O', 'O', 47));
			_Code128Table.Add(new Code128Symbol(48, "10111101000", 'P', 'P', 48));
			_Code128Table.Add(new Code128Symbol(49, "10111100010", 'Q', 'Q', 49));
			_Code128Table.Add(new Code128Symbol(50, "11110101000", 'R', 'R', 50));
			_Code128Table.Add(new Code128Symbol(51, "11110100010", 'S', 'S', 51));
			_Code128Table.Add(new Code128Symbol(52, "10111011110", 'T', 'T', 52));
			_Code128Table.Add(new Code128Symbol(53, "10111101110", 'U', 'U', 53));
			_Code128Table.Add(new Code128Symbol(54, "11101011110", 'V', 'V', 54));
			_Code128Table.Add(new Code128Symbol(55, "11110101110", 'W', 'W', 55));
			_Code128Table.Add(new Code128Symbol(56, "11010000100", 'X', 'X', 56));
			_Code128Table.Add(new Code128Symbol(57, "11010010000", 'Y', 'Y', 57));
			_Code128Table.Add(new Code128Symbol(58, "11010011100", 'Z', 'Z', 58));
			_Code128Table.Add(new Code128Symbol(59, "1100011101011", '[', '[', 59));
			_Code128Table.Add(new Code128Symbol(60, "11010111000", '/', '/', 60));
			_Code128Table.Add(new Code128Symbol(61, "11010111010", ']', ']', 61));
			_Code128Table.Add(new Code128Symbol(62, "1100001010100", '^', '^', 62));
			_Code128Table.Add(new Code128Symbol(63, "11011010000", '_', '_', 63));
			_Code128Table.Add(new Code128Symbol(64, "11011000100", '\0', '\'', 64));
			_Code128Table.Add(new Code128Symbol(65, "1010000100", '\u0001', 'a', 65));
			_Code128Table.Add(new Code128Symbol(66, "10010000010", '\u0002', 'b', 66));
			_Code128Table.Add(new Code128Symbol(67, "10000101000", '\u0003', 'c', 67));
			_Code128Table.Add(new Code128Symbol(68, "10000100010", '\u0004', 'd', 68));
			_Code128Table.Add(new Code128Symbol(69, "1001010000", '\u0005', 'e', 69));
			_Code128Table.Add(new Code128Symbol(70, "1000010010", '\u0006', 'f', 70));
			_Code128Table.Add(new Code128Symbol(71, "1000101000", '\u0007', 'g', 71));
			_Code128Table.Add(new Code128Symbol(72, "101000010", '\u0008', 'h', 72));
			_Code128Table.Add(new Code128Symbol(73, "100010010", '\t', 'i', 73));
			_Code128Table.Add(new Code128Symbol(74, "100000101", '\n', 'j', 74));
			_Code128Table.Add(new Code128Symbol(75, "100001001", '\u000B', 'k', 75));
			_Code128Table.Add(new Code128Symbol(76, "101101110110", '\u000C', 'l', 76));
			_Code128Table.Add(new Code128Symbol(77, "1101101110", '\r', 'm', 77));
			_Code128Table.Add(new Code128Symbol(78, "1001110110", '\u000E', 'n', 78));
			_Code128Table.Add(new Code128Symbol(79, "1110110010110", '\u000F', 'o', 79));
			_Code128Table.Add(new Code128Symbol(80, "101110110110", '\u0010', 'p', 80));
			_Code128Table.Add(new Code128Symbol(81, "11101101110", '\u0011', 'q', 81));
			_Code128Table.Add(new Code128Symbol(82, "11101110110", '\u0012', 'r', 82));
			_Code128Table.Add(new Code128Symbol(83, "1110101100", '\u0013', 's', 83));
			_Code128Table.Add(new Code128Symbol(84, "1101011100", '\u0014', 't', 84));
			_Code128Table.Add(new Code128Symbol(85, "1110101110", '\u0015', 'u', 85));
			_Code128Table.Add(new Code128Symbol(86, "1101111010", '\u0016', 'v', 86));
			_Code128Table.Add(new Code128Symbol(87, "1000000101", '\u0017', 'w', 87));
			_Code128Table.Add(new Code128Symbol(88, "1111001010", '\u0018', 'x', 88));
			_Code128Table.Add(new Code128Symbol(89, "100101011", '\u0019', 'y', 89));
			_Code128Table.Add(new Code128Symbol(90, "100101110100", '\u001A', 'z', 90));
			_Code128Table.Add(new Code128Symbol(91, "1001011100", '\u001B', '{', 91));
			_Code128Table.Add(new Code128Symbol(92, "10010110110", '\u001C', '|', 92));
			_Code128Table.Add(new Code128Symbol(93, "100101101110", '\u001D', '}', 93));
			_Code128Table.Add(new Code128Symbol(94, "101011001110", '\u001E', '~', 94));
			_Code128Table.Add(new Code128Symbol(95, "11010101110", '\0', '\u007F', 95));
			_Code128Table.Add(new Code128Symbol(96, "11011011110", '\0', '\0', 96));
			_Code128Table.Add(new Code128Symbol(97, "11010000110", '\0', '\0', 97));
			_Code128Table.Add(new Code128Symbol(98, "11010010110", '\0', '\0', 98));
			_Code128Table.Add(new Code128Symbol(99, "11011100010", '\0', '\0', 99));
			_Code128Table.Add(new Code128Symbol(100, "11011000110", '\0', '\0', 100));
			_Code128Table.Add(new Code128Symbol(101, "11000111010", '\0', '\0', 101));
			_Code128Table.Add(new Code128Symbol(102, "11011110100", '\0', '\0', 102));
			_Code128Table.Add(new Code128Symbol(103, "11010011110", '\0', '\0', 103));
			_Code128Table.Add(new Code128Symbol(104, "11010001110", '\0', '\0', 104));
			_Code128Table.Add(new Code128Symbol(105, "11010110011", '\0', '\0', 105));
			_Code128Table.Add(new Code128Symbol(106, "1100011101011", '\0', '\0', 106));
			_Code128TableLoaded = true;
		}

		/// <summary>
		/// One Code 128 decode with fixed offsets: groups items into characters of six, tracks the
		/// narrowest widths for the row and for each character, overall and per colour, then
		/// translates characters in order while carrying the active set forward. The result is
		/// false when the value is empty or the row status is not No_Error.
		/// </summary>
		private bool Process_Code128_ValidateCharacters(RowStatisticBar pRS, int pIteration, BarcodeTypes pBarcodeType, int pBlackOffset, int pWhiteOffset, bool ZeroNineSpecial)
		{
			int I = 0;
			int CountRSFItems = 0;
			int CountChars = 0;
			int Count = 0;
			bool Status = true;
			new Code128Symbol(0, "", ' ', ' ', 0);
			RowStatisticBar.Character RC = new RowStatisticBar.Character();
			try
			{
				ResetBarcodeValues(pRS);
				pRS.NarrowWidth = -1;
				pRS.NarrowWidth_Black = -1;
				pRS.NarrowWidth_White = -1;
				RowStatisticBar.CharacterItem RCItem;
				RowStatisticBar.Item RSItem;
				int RSItems = 0;
				while (RSItems < pRS.Items.Count)
				{
					RSItem = (RowStatisticBar.Item) pRS.Items[RSItems];
					if (RSItems%6 == 0)
					{
						RC = new RowStatisticBar.Character();
						RC.Sequence = I++;
						CountRSFItems = 0;
						pRS.Characters.Add(RC);
						RC.NarrowWidth = -1;
						RC.NarrowWidth_Black = -1;
						RC.NarrowWidth_White = -1;
						RC.WidthSum = 0;
					}
					RSItem = (RowStatisticBar.Item) pRS.Items[RSItems];
					RCItem = new RowStatisticBar.CharacterItem();
					RCItem.Sequence = CountRSFItems++;
					if (!RSItem.Black)
					{
						RCItem.Width = RSItem.Width + pWhiteOffset;
					}
					else
					{
						RCItem.Width = RSItem.Width + pBlackOffset;
					}
					RCItem.Black = RSItem.Black;
					RC.CharacterItems.Add(RCItem);
					if (pRS.NarrowWidth < 0 || RCItem.Width < pRS.NarrowWidth)
					{
						pRS.NarrowWidth = RCItem.Width;
					}
					// The < 0 test lets the first item of either colour seed the black and white
					// trackers, which later items of the matching colour then lower.
					if (pRS.NarrowWidth_Black < 0 || (RCItem.Width < pRS.NarrowWidth_Black && RCItem.Black))
					{
						pRS.NarrowWidth_Black = RCItem.Width;
					}
					if (pRS.NarrowWidth_White < 0 || (RCItem.Width < pRS.NarrowWidth_White && !RCItem.Black))
					{
						pRS.NarrowWidth_White = RCItem.Width;
					}
					if (RC.NarrowWidth < 0 || RCItem.Width < RC.NarrowWidth)
					{
						RC.NarrowWidth = RCItem.Width;
					}
					if (RC.NarrowWidth_Black < 0 || (RCItem.Width < RC.NarrowWidth_Black && RCItem.Black))
					{
						RC.NarrowWidth_Black = RCItem.Width;
					}
					if (RC.NarrowWidth_White < 0 || (RCItem.Width < RC.NarrowWidth_White && !RCItem.Black))
					{
						RC.NarrowWidth_White = RCItem.Width;
					}
					RC.WidthSum = RC.WidthSum + RCItem.Width;
					RSItems = RSItems + 1;
				}
				// The starting set comes from the requested type, 103 for Code128 and Code128A,
				// 104 for B, 105 for C; a start character's own symbol then sets it for the
				// characters that follow.
				Count = Process_Code128_GetMatchFunction(pBarcodeType);
				CountChars = pRS.Characters.Count;
				{
					int CharCount = 0;
					while (CharCount < CountChars)
					{
						RC = (RowStatisticBar.Character) pRS.Characters[CharCount];
						RC.CharacterSet = Count;
						RC.CharacterSet2 = Count;
						// Narrow widths are tried in order until the character yields 11 modules:
						// row narrowest for both colours, character narrowest, row black with
						// character white, character black and white, and character black for
						// both.
						Status = Process_Code128_OneCharacter(pRS, RC, pRS.NarrowWidth, pRS.NarrowWidth, ZeroNineSpecial);
						if (!Status && pRS.NarrowWidth != RC.NarrowWidth)
						{
							Status = Process_Code128_OneCharacter(pRS, RC, RC.NarrowWidth, RC.NarrowWidth, ZeroNineSpecial);
						}
						if (!Status)
						{
							Status = Process_Code128_OneCharacter(pRS, RC, pRS.NarrowWidth_Black, RC.NarrowWidth_White, ZeroNineSpecial);
						}
						if (!Status)
						{
							Status = Process_Code128_OneCharacter(pRS, RC, RC.NarrowWidth_Black, RC.NarrowWidth_White, ZeroNineSpecial);
						}
						if (!Status)
						{
							Status = Process_Code128_OneCharacter(pRS, RC, RC.NarrowWidth_Black, RC.NarrowWidth_Black, ZeroNineSpecial);
						}
						// The lookup runs on whatever string the last attempt left, and a
						// translated character passes its CharacterSet, possibly changed by a
						// start or code-set switch, on to the next character.
						Status = Process_Code128_OneCharacterB(ref RC);
						if (Status)
						{
							Count = RC.CharacterSet;
						}
						else
						{
							pRS.StatusCode = RC.StatusCode;
							pRS.StatusMessage = RC.StatusMessage;
						}
						CharCount = CharCount + 1;
					}
				}
				// The checksum result becomes the return value, overridden to false below by an
				// empty value or a status other than No_Error.
				Status = Process_Code128_UpdateCharacterStatistics(pRS);
				Process_Code128_BuildBarcode(pRS);
				if (pRS.BarcodeValue.Trim().Length == 0 || pRS.StatusCode != StatusCodeTypes.No_Error)
				{
					Status = false;
				}
				return Status;
			}
			catch (Exception Exc)
			{
				string OCRMessage = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Builds the module string with bars measured against pNarrowWidth and spaces against
		/// pNarrowWidth2, trying compensation -1, 0 and +1 until it has 11 modules. With narrow 2
		/// and widths 4, 2, 2, 6, 4, 4, compensation -1 gives 7 modules and compensation 0 gives
		/// 11010001100.
		/// </summary>
		private bool Process_Code128_OneCharacter(RowStatisticBar RS, RowStatisticBar.Character pRC, int pNarrowWidth, int pNarrowWidth2, bool ZeroNineSpecial)
		{
			string BinaryChars = "";
			int CharCount = pRC.CharacterItems.Count;
			int I = -1;
			while (I <= 1)
			{
				pRC.BinaryValues = "";
				int CharCountValue = 0;
				while (CharCountValue < CharCount)
				{
					RowStatisticBar.CharacterItem RCItem = (RowStatisticBar.CharacterItem) pRC.CharacterItems[CharCountValue];
					if (RCItem.Black)
					{
						BinaryChars = GetBinaryChars(pNarrowWidth, RCItem.Black, RCItem.Width, I);
					}
					else
					{
						BinaryChars = GetBinaryChars(pNarrowWidth2, RCItem.Black, RCItem.Width, I);
					}
					pRC.BinaryValues = pRC.BinaryValues.Trim() + BinaryChars.Trim();
					CharCountValue = CharCountValue + 1;
				}
				if (pRC.BinaryValues.Trim().Length == 11)
				{
					break;
				}
				if (ZeroNineSpecial)
				{
					BinaryChars = Process_Code128_OneCharacterSpecial(RS, pRC, pNarrowWidth, pNarrowWidth2, I);
					if (BinaryChars.Length == 11)
					{
						pRC.BinaryValues = BinaryChars;
						return true;
					}
				}
				I = I + 1;
			}
			if (pRC.BinaryValues.Trim().Length != 11)
			{
				return false;
			}
			return true;
		}

		private string Process_Code128_OneCharacterSpecial(RowStatisticBar RS, RowStatisticBar.Character pRC, int pValue1, int pValue2, int pLocalCounter)
		{
			int Count = pRC.CharacterItems.Count;
			return "";
		}

		/// <summary>
		/// Finds the table entry whose Encoding equals the module string and stores its code value
		/// in CodeIndex. Values 0 to 95 are data; 96 to 106 become data, function, shift,
		/// set-switch, start or stop characters depending on the active CharacterSet. A string with
		/// no match gets Unable_To_Translate and CodeIndex 0, so later table lookups by CodeIndex
		/// stay in range.
		/// </summary>
		private bool Process_Code128_OneCharacterB(ref RowStatisticBar.Character pRC)
		{
			RowStatisticBar.Character RC1 = pRC;
			string UniValue = RC1.BinaryValues.Trim();
			int MaximumStructureCount = _Code128Table.Count;
			int Version_Number = 96;
			int F_Number = 0;
			int FNC_3_Number = 95;
			bool Located = false;
			int Count = 0;
			Code128Symbol SA = new Code128Symbol(-1, "", ' ', ' ', 32);
			Count = 0;
			while (Count < MaximumStructureCount)
			{
				SA = (Code128Symbol) _Code128Table[Count];
				if (SA.Encoding == UniValue)
				{
					Located = true;
					break;
				}
				Count = Count + 1;
			}
			if (SA.CodeValue < 0 || !Located)
			{
				RC1.StatusCode = StatusCodeTypes.Unable_To_Translate;
				RC1.StatusMessage = "The value does not correspond to one of the CODE-128 format.";
				RC1.CodeIndex = 0;
				return false;
			}
			RC1.CodeIndex = SA.CodeValue;
			if (SA.CodeValue >= F_Number && SA.CodeValue <= FNC_3_Number)
			{
				RC1.CharacterType = CharacterTypes.DataCharacter;
				return true;
			}
			if (SA.CodeValue >= Version_Number)
			{
				switch (SA.CodeValue)
				{
					// In set C, 96 and 97 are data; elsewhere they are function characters with
					// ActionValue 3 and 2.
					case 96:
					{
						RC1.CharacterType = CharacterTypes.DataCharacter;
						if (RC1.CharacterSet != Code128StartC)
						{
							RC1.CharacterType = CharacterTypes.FunctionCharacter;
							RC1.ActionType = 1;
							RC1.ActionValue = 3;
						}
						break;
					}
					case 97:
					{
						RC1.CharacterType = CharacterTypes.DataCharacter;
						if (RC1.CharacterSet != Code128StartC)
						{
							RC1.CharacterType = CharacterTypes.FunctionCharacter;
							RC1.ActionType = 1;
							RC1.ActionValue = 2;
						}
						break;
					}
					// Code 98 in set A or B sets CharacterSet2 to the other set with ActionType 3
					// and leaves the active set unchanged; in set C it stays data.
					case 98:
					{
						RC1.CharacterType = CharacterTypes.DataCharacter;
						if (RC1.CharacterSet == Code128StartA)
						{
							RC1.CharacterType = CharacterTypes.FunctionCharacter;
							RC1.CharacterSet2 = Code128StartB;
							RC1.ActionType = 3;
						}
						if (RC1.CharacterSet == Code128StartB)
						{
							RC1.CharacterType = CharacterTypes.FunctionCharacter;
							RC1.CharacterSet2 = Code128StartA;
							RC1.ActionType = 3;
						}
						break;
					}
					// Codes 99, 100 and 101 switch the active set to C, B or A when not already in
					// it, and the caller carries the new set forward; in their own set, 100 and
					// 101 are function characters with ActionValue 4 and 99 is data.
					case 99:
					{
						RC1.CharacterType = CharacterTypes.DataCharacter;
						if (RC1.CharacterSet != Code128StartC)
						{
							RC1.CharacterType = CharacterTypes.FunctionCharacter;
							RC1.ActionType = 0;
							RC1.CharacterSet = Code128StartC;
						}
						break;
					}
					case 100:
					{
						if (RC1.CharacterSet == Code128StartB)
						{
							RC1.CharacterType = CharacterTypes.FunctionCharacter;
							RC1.ActionType = 1;
							RC1.ActionValue = 4;
						}
						if (RC1.CharacterSet == Code128StartA || RC1.CharacterSet == Code128StartC)
						{
							RC1.CharacterType = CharacterTypes.FunctionCharacter;
							RC1.ActionType = 0;
							RC1.CharacterSet = Code128StartB;
						}
						break;
					}
					case 101:
					{
						if (RC1.CharacterSet == Code128StartA)
						{
							RC1.CharacterType = CharacterTypes.FunctionCharacter;
							RC1.ActionType = 1;
							RC1.ActionValue = 4;
						}
						if (RC1.CharacterSet == Code128StartB || RC1.CharacterSet == Code128StartC)
						{
							RC1.CharacterType = CharacterTypes.FunctionCharacter;
							RC1.ActionType = 0;
							RC1.CharacterSet = Code128StartA;
						}
						break;
					}
					case 102:
					{
						RC1.CharacterType = CharacterTypes.FunctionCharacter;
						RC1.ActionType = 1;
						RC1.ActionValue = 1;
						break;
					}
					case Code128StartA:
					{
						RC1.CharacterType = CharacterTypes.StartCharacter;
						RC1.CharacterSet = Code128StartA;
						break;
					}
					case Code128StartB:
					{
						RC1.CharacterType = CharacterTypes.StartCharacter;
						RC1.CharacterSet = Code128StartB;
						break;
					}
					case Code128StartC:
					{
						RC1.CharacterType = CharacterTypes.StartCharacter;
						RC1.CharacterSet = Code128StartC;
						break;
					}
					case Code128Stop:
					{
						RC1.CharacterType = CharacterTypes.StopCharacter;
						break;
					}
					default:
					{
						RC1.StatusCode = StatusCodeTypes.Unable_To_Translate;
						RC1.StatusMessage = "Unable to translate barcode to character.";
						Located = false;
						break;
					}
				}
			}
			return Located;
		}

		/// <summary>
		/// Checks the Code 128 checksum: the check character is the last one, or the one before a
		/// trailing stop. The start symbol counts once at weight 1, later characters other than
		/// stop and check get weights 1, 2, 3 in order, and the total mod 103 must equal the check
		/// character's CodeIndex. If the start's C is 104 and two data symbols have C 33 and 34,
		/// the total is 104 + 33 + 68 = 205, so the check must be 102.
		/// </summary>
		private bool Process_Code128_UpdateCharacterStatistics(RowStatisticBar pRS)
		{
			RowStatisticBar RS = pRS;
			RowStatisticBar.Character RC;
			RowStatisticBar.Character RCCheckSum;
			Code128Symbol SA = new Code128Symbol(0, "", ' ', ' ', 0);
			int CheckSumTotal = 0;
			int CharacterCount = RS.Characters.Count;
			bool Status = true;
			int RSCharCount = 0;
			int Count = 0;
			// With Checksum off nothing is relabelled, so the check symbol stays a data character
			// and Process_Code128_BuildBarcode includes it in the value.
			if (!_Checksum)
			{
				return true;
			}
			try
			{
				if (CharacterCount < 3)
				{
					return false;
				}
				RCCheckSum = (RowStatisticBar.Character) RS.Characters[CharacterCount - 1];
				if (RCCheckSum.CharacterType == CharacterTypes.StopCharacter)
				{
					RCCheckSum = (RowStatisticBar.Character) RS.Characters[CharacterCount - 2];
				}
				RCCheckSum.CheckSum = 0;
				RCCheckSum.CharacterType = CharacterTypes.CheckSumCharacter;
				int Weight = 1;
				RSCharCount = 0;
				while (RSCharCount < CharacterCount)
				{
					RC = (RowStatisticBar.Character) RS.Characters[RSCharCount];
					SA = (Code128Symbol) _Code128Table[RC.CodeIndex];
					if (RC.CharacterType == CharacterTypes.StartCharacter && RSCharCount == 0)
					{
						RC.CheckSum = SA.C;
					}
					else if (RC.CharacterType != CharacterTypes.StopCharacter && RC.CharacterType != CharacterTypes.CheckSumCharacter)
					{
						RC.CheckSum = SA.C*Weight++;
					}
					RSCharCount = RSCharCount + 1;
				}
				Count = 0;
				while (Count < CharacterCount)
				{
					RC = (RowStatisticBar.Character) RS.Characters[Count];
					CheckSumTotal += RC.CheckSum;
					Count = Count + 1;
				}
				RS.CheckSum = CheckSumTotal%103;
				if (_Checksum && RS.CheckSum != RCCheckSum.CodeIndex)
				{
					RS.StatusCode = StatusCodeTypes.Invalid_CheckSum_Value;
					RS.StatusMessage = "The value of the checksum character does not correspond to the calculated checksum.";
					Status = false;
				}
				return Status;
			}
			catch (Exception Exc)
			{
				string OCRMessage = Exc.Message;
				return false;
			}
		}

		/// <summary>
		/// Appends each character's text to BarcodeValue. Invalid characters add their value, set
		/// to ErrorCharacter when that is not blank; untranslatable data characters only get
		/// ErrorCharacter as their value; data characters and, with DisplayChecksum, the check
		/// character take the A, B or C column of their symbol. Set C values are written as two
		/// digits, so 7 becomes "07".
		/// </summary>
		private int Process_Code128_BuildBarcode(RowStatisticBar pRS)
		{
			RowStatisticBar RS = pRS;
			RowStatisticBar.Character RC1;
			Code128Symbol SA;
			bool IGoAgain = false;
			int ShiftCharacterSet = 0;
			int CharCount = 0;
			int LocalCount = 0;
			int CountChars = RS.Characters.Count;
			int CountValue = 0;
			while (CountValue < CountChars)
			{
				RC1 = (RowStatisticBar.Character) RS.Characters[CountValue];
				SA = (Code128Symbol) _Code128Table[RC1.CodeIndex];
				if (RC1.CharacterType == CharacterTypes.InvalidCharacter)
				{
					if (_ErrorCharacter.ToString().Trim().Length > 0)
					{
						RC1.CharacterValue = _ErrorCharacter.ToString().Trim();
					}
					RS.BarcodeValue = RS.BarcodeValue + RC1.CharacterValue;
				}
				else if (RC1.CharacterType == CharacterTypes.DataCharacter || (RC1.CharacterType == CharacterTypes.CheckSumCharacter && _DisplayChecksum))
				{
					if (RC1.StatusCode == StatusCodeTypes.Unable_To_Translate)
					{
						if (_ErrorCharacter.ToString().Trim().Length > 0)
						{
							RC1.CharacterValue = _ErrorCharacter.ToString().Trim();
						}
					}
					else if (RC1.CharacterType == CharacterTypes.DataCharacter || (RC1.CharacterType == CharacterTypes.CheckSumCharacter && _DisplayChecksum))
					{
						if (IGoAgain)
						{
							LocalCount = ShiftCharacterSet;
							IGoAgain = false;
						}
						else
						{
							LocalCount = RC1.CharacterSet;
						}
						switch (LocalCount)
						{
							case Code128StartA:
							{
								RC1.CharacterUnit = SA.A;
								break;
							}
							case Code128StartB:
							{
								RC1.CharacterUnit = SA.B;
								break;
							}
							case Code128StartC:
							{
								RC1.CharacterUnit = (char) SA.C;
								break;
							}
						}
						RC1.CharacterValue = RC1.CharacterUnit.ToString();
						if (RC1.CharacterSet == Code128StartC)
						{
							RS.BarcodeValue = RS.BarcodeValue + ((byte) RC1.CharacterUnit).ToString("00");
						}
						else
						{
							RS.BarcodeValue = RS.BarcodeValue + RC1.CharacterUnit.ToString();
						}
					}
					else if (RC1.ActionValue == 3)
					{
						IGoAgain = true;
						ShiftCharacterSet = RC1.CharacterSet2;
					}
				}
				++CountValue;
			}
			return CharCount;
		}

		/// <summary>
		/// Maps the requested type to its starting set value; types other than the four Code 128
		/// variants get 0, which matches no set.
		/// </summary>
		private int Process_Code128_GetMatchFunction(BarcodeTypes pBarcodeType)
		{
			int MatchFunction = 0;
			if (pBarcodeType == BarcodeTypes.Code128)
			{
				MatchFunction = 103;
			}
			if (pBarcodeType == BarcodeTypes.Code128A)
			{
				MatchFunction = 103;
			}
			if (pBarcodeType == BarcodeTypes.Code128B)
			{
				MatchFunction = 104;
			}
			if (pBarcodeType == BarcodeTypes.Code128C)
			{
				MatchFunction = 105;
			}
			return MatchFunction;
		}

		/// <summary>
		/// Decodes Code 39: groups items into characters of nine, flags three items per character
		/// as wide, builds 1/0 module strings with wide items doubled, looks them up, then
		/// classifies start, stop and check characters and assembles the value. RS.CheckSum
		/// accumulates every character's value along the way for the check below.
		/// </summary>
		public bool Process_Code39(RowStatisticBar RS, BarcodeTypes pBarcodeType)
		{
			int I = 0;
			int CountRSFItem = 0;
			int RSItemsCount = 0;
			bool Status1 = true;
			bool Status2 = true;
			RowStatisticBar.Character RC = new RowStatisticBar.Character();
			try
			{
				Status1 = Process_Code39_ValidateStartStopCharacters(RS);
				if (!Status1)
				{
					return false;
				}
				_Text = "";
				RowStatisticBar.CharacterItem RCItem;
				RowStatisticBar.Item RSItem;
				int RSCount = 0;
				while (RSCount < RS.Count)
				{
					// Every tenth item starts a new character and is skipped as the gap between
					// characters, so characters take items 1 to 9, 11 to 19 and so on, and item 0
					// is unused.
					if (RSCount%10 == 0)
					{
						RC = new RowStatisticBar.Character();
						RC.Sequence = I++;
						CountRSFItem = -1;
						RS.Characters.Add(RC);
						RSCount++;
					}
					RSItem = (RowStatisticBar.Item) RS.Items[RSCount];
					RCItem = new RowStatisticBar.CharacterItem();
					RCItem.Sequence = CountRSFItem++;
					RCItem.Width = RSItem.Width;
					RCItem.Black = RSItem.Black;
					RC.CharacterItems.Add(RCItem);
					RSCount = RSCount + 1;
				}
				RSItemsCount = RS.Characters.Count;
				int CountCharItem;
				int CharItem;
				int CharCount;
				CountCharItem = 0;
				while (CountCharItem < RSItemsCount)
				{
					RC = (RowStatisticBar.Character) RS.Characters[CountCharItem];
					// A character with fewer than three items is marked untranslatable and the
					// wide-flag loop stops, leaving later characters unflagged.
					if (RC.CharacterItems.Count < 3)
					{
						RC.StatusCode = StatusCodeTypes.Unable_To_Translate;
						RC.StatusMessage = "Unable to translate barcode.";
						break;
					}
					// After sorting with CharacterItemSort(1) the first three items are flagged
					// Wide, and CharacterItemSort(0) re-sorts before the strings are built; nine
					// items with three wide give a 12-module string.
					RC.CharacterItems.Sort(new CharacterItemSort(1));
					CharItem = 0;
					while (CharItem < 3)
					{
						RCItem = (RowStatisticBar.CharacterItem) RC.CharacterItems[CharItem];
						RCItem.Wide = true;
						CharItem = CharItem + 1;
					}
					RC.CharacterItems.Sort(new CharacterItemSort(0));
					CountCharItem = CountCharItem + 1;
				}
				string BinaryChars = "";
				CharCount = 0;
				while (CharCount < RSItemsCount)
				{
					RC = (RowStatisticBar.Character) RS.Characters[CharCount];
					RC.BinaryValues = "";
					int RSCharCount = 0;
					int CountCharRS = RC.CharacterItems.Count;
					while (RSCharCount < CountCharRS)
					{
						RCItem = (RowStatisticBar.CharacterItem) RC.CharacterItems[RSCharCount];
						if (RCItem.Black)
						{
							BinaryChars = "1";
						}
						else
						{
							BinaryChars = "0";
						}
						if (RCItem.Wide)
						{
							BinaryChars = BinaryChars.Trim() + BinaryChars.Trim();
						}
						RC.BinaryValues = RC.BinaryValues.Trim() + BinaryChars.Trim();
						RSCharCount = RSCharCount + 1;
					}
					Status1 = Process_Code39_ValidateCharacters(RC);
					if (!Status1)
					{
						RS.StatusCode = RC.StatusCode;
						RS.StatusMessage = RC.StatusMessage;
						Status2 = false;
					}
					// The configured start/stop character is a start at position 0, a stop at the
					// last position and invalid elsewhere; a blank setting matches nothing, so
					// every character becomes data.
					if (_StartStopCodesCharacter.Trim().Length > 0 && RC.CharacterValue == _StartStopCodesCharacter)
					{
						if (CharCount == 0)
						{
							RC.CharacterType = CharacterTypes.StartCharacter;
						}
						else if (CharCount == RSItemsCount - 1)
						{
							RC.CharacterType = CharacterTypes.StopCharacter;
						}
						else
						{
							RC.CharacterType = CharacterTypes.InvalidCharacter;
						}
					}
					else
					{
						RC.CharacterType = CharacterTypes.DataCharacter;
					}
					RS.CheckSum = RS.CheckSum + RC.CheckSum;
					CharCount = CharCount + 1;
				}
				// Fewer than three data characters with no earlier error marks the row as too
				// short and deleted.
				RSItemsCount = Code39_UpdateCharacterStatistics(RS, "CODE_COUNT_DATA_ONLY");
				if (RSItemsCount < 3 && RS.StatusCode == StatusCodeTypes.No_Error)
				{
					RS.StatusCode = StatusCodeTypes.Results_Less_Than_Three_Characters;
					RS.StatusMessage = "The barcode has less than 3 characters.";
					RS.Deleted = true;
					Status2 = false;
				}
				Code39_PreValidateStartStopCharacters(RS);
				// The check character is second to last; the expected value is the sum of all
				// character values minus the check's own, mod 43, and a mismatch is reported only
				// when DisplayChecksum is also set. With data values 10, 11 and 5 and start and
				// stop worth 0, the check character must be worth 26.
				if (_Checksum && RS.StatusCode == StatusCodeTypes.No_Error)
				{
					RC = (RowStatisticBar.Character) RS.Characters[RS.Characters.Count - 2];
					RC.CharacterType = CharacterTypes.CheckSumCharacter;
					int CheckSum = Process_Code39_CalculateChecksum(RS.CheckSum - RC.CheckSum);
					if (_DisplayChecksum && CheckSum != RC.CheckSum)
					{
						RS.StatusCode = StatusCodeTypes.Invalid_CheckSum_Value;
						RS.StatusMessage = "The checksum value of " + RC.CheckSum.ToString() + " does not match the calculated checksum of " + CheckSum.ToString();
						Status2 = false;
					}
				}
				RS.BarcodeRawValue = "";
				RSCount = 0;
				while (RSCount < RS.Characters.Count)
				{
					RC = (RowStatisticBar.Character) RS.Characters[RSCount];
					if (RC.CharacterType == CharacterTypes.DataCharacter)
					{
						RS.BarcodeRawValue = RS.BarcodeRawValue + RC.CharacterValue;
					}
					else if (_StartStopCodesDisplay && (RC.CharacterType == CharacterTypes.StartCharacter || RC.CharacterType == CharacterTypes.StopCharacter))
					{
						RS.BarcodeRawValue = RS.BarcodeRawValue + RC.CharacterValue;
					}
					else if (_DisplayChecksum && RC.CharacterType == CharacterTypes.CheckSumCharacter)
					{
						RS.BarcodeRawValue = RS.BarcodeRawValue + RC.CharacterValue;
					}
					RSCount = RSCount + 1;
				}
				RS.BarcodeValue = RS.BarcodeRawValue;
				// The extended form rebuilds the value from BarcodeRawValue through
				// Code39_ConvertFullAscii; an empty raw value leaves the value empty.
				if (pBarcodeType == BarcodeTypes.Code39Extended)
				{
					RSItemsCount = RS.Characters.Count;
					RS.BarcodeValue = "";
					if (RS.BarcodeRawValue.Trim().Length > 0)
					{
						RS.BarcodeValue = Code39_ConvertFullAscii(RS.BarcodeRawValue);
					}
				}
				return Status2;
			}
			catch (Exception Exc)
			{
				RS.StatusCode = StatusCodeTypes.Invalid_Barcode;
				RS.StatusMessage = Exc.Message;
				return false;
			}
		}

		private bool Process_Code39_ValidateStartStopCharacters(RowStatisticBar RS)
		{
			return true;
		}

		/// <summary>
		/// Looks up a 12-module string and stores the character and its checksum value, 0 for the
		/// star. Unknown strings get '?' rather than ErrorCharacter, value 0 and
		/// Unable_To_Translate.
		/// </summary>
		private bool Process_Code39_ValidateCharacters(RowStatisticBar.Character RC)
		{
			RowStatisticBar.Character RCItem = RC;
			char Character = _ErrorCharacter;
			int Value = 0;
			bool Status = true;
			RCItem.StatusCode = StatusCodeTypes.No_Error;
			RCItem.StatusMessage = "";
			switch (RCItem.BinaryValues)
			{
				case "100010010000":
				{
					Character = '0';
					Value = 0;
					break;
				}
				case "001001000010":
				{
					Character = '1';
					Value = 1;
					break;
				}
				case "100001000010":
				{
					Character = '2';
					Value = 2;
					break;
				}
				case "010001000000":
				{
					Character = '3';
					Value = 3;
					break;
				}
				case "000011000010":
				{
					Character = '4';
					Value = 4;
					break;
				}
				case "100010000010":
				{
					Character = '5';
					Value = 5;
					break;
				}
				case "010010000000":
				{
					Character = '6';
					Value = 6;
					break;
				}
				case "000001001010":
				{
					Character = '7';
					Value = 7;
					break;
				}
				case "100001000000":
				{
					Character = '8';
					Value = 8;
					break;
				}
				case "010001000010":
				{
					Character = '9';
					Value = 9;
					break;
				}
				case "100101000010":
				{
					Character = 'A';
					Value = 10;
					break;
				}
				case "001101000010":
				{
					Character = 'B';
					Value = 11;
					break;
				}
				case "101100000010":
				{
					Character = 'C';
					Value = 12;
					break;
				}
				case "000110100010":
				{
					Character = 'D';
					Value = 13;
					break;
				}
				case "100110100000":
				{
					Character = 'E';
					Value = 14;
					break;
				}
				case "001011000010":
				{
					Character = 'F';
					Value = 15;
					break;
				}
				case "000111000000":
				{
					Character = 'G';
					Value = 16;
					break;
				}
				case "000010100010":
				{
					Character = 'H';
					Value = 17;
					break;
				}
				case "100101000000":
				{
					Character = 'I';
					Value = 18;
					break;
				}
				case "001101000000":
				{
					Character = 'J';
					Value = 19;
					break;
				}
				case "100000101010":
				{
					Character = 'K';
					Value = 20;
					break;
				}
				case "001000101010":
				{
					Character = 'L';
					Value = 21;
					break;
				}
				case "101000100010":
				{
					Character = 'M';
					Value = 22;
					break;
				}
				case "000010101010":
				{
					Character = 'N';
					Value = 23;
					break;
				}
				case "100000100010":
				{
					Character = 'O';
					Value = 24;
					break;
				}
				case "001000100010":
				{
					Character = 'P';
					Value = 25;
					break;
				}
				case "000000101010":
				{
					Character = 'Q';
					Value = 26;
					break;
				}
				case "100100000010":
				{
					Character = 'R';
					Value = 27;
					break;
				}
				case "001100000010":
				{
					Character = 'S';
					Value = 28;
					break;
				}
				case "000110000000":
				{
					Character = 'T';
					Value = 29;
					break;
				}
				case "101000000010":
				{
					Character = 'U';
					Value = 30;
					break;
				}
				case "001000001010":
				{
					Character = 'V';
					Value = 31;
					break;
				}
				case "101000001000":
				{
					Character = 'W';
					Value = 32;
					break;
				}
				case "000010001010":
				{
					Character = 'X';
					Value = 33;
					break;
				}
				case "100010000000":
				{
					Character = 'Y';
					Value = 34;
					break;
				}
				case "001010000010":
				{
					Character = 'Z';
					Value = 35;
					break;
				}
				case "000010001000":
				{
					Character = '-';
					Value = 36;
					break;
				}
				case "110000001000":
				{
					Character = '.';
					Value = 37;
					break;
				}
				case "011000001000":
				{
					Character = ' ';
					Value = 38;
					break;
				}
				case "010001010000":
				{
					Character = '$';
					Value = 39;
					break;
				}
				case "010100000100":
				{
					Character = '/';
					Value = 40;
					break;
				}
				case "010000010100":
				{
					Character = '+';
					Value = 41;
					break;
				}
				case "000101000100":
				{
					Character = '%';
					Value = 42;
					break;
				}
				case "001011011000":
				{
					Character = '*';
					Value = 0;
					break;
				}
				default:
				{
					Character = '?';
					RCItem.StatusCode = StatusCodeTypes.Unable_To_Translate;
					RCItem.StatusMessage = "Unable to translate the following binary value into a character: " + RCItem.BinaryValues;
					Status = false;
					break;
				}
			}
			RCItem.CharacterValue = Character.ToString();
			RCItem.CheckSum = Value;
			return Status;
		}

		/// <summary>
		/// With StartStopCodesRequired, flags a first character that is not a start and a last that
		/// is not a stop, combining both into Invalid_Start_Stop_Characters; the message reflects
		/// the last flag set. Middle characters equal to the start/stop character become invalid
		/// whether or not the flag is set.
		/// </summary>
		private void Code39_PreValidateStartStopCharacters(RowStatisticBar pRS)
		{
			try
			{
				RowStatisticBar RS = pRS;
				RowStatisticBar.Character RC;
				int RCCount = RS.Characters.Count;
				int I = 0;
				while (I < RCCount)
				{
					RC = (RowStatisticBar.Character) RS.Characters[I];
					if (I == 0 && RC.CharacterType != CharacterTypes.StartCharacter && _StartStopCodesRequired)
					{
						RC.StatusCode = StatusCodeTypes.Invalid_Start_Character;
						RS.StatusCode = StatusCodeTypes.Invalid_Start_Character;
						RS.StatusMessage = "Missing proper Start Character";
					}
					if (I == RCCount - 1 && RC.CharacterType != CharacterTypes.StopCharacter && _StartStopCodesRequired)
					{
						RC.StatusCode = StatusCodeTypes.Invalid_Stop_Character;
						if (RS.StatusCode == StatusCodeTypes.Invalid_Start_Character)
						{
							RS.StatusCode = StatusCodeTypes.Invalid_Start_Stop_Characters;
						}
						else
						{
							RS.StatusCode = StatusCodeTypes.Invalid_Stop_Character;
						}
						RS.StatusMessage = "Missing proper Stop Character";
					}
					if (I > 0 && I < RCCount - 1 && RC.CharacterValue == _StartStopCodesCharacter)
					{
						RC.CharacterType = CharacterTypes.InvalidCharacter;
					}
					++I;
				}
			}
			catch (Exception Exc)
			{
				throw new Errors.OCR_Exception(Exc.Message);
			}
		}

		/// <summary>
		/// Counts data characters for "CODE_COUNT_DATA_ONLY" and all characters for any other mode
		/// string.
		/// </summary>
		private int Code39_UpdateCharacterStatistics(RowStatisticBar pRS, string pWhatType)
		{
			RowStatisticBar.Character RC;
			int CharCount = 0;
			int AllCount = 0;
			int DataCount = 0;
			try
			{
				CharCount = pRS.Characters.Count;
				int I = 0;
				while (I < CharCount)
				{
					RC = (RowStatisticBar.Character) pRS.Characters[I];
					if (RC.CharacterType == CharacterTypes.DataCharacter)
					{
						DataCount += 1;
					}
					AllCount += 1;
					I = I + 1;
				}
				if (pWhatType == "CODE_COUNT_DATA_ONLY")
				{
					return DataCount;
				}
				if (pWhatType == "CODE_COUNT_ALL_CHARACTERS")
				{
					return AllCount;
				}
				return AllCount;
			}
			catch (Exception Exc)
			{
				throw new Errors.OCR_Exception(Exc.Message);
			}
		}

		/// <summary>
		/// Converts a Code 39 or Code 93 value to full ASCII: each shift character that has a
		/// successor is decoded together with it, other characters alone. "+A1" becomes "a1"; a
		/// trailing shift character is decoded on its own and comes back unchanged.
		/// </summary>
		private string Code39_ConvertFullAscii(string pCode)
		{
			string BarcodeValue = "";
			string BarcodeRawValue = _ErrorCharacter.ToString();
			int I = 0;
			try
			{
				pCode = pCode.Trim();
				if (pCode.Length == 0)
				{
					return "";
				}
				while (I < pCode.Length)
				{
					BarcodeRawValue = pCode[I].ToString();
					if (Code93ShiftCharacters.IndexOf(pCode[I]) >= 0 && I + 1 < pCode.Length)
					{
						I++;
						BarcodeRawValue += pCode[I];
					}
					BarcodeRawValue = Code39DecodeExtended(BarcodeRawValue).ToString();
					BarcodeValue += BarcodeRawValue;
					I++;
				}
				return BarcodeValue;
			}
			catch (Exception Exc)
			{
				throw new Errors.OCR_Exception(Exc.Message);
			}
		}

		/// <summary>
		/// Fixed table from one- or two-character codes to a single character; unlisted
		/// two-character codes give ErrorCharacter and unlisted single characters map to
		/// themselves.
		/// </summary>
		private char Code39DecodeExtended(string pCode)
		{
			char Code = '?';
			try
			{
				switch (pCode)
				{
					case "$A":
					{
						Code = '\u0001';
						break;
					}
					case "$B":
					{
						Code = '\u0002';
						break;
					}
					case "$C":
					{
						Code = '\u0003';
						break;
					}
					case "$D":
					{
						Code = '\u0004';
						break;
					}
					case "$E":
					{
						Code = '\u0005';
						break;
					}
					case "$F":
					{
						Code = '\u0006';
						break;
					}
					case "$G":
					{
						Code = '\a';
						break;
					}
					case "$H":
					{
						Code = '\b';
						break;
					}
					case "$I":
					{
						Code = '\t';
						break;
					}
					case "$J":
					{
						Code = '\n';
						break;
					}
					case "$K":
					{
						Code = '\v';
						break;
					}
					case "$L":
					{
						Code = '\f';
						break;
					}
					case "$M":
					{
						Code = '\r';
						break;
					}
					case "$N":
					{
						Code = '\u000e';
						break;
					}
					case "$O":
					{
						Code = '\u000f';
						break;
					}
					case "$P":
					{
						Code = '\u0010';
						break;
					}
					case "$Q":
					{
						Code = '\u0011';
						break;
					}
					case "$R":
					{
						Code = '\u0012';
						break;
					}
					case "$S":
					{
						Code = '\u0013';
						break;
					}
					case "$T":
					{
						Code = '\u0014';
						break;
					}
					case "$U":
					{
						Code = '\u0015';
						break;
					}
					case "$V":
					{
						Code = '\u0006';
						break;
					}
					case "$W":
					{
						Code = '\u0006';
						break;
					}
					case "$X":
					{
						Code = '\u0018';
						break;
					}
					case "$Y":
					{
						Code = '\u0019';
						break;
					}
					case "$Z":
					{
						Code = '\u001a';
						break;
					}
					case "0":
					{
						Code = '0';
						break;
					}
					case "1":
					{
						Code = '1';
						break;
					}
					case "2":
					{
						Code = '2';
						break;
					}
					case "3":
					{
						Code = '3';
						break;
					}
					case "4":
					{
						Code = '4';
						break;
					}
					case "5":
					{
						Code = '5';
						break;
					}
					case "6":
					{
						Code = '6';
						break;
					}
					case "7":
					{
						Code = '7';
						break;
					}
					case "8":
					{
						Code = '8';
						break;
					}
					case "9":
					{
						Code = '9';
						break;
					}
					case "/A":
					{
						Code = '!';
						break;
					}
					case "/B":
					{
						Code = '\"';
						break;
					}
					case "/C":
					{
						Code = '#';
						break;
					}
					case "/D":
					{
						Code = '$';
						break;
					}
					case "/E":
					{
						Code = '%';
						break;
					}
					case "/F":
					{
						Code = '&';
						break;
					}
					case "/G":
					{
						Code = '\'';
						break;
					}
					case "/H":
					{
						Code = '(';
						break;
					}
					case "/I":
					{
						Code = ')';
						break;
					}
					case "/J":
					{
						Code = '*';
						break;
					}
					case "/K":
					{
						Code = '+';
						break;
					}
					case "/L":
					{
						Code = ',';
						break;
					}
					case "/O":
					{
						Code = '/';
						break;
					}
					case "/Z":
					{
						Code = ':';
						break;
					}
					case "+A":
					{
						Code = 'a';
						break;
					}
					case "+B":
					{
						Code = 'b';
						break;
					}
					case "+C":
					{
						Code = 'c';
						break;
					}
					case "+D":
					{
						Code = 'd';
						break;
					}
					case "+E":
					{
						Code = 'e';
						break;
					}
					case "+F":
					{
						Code = 'f';
						break;
					}
					case "+G":
					{
						Code = 'g';
						break;
					}
					case "+H":
					{
						Code = 'h';
						break;
					}
					case "+I":
					{
						Code = 'i';
						break;
					}
					case "+J":
					{
						Code = 'j';
						break;
					}
					case "+K":
					{
						Code = 'k';
						break;
					}
					case "+L":
					{
						Code = 'l';
						break;
					}
					case "+M":
					{
						Code = 'm';
						break;
					}
					case "+N":
					{
						Code = 'n';
						break;
					}
					case "+O":
					{
						Code = 'o';
						break;
					}
					case "+P":
					{
						Code = 'p';
						break;
					}
					case "+Q":
					{
						Code = 'q';
						break;
					}
					case "+R":
					{
						Code = 'r';
						break;
					}
					case "+S":
					{
						Code = 's';
						break;
					}
					case "+T":
					{
						Code = 't';
						break;
					}
					case "+U":
					{
						Code = 'u';
						break;
					}
					case "+V":
					{
						Code = 'v';
						break;
					}
					case "+W":
					{
						Code = 'w';
						break;
					}
					case "+X":
					{
						Code = 'x';
						break;
					}
					case "+Y":
					{
						Code = 'y';
						break;
					}
					case "+Z":
					{
						Code = 'z';
						break;
					}
					case "A":
					{
						Code = 'A';
						break;
					}
					case "B":
					{
						Code = 'B';
						break;
					}
					case "C":
					{
						Code = 'C';
						break;
					}
					case "D":
					{
						Code = 'D';
						break;
					}
					case "E":
					{
						Code = 'E';
						break;
					}
					case "F":
					{
						Code = 'F';
						break;
					}
					case "G":
					{
						Code = 'G';
						break;
					}
					case "H":
					{
						Code = 'H';
						break;
					}
					case "I":
					{
						Code = 'I';
						break;
					}
					case "J":
					{
						Code = 'J';
						break;
					}
					case "K":
					{
						Code = 'K';
						break;
					}
					case "L":
					{
						Code = 'L';
						break;
					}
					case "M":
					{
						Code = 'M';
						break;
					}
					case "N":
					{
						Code = 'N';
						break;
					}
					case "O":
					{
						Code = 'O';
						break;
					}
					case "P":
					{
						Code = 'P';
						break;
					}
					case "Q":
					{
						Code = 'Q';
						break;
					}
					case "R":
					{
						Code = 'R';
						break;
					}
					case "S":
					{
						Code = 'S';
						break;
					}
					case "T":
					{
						Code = 'T';
						break;
					}
					case "U":
					{
						Code = 'U';
						break;
					}
					case "V":
					{
						Code = 'V';
						break;
					}
					case "W":
					{
						Code = 'W';
						break;
					}
					case "X":
					{
						Code = 'X';
						break;
					}
					case "Y":
					{
						Code = 'Y';
						break;
					}
					case "Z":
					{
						Code = 'Z';
						break;
					}
					case "%A":
					{
						Code = '\u001b';
						break;
					}
					case "%B":
					{
						Code = '\u001c';
						break;
					}
					case "%C":
					{
						Code = '\u001d';
						break;
					}
					case "%D":
					{
						Code = '\u001e';
						break;
					}
					case "%E":
					{
						Code = '\u001f';
						break;
					}
					case "%F":
					{
						Code = ';';
						break;
					}
					case "%G":
					{
						Code = '<';
						break;
					}
					case "%H":
					{
						Code = '=';
						break;
					}
					case "%I":
					{
						Code = '>';
						break;
					}
					case "%J":
					{
						Code = '?';
						break;
					}
					case "%K":
					{
						Code = '[';
						break;
					}
					case "%L":
					{
						Code = '\\';
						break;
					}
					case "%M":
					{
						Code = ']';
						break;
					}
					case "%N":
					{
						Code = '^';
						break;
					}
					case "%O":
					{
						Code = '_';
						break;
					}
					case "%P":
					{
						Code = '{';
						break;
					}
					case "%Q":
					{
						Code = '|';
						break;
					}
					case "%R":
					{
						Code = '}';
						break;
					}
					case "%S":
					{
						Code = '~';
						break;
					}
					case "%T":
					{
						Code = '\u007f';
						break;
					}
					case "%U":
					{
						Code = '\0';
						break;
					}
					case "%V":
					{
						Code = '@';
						break;
					}
					case "%W":
					{
						Code = '`';
						break;
					}
					case "%X":
					{
						Code = '\u007f';
						break;
					}
					case "%Y":
					{
						Code = '\u007f';
						break;
					}
					case "%Z":
					{
						Code = '\u007f';
						break;
					}
					default:
					{
						if (pCode.Length > 1)
						{
							Code = _ErrorCharacter;
						}
						else
						{
							Code = char.Parse(pCode);
						}
						break;
					}
				}
			}
			catch (Exception Exc)
			{
				throw new Errors.OCR_Exception(Exc.Message);
			}
			return Code;
		}

		/// <summary>
		/// Code 39 check value is the sum mod 43, so 26 stays 26 and 50 becomes 7.
		/// </summary>
		private int Process_Code39_CalculateChecksum(int pCheckSum)
		{
			int CheckSum = pCheckSum%43;
			return CheckSum;
		}

		private void Process_UPCE()
		{
			try
			{
			}
			catch (Exception Exc)
			{
				throw new Errors.OCR_Exception(Exc.Message);
			}
		}

		private void Process_Code11()
		{
			new RowStatisticBar.Character();
		}

		private void Process_MSI()
		{
		}

		/// <summary>
		/// Rebuilds _Text and _Values from SG.BarList: each No_Error row appends its value,
		/// followed by a line break unless the value is empty or starts with a space, and fills its
		/// slot in _Values. An empty or null list gives _Values a single empty entry. _Text is
		/// trimmed in the finally block, even when an exception is rethrown.
		/// </summary>
		public void SetText()
		{
			string Barcode_Values = "";
			_Text = "";
			try
			{
				try
				{
					if (SG.BarList == null || SG.BarList.Count == 0)
					{
						_Text = "";
						_Values = new string[1];
						_Values[0] = "";
					}
					else
					{
						_Values = new string[SG.BarList.Count];
						int I = 0;
						while (I < SG.BarList.Count)
						{
							RowStatisticBar RS = (RowStatisticBar) SG.BarList[I];
							Barcode_Values = RS.BarcodeValue;
							if (RS.StatusCode == StatusCodeTypes.No_Error)
							{
								_Text = _Text + Barcode_Values;
								if (Barcode_Values.Length > 0 && Barcode_Values[0] != ' ')
								{
									_Text = _Text + "\r\n";
								}
								_Values[I] = RS.BarcodeValue;
							}
							++I;
						}
					}
				}
				catch (Exception Exc)
				{
					throw new Errors.OCR_Exception(Exc.Message);
				}
			}
			finally
			{
				_Text = _Text.Trim();
			}
		}

		/// <summary>
		/// Renders _Text as stored, not the Text property's transformed value.
		/// </summary>
		public Bitmap GetDemoBitmap()
		{
			Bitmap BM = _Bmp.TextToImage(_Text);
			return BM;
		}

		/// <summary>
		/// Wide means wider than MinimumWidth with the expected colour; AverageWidth and
		/// MaximumWidth are not used. With minimum 2 and maximum 6, a width of 4 counts as both
		/// wide and narrow.
		/// </summary>
		private bool Determine_Wide(RowStatisticBar.Item RSItem, int MinimumWidth, int AverageWidth, int MaximumWidth, bool Black)
		{
			if (RSItem.Width > MinimumWidth && RSItem.Black == Black)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Narrow means narrower than MaximumWidth with the expected colour.
		/// </summary>
		private bool Determine_Narrow(RowStatisticBar.Item RSItem, int MinimumWidth, int AverageWidth, int MaximumWidth, bool Black)
		{
			if (RSItem.Width < MaximumWidth && RSItem.Black == Black)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Finds the narrowest and widest bars among the items, ignoring the first and last, and
		/// sets AverageWidth halfway between them through IntegerDivideRound. With no bars both
		/// extremes stay -1, and callers reject a negative AverageWidth. The returned flag is false
		/// when the average lands outside the extremes.
		/// </summary>
		private bool GetWidthStatistics(RowStatisticBar RS, ref int MinimumWidth, ref int AverageWidth, ref int MaximumWidth)
		{
			MinimumWidth = -1;
			MaximumWidth = -1;
			AverageWidth = -1;
			try
			{
				{
					RowStatisticBar.Item RSItem;
					int RSCount = 1;
					while (RSCount < RS.Items.Count - 1)
					{
						RSItem = (RowStatisticBar.Item) RS.Items[RSCount];
						if (RSItem.Black)
						{
							if (MinimumWidth < 0 || RSItem.Width < MinimumWidth)
							{
								MinimumWidth = RSItem.Width;
							}
							if (MaximumWidth < 0 || RSItem.Width > MaximumWidth)
							{
								MaximumWidth = RSItem.Width;
							}
						}
						RSCount = RSCount + 1;
					}
				}
				AverageWidth = _Globalizer.IntegerDivideRound(MaximumWidth - MinimumWidth, 2);
				AverageWidth = AverageWidth + MinimumWidth;
				if (AverageWidth < MinimumWidth || AverageWidth > MaximumWidth)
				{
					return false;
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Converts one element width into a run of identical modules, '1' for a bar and '0' for a
		/// space. The count is width divided by narrow width, adjusted by pCompensation1 only when
		/// above 1, capped at 4 and never below one module; non-positive inputs are raised to 1.
		/// With narrow 3, width 2 gives 1 module, width 9 gives 2, 3 or 4 for compensation -1, 0
		/// and +1, and width 14 gives 4 unless compensation is -1.
		/// </summary>
		private string GetBinaryChars(int pNarrowWidth, bool pBlack, int pWidth, int pCompensation1)
		{
			try
			{
				if (pNarrowWidth <= 0)
				{
					pNarrowWidth = 1;
				}
				if (pWidth <= 0)
				{
					pWidth = 1;
				}
				int Value = pWidth/pNarrowWidth;
				if (Value > 1)
				{
					Value += pCompensation1;
				}
				string BinaryChar = "0";
				string ReturnValue = "";
				if (pBlack)
				{
					BinaryChar = "1";
				}
				if (Value > 4)
				{
					Value = 4;
				}
				ReturnValue = ReturnValue + BinaryChar;
				int I = 1;
				while (I < Value)
				{
					ReturnValue = ReturnValue + BinaryChar;
					I = I + 1;
				}
				return ReturnValue;
			}
			catch (Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// Write-only: once set, ProcessOneBarcode returns false without decoding.
		/// </summary>
		public bool Abort
		{
			set
			{
				_Abort = value;
			}
		}

		public bool Checksum
		{
			get
			{
				return _Checksum;
			}
			set
			{
				_Checksum = value;
			}
		}

		public bool DisplayChecksum
		{
			get
			{
				return _DisplayChecksum;
			}
			set
			{
				_DisplayChecksum = value;
			}
		}

		public bool DisplayErrors
		{
			get
			{
				return _DisplayErrors;
			}
			set
			{
				_DisplayErrors = value;
			}
		}

		public char ErrorCharacter
		{
			get
			{
				return _ErrorCharacter;
			}
			set
			{
				_ErrorCharacter = value;
			}
		}

		public bool StartStopCodesRequired
		{
			get
			{
				return _StartStopCodesRequired;
			}
			set
			{
				_StartStopCodesRequired = value;
			}
		}

		public bool StartStopCodesDisplay
		{
			get
			{
				return _StartStopCodesDisplay;
			}
			set
			{
				_StartStopCodesDisplay = value;
			}
		}

		/// <summary>
		/// Trims the input and keeps only its first character; an empty or all-space value becomes
		/// a single space, which Process_Code39 treats as no start/stop character because it trims
		/// before comparing.
		/// </summary>
		public string StartStopCodesCharacter
		{
			get
			{
				return _StartStopCodesCharacter;
			}
			set
			{
				string Parameter = value.Trim();
				if (Parameter.Length == 0)
				{
					Parameter = " ";
				}
				else if (Parameter.Length > 1)
				{
					Parameter = Parameter.Substring(0, 1);
				}
				_StartStopCodesCharacter = Parameter;
			}
		}

		public BarcodeTypes BarcodeType
		{
			get
			{
				return _BarcodeType;
			}
			set
			{
				_BarcodeType = value;
			}
		}

		public ErrorCorrectionTypes ErrorCorrection
		{
			get
			{
				return _ErrorCorrection;
			}
			set
			{
				_ErrorCorrection = value;
			}
		}

		/// <summary>
		/// Returns _AutoScaleImage.Encrypt applied to _Text, trimmed; SetText and GetDemoBitmap
		/// work on _Text itself.
		/// </summary>
		public string Text
		{
			get
			{
				string _TextValue = _AutoScaleImage.Encrypt(_Text);
				return _TextValue.Trim();
			}
		}

		public int Status
		{
			get
			{
				return _Status;
			}
			set
			{
				_Status = value;
			}
		}

		private class EncodingDigit
		{
			public int Digit;
			public string A;
			public string B;
			public string C;
		}

		private partial class Code128Symbol
		{
			/// <summary>
			/// Code value compared with the start and stop constants; it also equals the entry's
			/// position in _Code128Table.
			/// </summary>
			public int CodeValue;
			/// <summary>
			/// Module string compared with a character's BinaryValues.
			/// </summary>
			public string Encoding;
			/// <summary>
			/// Together with B below, the character output when the active set is A or B.
			/// </summary>
			public char A;
			public char B;
			/// <summary>
			/// Numeric value used as the checksum term and, in set C, written as two digits.
			/// </summary>
			public int C;
			public int FunctionType;
			public bool Action;
		}

		/// <summary>
		/// Values match the ODD, EVEN and ALL locals in ValidateEAN13Character that fill
		/// Character.Parity.
		/// </summary>
		private enum ParityTypes
		{
			OddParity = 0,
			EvenParity = 1,
			AllCharacters = 2,
		}

		/// <summary>
		/// Names for the ASCII codes 0 to 127, each member valued at its code.
		/// </summary>
		private enum AsciiCharacters
		{
			NUL = 0,
			SOH = 1,
			STX = 2,
			ETX = 3,
			EOT = 4,
			ENQ = 5,
			ACK = 6,
			BEL = 7,
			BS = 8,
			HT = 9,
			LF = 10,
			VT = 11,
			FF = 12,
			CR = 13,
			SO = 14,
			SI = 15,
			DLE = 16,
			DC1 = 17,
			DC2 = 18,
			DC3 = 19,
			DC4 = 20,
			NAK = 21,
			SYN = 22,
			ETB = 23,
			CAN = 24,
			EM = 25,
			SUB = 26,
			ESC = 27,
			FS = 28,
			GS = 29,
			RS = 30,
			YS = 31,
			Space = 32,
			ExclamationMark = 33,
			DoubleQuote = 34,
			HashMark = 35,
			DollarSign = 36,
			PercentSign = 37,
			Ampersand = 38,
			SingleQuote = 39,
			LeftParenthesis = 40,
			RightParenthesis = 41,
			Astericks = 42,
			PlusSign = 43,
			Comma = 44,
			Dash = 45,
			Period = 46,
			ForwardSlash = 47,
			Number_0 = 48,
			Number_1 = 49,
			Number_2 = 50,
			Number_3 = 51,
			Number_4 = 52,
			Number_5 = 53,
			Number_6 = 54,
			Number_7 = 55,
			Number_8 = 56,
			Number_9 = 57,
			Colon = 58,
			SemiColon = 59,
			LessThan = 60,
			Equal = 61,
			GreaterThan = 62,
			QuestionMark = 63,
			AtSign = 64,
			Upper_A = 65,
			Upper_B = 66,
			Upper_C = 67,
			Upper_D = 68,
			Upper_E = 69,
			Upper_F = 70,
			Upper_G = 71,
			Upper_H = 72,
			Upper_I = 73,
			Upper_J = 74,
			Upper_K = 75,
			Upper_L = 76,
			Upper_M = 77,
			Upper_N = 78,
			Upper_O = 79,
			Upper_P = 80,
			Upper_Q = 81,
			Upper_R = 82,
			Upper_S = 83,
			Upper_T = 84,
			Upper_U = 85,
			Upper_V = 86,
			Upper_W = 87,
			Upper_X = 88,
			Upper_Y = 89,
			Upper_Z = 90,
			LeftBracket = 91,
			BackwardSlash = 92,
			RightBracket = 93,
			Carrot = 94,
			Underscore = 95,
			Apostrophe = 96,
			Lower_a = 97,
			Lower_b = 98,
			Lower_c = 99,
			Lower_d = 100,
			Lower_e = 101,
			Lower_f = 102,
			Lower_g = 103,
			Lower_h = 104,
			Lower_i = 105,
			Lower_j = 106,
			Lower_k = 107,
			Lower_l = 108,
			Lower_m = 109,
			Lower_n = 110,
			Lower_o = 111,
			Lower_p = 112,
			Lower_q = 113,
			Lower_r = 114,
			Lower_s = 115,
			Lower_t = 116,
			Lower_u = 117,
			Lower_v = 118,
			Lower_w = 119,
			Lower_x = 120,
			Lower_y = 121,
			Lower_z = 122,
			LeftBrace = 123,
			Line = 124,
			RightBrace = 125,
			Tilde = 126,
			DEL = 127,
		}

		private enum Code128FunctionTypes
		{
			Code = 0,
			FunctionKey = 1,
			None = 2,
			Shift = 3,
			Start = 4,
			Stop = 5,
		}
	}
}
