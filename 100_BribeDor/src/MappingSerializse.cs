using System;
using System.IO;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace BribeDor
{
	/// <summary>
	/// This class serializes the Mapping class
	/// </summary>
	public sealed class MappingSerialize
	{
		private Mapping mMapping;
		/// <summary>
		/// Save the mapping to a file
		/// </summary>
		/// <param name="pMapping">Mapping object</param>
		/// <param name="pFileName">File name</param>
		public void SaveToFile(Mapping pMapping, string pFileName)
		{
			try
			{
				// Sorting by CodeValue first means each item's TargetOutput becomes its position
				// in code order. For example, codes 66, 65, 67 are saved with outputs 1, 0, 2.
				pMapping.MapList.Sort();
				// MapItems builds a new array on each call, but it holds the same MapItem
				// references, so IndexOf finds each item's sorted position.
				foreach(MapItem Item in pMapping.MapItems)
					Item.TargetOutput = Array.IndexOf(pMapping.MapItems, Item);
				// The file name is upper-cased before the suffix test, so the suffix must be
				// matched in upper case. Any other name is rejected and nothing is written.
				if(pFileName.ToUpper().EndsWith(ᙵ.ᡚ) == true)
				{
					Stream OutputStream = new FileStream(pFileName, FileMode.Create);
					IFormatter Binary = new BinaryFormatter();
					Binary.Serialize(OutputStream, pMapping);
					OutputStream.Close();
				}
				else throw new Exception(ᙵ.ᡙ);
			}
			catch(Exception)
			{
				// Every failure, including the name check above, surfaces as this one exception,
				// and the inner message is dropped.
				throw new Exception(ᙵ.ᡞ);
			}
		}
		/// <summary>
		/// Load a mapping file
		/// </summary>
		/// <param name="pFileName">File name</param>
		/// <returns>Mapping object</returns>
		public Mapping ReadFromFile(string pFileName)
		{
			mMapping = new Mapping();
			try
			{
				Stream InputStream = new FileStream(pFileName, FileMode.Open);
				IFormatter Binary = new BinaryFormatter();
				// The binder limits which types the formatter will create from the file. Any other
				// type stops the load with a SerializationException.
				Binary.Binder = new MappingBinder();
				mMapping = (Mapping) Binary.Deserialize(InputStream);
				InputStream.Close();
				// These checks run only after a successful Deserialize. A failure from the
				// formatter goes straight to the catch below.
				if(mMapping == null) throw new Exception(ᙵ.ᡠ);
				if(mMapping.MapList == null) throw new Exception(ᙵ.ᡢ);
				return mMapping;
			}
			catch(Exception pE)
			{
				// The inner message is appended, so the reason for a binder rejection or I/O error
				// stays visible.
				throw new Exception(ᙵ.ᡤ + pE.Message);
			}
		}
		/// <summary>
		/// Load a mapping file
		/// </summary>
		/// <param name="pFileName">File name</param>
		/// <param name="pCaseType">Case Type</param>
		/// <returns>Mapping object</returns>
		public Mapping ReadFromFile(string pFileName, int pCaseType)
		{
			mMapping = new Mapping();
			try
			{
				// This suffix test is case-sensitive, unlike the one in SaveToFile. A name that
				// does not match returns an empty Mapping without raising an error.
				if(pFileName.EndsWith(ᙵ.ᡦ) == true)
				{
					Stream InputStream = new FileStream(pFileName, FileMode.Open);
					IFormatter Binary = new BinaryFormatter();
					Binary.Binder = new MappingBinder();
					Mapping Map = (Mapping) Binary.Deserialize(InputStream);
					InputStream.Close();
					int Count = Map.MapList.Count;
					for(int Index = 0,ID = 0; Index < Count; Index ++)
					{
						MapItem Item = (MapItem) Map.MapList[Index];
						// The value 4 keeps every item whatever its NetworkType. Any other value
						// keeps only items of that case type.
						if(Convert.ToInt32(Item.NetworkType) == pCaseType || pCaseType == 4)
						{
							// Kept items are renumbered consecutively from 0, so IDs and
							// TargetOutput stay dense after filtering. For example, keeping items
							// 1 and 3 gives IDs 0 and 1.
							Item.ID = ID;
							mMapping.MapList.Add(Item);
							ID++;
						}
					}
				}

				return mMapping;
			}
			catch(Exception)
			{
				throw new Exception(ᙵ.ᡨ);
			}
		}
		/// <summary>
		/// Restricts deserialization to the types a mapping file holds.
		/// </summary>
		private sealed class MappingBinder : SerializationBinder
		{
			/// <summary>
			/// Only types from this assembly, ArrayList, object arrays, strings and primitives are
			/// allowed.
			/// </summary>
			public override Type BindToType(string pAssemblyName, string pTypeName)
			{
				Type Found = Type.GetType(pTypeName + ", " + pAssemblyName);
				if(Found != null && (Found.Assembly == typeof(Mapping).Assembly || Found == typeof(ArrayList) || Found == typeof(object[]) || Found == typeof(string) || Found.IsPrimitive))
					return Found;
				throw new SerializationException("Unexpected type in mapping file: " + pTypeName);
			}
		}
	}
	/// <summary>
	/// Mapping class
	/// </summary>
	[Serializable]
	public sealed class Mapping
	{
		public string Description;
		public LanguageType LanguageType;
		public CaseType CaseType;
		public string CodePage;
		private string mFileName;	// File name
		private int mItemCount; // Number of map items
		public ArrayList mMapList;	// Array of <MapItems>
		/// <summary>
		/// Get the <MapItem> that a matches a code character.
		/// </summary>
		/// <param name="pCodeValue">Code character</param>
		/// <returns><MapItem></returns>
		public MapItem GetMapItem(int pCodeValue)
		{
			// The loop is bounded by the current number of items in the map list.
			for(int Index = 0; Index < MapList.Count; Index ++)
			{
				MapItem Item = (MapItem) MapList[Index];
				if(Item.CodeValue == pCodeValue) return Item;
			}
			// When no item matches, a new default item is returned rather than null, so callers
			// cannot tell a miss from a blank entry.
			return new MapItem();
		}
		/// <summary>
		/// Set the combo box.
		/// </summary>
		/// <param name="pList">Combo box</param>
		public void SetComboBox(System.Windows.Forms.ComboBox pList)
		{}
		/// <summary>
		/// Set the list view
		/// </summary>
		/// <param name="pList">List view</param>
		public void SetListView(System.Windows.Forms.ListView pList)
		{
			// The columns are list position, ID, decimal code, hex code, character and
			// description. For example, code 65 shows as "065" and "41".
			mItemCount = mMapList.Count;
			pList.Items.Clear();
			pList.Refresh();
			for(int Index = 0; Index < mItemCount; Index ++)
			{
				MapItem Item = (MapItem) mMapList[Index];
				System.Windows.Forms.ListViewItem ViewItem = new System.Windows.Forms.ListViewItem(Index.ToString("000"));
				ViewItem.SubItems.Add(Item.ID.ToString("000"));
				ViewItem.SubItems.Add(Item.CodeValue.ToString("000"));
				ViewItem.SubItems.Add(Item.CodeValue.ToString("X"));
				ViewItem.SubItems.Add(Item.CodeChar);
				ViewItem.SubItems.Add(Item.CodeDescription);
				pList.Items.Add(ViewItem);
			}
		}
		/// <summary>
		/// Set the list box
		/// </summary>
		/// <param name="pList">List box</param>
		public void SetListBox(System.Windows.Forms.CheckedListBox pList)
		{
			mItemCount = mMapList.Count;
			pList.Items.Clear();
			string Display ="";
			for(int Index = 0; Index < mItemCount; Index ++)
			{
				MapItem Item = (MapItem) mMapList[Index];
				Display = Item.CodeValue.ToString("000") + " " + Item.CodeChar + " " + Item.CodeDescription; 
				pList.Items.Insert(Index, Display);
			}
		}
		public void SetListBox(System.Windows.Forms.ListBox pList)
		{
			mItemCount = mMapList.Count;
			pList.Items.Clear();
			string Display ="";
			for(int Index = 0; Index < mItemCount; Index ++)
			{
				MapItem Item = (MapItem) mMapList[Index];
				Display = Item.CodeValue.ToString("000") + " " + Item.CodeChar + " " + Item.CodeDescription; 
				pList.Items.Insert(Index, Display);
			}
		}
		/// <summary>
		/// Initilize the map list.
		/// </summary>
		public void SetMapList(int pOutputNodes)
		{
			// Existing items are discarded. Each new item's TargetOutput equals its index, from 0
			// to pOutputNodes - 1.
			mMapList.Clear();
			for(int Index = 0; Index < pOutputNodes; Index ++)
			{
				MapItem Item = new MapItem();
				Item.TargetOutput = Index;
				mMapList.Add(Item);
			}
		}
		/// <summary>
		/// Insert a new <MapItem> into the <MapItems> array.
		/// </summary>
		/// <param name="pList">List view</param>
		public void InsertMapItem(System.Windows.Forms.ListView pList)
		{
			// The new item goes directly after the selection. This needs at least one selected
			// row, or indexing SelectedIndices throws.
			int Index = pList.SelectedIndices[0] + 1;
			int ID = -1;
			mItemCount = mMapList.Count;
			for(int Index1 = 0; Index1 < mItemCount; Index1 ++)
			{
				MapItem Item = (MapItem) mMapList[Index1];
				// The new ID is one more than the largest existing ID. For IDs 0, 1 and 4 it is 5.
				if(Item.ID >= ID) ID = Item.ID + 1;
			}			
			MapItem AdjustedItem = new MapItem();
			AdjustedItem.ID = ID;
			System.Windows.Forms.ListViewItem ViewItem = new System.Windows.Forms.ListViewItem(AdjustedItem.ID.ToString("000"));
			ViewItem.SubItems.Add(AdjustedItem.ID.ToString("000"));
			ViewItem.SubItems.Add(AdjustedItem.CodeValue.ToString("000"));
			ViewItem.SubItems.Add(AdjustedItem.CodeValue.ToString("X"));
			ViewItem.SubItems.Add(AdjustedItem.UnicodeCharacter);
			ViewItem.SubItems.Add(AdjustedItem.CodeDescription);
			// The view and mMapList are changed at the same index so rows keep matching map items.
			pList.Items.Insert(Index, ViewItem);
			mMapList.Insert(Index, AdjustedItem);
			ViewItem.Selected = true;
		}
		/// <summary>
		/// Remove an array element.
		/// </summary>
		/// <param name="pList">List view</param>
		public void RemoveMapItem(System.Windows.Forms.ListView pList)
		{
			// The same index is removed from both lists to keep them aligned.
			int Index = pList.SelectedIndices[0];
			mMapList.RemoveAt(Index);
			pList.Items.RemoveAt(Index);
			if(pList.Items.Count == 0) return;
			// When the last row is removed, selection moves to the new last row. Otherwise it goes
			// to the row that took the removed row's place.
			if(pList.Items.Count <= Index) pList.Items[Index - 1].Selected = true;
			else pList.Items[Index].Selected = true;
		}
		/// <summary>
		/// Move the map item up the array.
		/// </summary>
		/// <param name="pList">List view.</param>
		public void MoveUpMapItem(System.Windows.Forms.ListView pList)
		{
			int Index = pList.SelectedIndices[0];
			// This method moves the item to the next higher index. It does nothing when the item
			// is already last.
			if(Index >= pList.Items.Count - 1) return;
			MapItem Item = (MapItem) mMapList[Index];
			mMapList.RemoveAt(Index);
			mMapList.Insert(Index + 1, Item);
			System.Windows.Forms.ListViewItem ViewItem = pList.Items[Index];
			pList.Items.RemoveAt(Index);
			pList.Items.Insert(Index + 1, ViewItem);
		}
		/// <summary>
		/// Move the map item down the array.
		/// </summary>
		/// <param name="pList">List view.</param>
		public void MoveDownMapItem(System.Windows.Forms.ListView pList)
		{
			int Index = pList.SelectedIndices[0];
			// This method moves the item to the next lower index. It does nothing when the item is
			// already first.
			if(Index == 0) return;
			MapItem Item = (MapItem) mMapList[Index];
			mMapList.RemoveAt(Index);
			mMapList.Insert(Index - 1, Item);
			System.Windows.Forms.ListViewItem ViewItem = pList.Items[Index];
			pList.Items.RemoveAt(Index);
			pList.Items.Insert(Index - 1, ViewItem);
		}
		/// <summary>
		/// Property: FileName
		/// </summary>
		public string FileName
		{
			get{ return mFileName; }
		}
		/// <summary>
		/// Property: MapItems
		/// </summary>
		[XmlElement]
		public MapItem[] MapItems
		{
			// This returns a new array on each call. Replacing its elements does not change
			// mMapList, although changing an element's fields does.
			get{return (MapItem[]) mMapList.ToArray(typeof(MapItem));}
			// The setter copies the array into a new ArrayList, so later changes to the passed
			// array are not seen.
			set{mMapList = new ArrayList(value);}
		}
		/// <summary>
		/// Property: MapList
		/// </summary>
		[XmlIgnore]
		public ArrayList MapList
		{
			get{ return mMapList;}
			set{ mMapList = value;}
		}
	}
	/// <summary>
	/// Map item class
	/// </summary>
	[Serializable]
	public sealed class MapItem : IComparable
	{
		public int CodeValue;
		public string CodeChar;
		public string CodeDescription;
		public int TargetOutput;
		public int Parts;
		public int Holes;
		public int CustomRule2;
		public int NotUsed2;
		public int MinVerticalBreaks;
		public int MinHorizontalBreaks;
		public int CustomRule;
		public int Twin1;
		public int Twin2;
		public int Twin3;
		public int NumberOfDots;
		public bool Disable;		
		public bool Disjoint;
		public bool TopHalf;
		public bool BottomHalf;		
		public bool FlangeTopLeft;
		public bool StemTop;
		public bool StemBottom;
		public bool FlangeTopRight;
		public bool FlangeBottomLeft;		
		public bool HoleTop;
		public bool HoleBottom;
		public bool HoleMiddle;		
		public bool HorizontalLine;
		public bool VerticalLine;		
		public bool IsForeign;		
		public bool FlangeBottomRight;
		public bool DotTop;
		public bool DotBottom;
		public bool ZoneAPrefix;
		public bool ZoneA;
		public bool ZoneB;
		public bool ZoneC;
		public bool HasTwin;
		public CaseType NetworkType;			
		public bool StemBottomNot;		
		public bool StemTopNot;		

		/// <summary>
		/// Override the ToString method
		/// </summary>
		/// <returns>Example: "065 : LATIN CAPITAL LETTER A"</returns>
		public override string ToString()
		{
			return CodeValue.ToString("000") + " : " + CodeDescription;
		}
		/// <summary>
		/// Interface implementation for sorting the map.
		/// </summary>
		/// <param name="pOb"><MapItem></param>
		/// <returns></returns>
		int IComparable.CompareTo(object pOb)
		{	
			// A non-MapItem argument throws InvalidCastException. Items with equal CodeValue
			// compare as 0, so their order after Sort is not fixed.
			MapItem Temp = (MapItem)pOb;
			if (this.CodeValue > Temp.CodeValue)return 1;
			if (this.CodeValue < Temp.CodeValue)return -1;
			return 0;
		}
		/// <summary>
		/// Alias for TargetOutput
		/// </summary>
		public int ID
		{
			// ID and TargetOutput are the same storage, so setting one changes the other.
			get{return TargetOutput;}
			set{TargetOutput = value;}
		}
		/// <summary>
		/// Convert the CodeValue property to a character string.
		/// </summary>
		public string UnicodeCharacter
		{
			get
			{
				char[] Char = new char[1];
				// Convert.ToChar throws when CodeValue is outside 0 to 65535.
				Char[0] = Convert.ToChar(this.CodeValue);
				return new String(Char);
			}
		}
		/// <summary>
		/// Convert the CodeValue property to a unicode string.
		/// </summary>
		public string UnicodeHexadecimal
		{
			get
			{
				// For example, code 65 gives "U+41". The hex digits are not zero-padded.
				return "U+" + this.CodeValue.ToString("X");
			}
		}
		/// <summary>
		/// Convert the code value into a hex string.
		/// </summary>
		public string Hexidecimal
		{
			get{return this.CodeValue.ToString("X");}
		}
		/// <summary>
		/// Convert the NumberOfDots property to the DotType enumerator
		/// </summary>
		public DotType DotConfigurationType
		{			
			// The cast does not check the range, so a NumberOfDots with no matching DotType member
			// passes through unchanged.
			get{return (DotType)this.NumberOfDots;}
			set{this.NumberOfDots = Convert.ToInt32(value);}
		}
		/// <summary>
		/// Convert the CustomRule property to the RuleType enumerator
		/// </summary>
		public RuleType CustomRuleType
		{			
			get{return (RuleType)this.CustomRule;}
			set{this.CustomRule = Convert.ToInt32(value);}
		}
		/// <summary>
		/// Convert the CustomRule2 property to the RuleType enumerator
		/// </summary>
		public RuleType CustomRuleType2
		{			
			get{return (RuleType)this.CustomRule2;}
			set{this.CustomRule2 = Convert.ToInt32(value);}
		}
	}
}
