/*
 * Gives the classes nested in Page constructors that each set a single number at creation: the
 * position of a section, row or word, or the sort order of a sorter.
 */
using System;

namespace BribeDor
{
	public sealed partial class Page
	{
		public partial class Section
		{
			public Section( int pSectionNumber )
			{
				SectionNumber = pSectionNumber;
			}
		}

		public partial class SectionRow
		{
			public SectionRow( int pRowNumber )
			{
				RowNumber = pRowNumber;
			}
		}

		public partial class Word
		{
			public Word( int pWordNumber )
			{
				WordNumber = pWordNumber;
			}
		}

		public partial class MergeElement
		{
			/// <summary>
			/// Reads pElement.ID before storing the element, so a null element throws
			/// NullReferenceException and no MergeElement is created.
			/// </summary>
			public MergeElement( ElementX pElement )
			{
				ID = pElement.ID;
				Element = pElement;
			}
		}

		public partial class SectionSort
		{
			public SectionSort( int pSortOrder )
			{
				sortOrder = pSortOrder;
			}
		}

		public partial class SectionRowSort
		{
			public SectionRowSort( int pSortOrder )
			{
				sortOrder = pSortOrder;
			}
		}

		public partial class WordSort
		{
			public WordSort( int pSortOrder )
			{
				sortOrder = pSortOrder;
			}
		}

		public partial class ElementSort
		{
			public ElementSort( int pSortOrder )
			{
				sortOrder = pSortOrder;
			}
		}
	}
}
