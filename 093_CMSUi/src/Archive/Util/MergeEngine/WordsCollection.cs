/*
 * Typed wrapper over CollectionBase holding Word objects; each member forwards to the inner List
 * and casts on read. The ArrayList constructor keeps only elements that are Word and silently
 * drops the rest.
 */
using System;
using System.Collections;

namespace CMS.Ui.Archive.Util.MergeEngine
{
	/// <summary>
	/// DiffLib Library 
	///  Collection class 
	/// </summary>
	class WordsCollection : CollectionBase
	{
		public WordsCollection()
		{
		}
		public WordsCollection(ArrayList list)
		{
			foreach(object obj in list)
				if(obj is Word)
					List.Add(obj);
		}
		public int Add(Word item)
		{
			return List.Add(item);
		}

		public void Insert(int index,Word item)
		{
			List.Insert(index,item);
		}		
		public void Remove(Word item)
		{
			List.Remove(item);
		}
		public bool Contains(Word item)
		{
			return List.Contains(item);
		}
		public int IndexOf(Word item)
		{
			return List.IndexOf(item);
		}
		public Word this[int index]
		{
			get { return (Word)List[index]; }
			set { List[index] = value;}
		}

		/// <summary>
		/// Appends items from index through the end onto col, after whatever col already holds; an
		/// index at or past Count copies nothing.
		/// </summary>
		public void CopyTo(WordsCollection col,int index)
		{
			for(int i = index;i<List.Count;i++)
			{
				col.Add(this[i]);
			}
		}
		public void CopyTo(WordsCollection col)
		{
			CopyTo(col,0);
		}
	}
}
