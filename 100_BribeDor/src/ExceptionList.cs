using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace BribeDor
{
	/// <summary>
	/// The training exceptions: for a sample pattern, the codes it is (IsList) and the codes it
	/// is not (IsNotList). The training file holds them as a serialized list of items.
	/// </summary>
	public class ExceptionList
	{
		private Hashtable exceptions = new Hashtable();

		[Serializable]
		public class Item
		{
			public string Pattern;
			public int[] IsList = new int[0];
			public int[] IsNotList = new int[0];
		}

		/// <summary>
		/// Reads the training file; false when it holds no list.
		/// </summary>
		public bool DeSerializeExceptions(string pFileName)
		{
			exceptions.Clear();
			ArrayList items;
			using (Stream input = new FileStream(pFileName, FileMode.Open, FileAccess.Read))
			{
				items = new BinaryFormatter().Deserialize(input) as ArrayList;
			}
			if (items == null)
			{
				return false;
			}
			foreach (Item item in items)
			{
				exceptions[item.Pattern.Trim()] = item;
			}
			return true;
		}

		/// <summary>
		/// The codes listed for pPattern; the flags tell whether each list has any.
		/// </summary>
		public void GetExceptionList(string pPattern, ref int[] pIsList, ref int[] pIsNotList, ref bool pHasIsList, ref bool pHasIsNotList)
		{
			Item item = (Item) exceptions[pPattern.Trim()];
			pHasIsList = item != null && item.IsList.Length > 0;
			pHasIsNotList = item != null && item.IsNotList.Length > 0;
			if (pHasIsList)
			{
				pIsList = item.IsList;
			}
			if (pHasIsNotList)
			{
				pIsNotList = item.IsNotList;
			}
		}
	}
}
