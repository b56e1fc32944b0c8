/*
 * Orders BookletDocument objects for a non-generic sort. Documents are ranked first by where each
 * one's category falls in the categories array. The category is looked up from the document's
 * folder through BriefToBookletUpgrade.GetDocumentCategory. Within one category, documents with an
 * explicit Order follow those without one. Unordered documents sort by creation day and then by
 * case-insensitive name.
 */
using System;
using System.Collections;

namespace CMS.Data.Doc.Booklet
{
	internal class BriefDocumentComparer : IComparer
	{
		private const int UNCATEGORISED = -1;

		private string[] categories = null;
		private string compoundCategory = string.Empty;


		public BriefDocumentComparer(string[] categories,string compoundCategory)
		{
			this.categories = categories;
			this.compoundCategory = compoundCategory;
		}

		public int Compare(object x, object y)
		{
			BookletDocument first = x as BookletDocument;
			BookletDocument second = y as BookletDocument;

			// Arguments that are not BookletDocument compare as equal rather than throwing.
			if (first == null || second == null)
			{
				return 0;
			}

			int retVal = 0;

			try
			{
                string firstCategory = BriefToBookletUpgrade.GetDocumentCategory(first.Document.FolderID);
				string secondCategory = BriefToBookletUpgrade.GetDocumentCategory(second.Document.FolderID);

				// Equal categories fall through to the per-document rules; different ones are
				// ranked by their index in the categories array.
				if(CaseInsensitiveComparer.Default.Compare(firstCategory,secondCategory) != 0)
				{
					retVal = CompareCategories(firstCategory,secondCategory);
				}
				else
				{
					retVal = CompareDocuments(first,second);
				}
			}
			catch(Exception)
			{
				// Any exception from the lookup or the comparison makes the pair compare as equal.
				return 0;
			}

			return retVal;
		}

		private int CompareCategories(string x,string y)
		{
			int xIndex = FindRootFolderIndex(x);
			int yIndex = FindRootFolderIndex(y);

			return xIndex.CompareTo(yIndex);
		}

		/// <summary>
		/// Documents with an explicit Order sort after those without one, so x indexed and y not
		/// returns 1.
		/// </summary>
		private int CompareDocuments(BookletDocument x,BookletDocument y)
		{
			if (x.Order != BookletDocument.UNINITIALISED_INDEX && y.Order != BookletDocument.UNINITIALISED_INDEX)
			{
				return CompareIndexedDocuments(x.Order,y.Order);
			}
			else if (x.Order == BookletDocument.UNINITIALISED_INDEX && y.Order == BookletDocument.UNINITIALISED_INDEX)
			{
				return CompareUnindexedDocuments(x.Document,y.Document);
			}
			else if (x.Order != BookletDocument.UNINITIALISED_INDEX)
			{
				return 1;
			}
			
			return -1;

		}

		private int CompareIndexedDocuments(int x,int y)
		{
			if (x == y)
			{
				return 0;
			}
			else if(x < y)
			{
				return -1;
			}

			return 1;
		}

		private int CompareUnindexedDocuments(CMS.Business.Doc.IDocumentInfo x,CMS.Business.Doc.IDocumentInfo y)
		{
			int retVal = 1;
			// Only the calendar day of Created is kept, so documents created at 09:00 and 17:00 on
			// the same day are ordered by name.
			long ConvertedX = x.Created.Date.Ticks;
			long ConvertedY = y.Created.Date.Ticks;

			if (ConvertedX.Equals(ConvertedY))
			{
				retVal = CaseInsensitiveComparer.Default.Compare(x.Name,y.Name);
			}
			else		
			{
				retVal = ConvertedX.CompareTo(ConvertedY);
			}
			return retVal;
		}

		/// <summary>
		/// The compound category and any name not found both map to -1. They therefore sort ahead
		/// of every listed category at index 0 or above, and two unlisted categories compare as
		/// equal.
		/// </summary>
		private int FindRootFolderIndex(string name)
		{
			// Is the folder the compound title which actually has no category
			if (CaseInsensitiveComparer.Default.Compare(name,compoundCategory) == 0)
            {
                return UNCATEGORISED;
            }

			int index = UNCATEGORISED;

			// find position in categories array
			for (int i = 0; i < categories.Length; i++)
			{
				// Folders may not belong to the appropriate booklet category so only check the top most root
				// folder in the category path.
				string categoryName = categories[i].Split(new Char[] {'\\'})[0];
                if (name.Equals(categoryName))
				{
					index = i;
					break;
				}
			}
			return index;
		}
	}
}
