using System;
using System.Collections;

namespace BribeDor
{
	public sealed partial class Page
	{
		/// <summary>
		/// Provides sorting functionality.
		/// </summary>
		public partial class WordSort : IComparer
		{
			/// <summary>
			/// The SortOrder value given to the constructor.
			/// </summary>
			int sortOrder;

			/// <summary>
			/// 
			/// </summary>
			public enum SortOrder : int
			{
				WordNumber = 0
			}

			/// <summary>
			/// 
			/// </summary>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <returns></returns>
			public int Compare( object x , object y )
			{
				switch( sortOrder )
				{
					case ( int )SortOrder.WordNumber:
						return ( ( Word )x ).WordNumber.CompareTo( ( ( Word )y ).WordNumber );
					default:
						return ( ( Word )x ).WordNumber.CompareTo( ( ( Word )y ).WordNumber );
				}//end switch
			}// end Compare
		}//end WordSort





		/// <summary>
		/// Provides sorting functionality.
		/// </summary>
		public partial class ElementSort : IComparer
		{
			/// <summary>
			/// The SortOrder value given to the constructor.
			/// </summary>
			int sortOrder;

			/// <summary>
			/// 
			/// </summary>
			public enum SortOrder : int
			{
				SectionNumber = 0,
				RowNumber = 1,
				ColumnNumber = 2,
				X0 = 3
			}

			/// <summary>
			/// 
			/// </summary>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <returns></returns>
			public int Compare( object x , object y )
			{
				switch( sortOrder )
				{
					case ( int )SortOrder.SectionNumber:
						return ( ( Element )x ).SectionNumber.CompareTo( ( ( Element )y ).SectionNumber );
					case ( int )SortOrder.RowNumber:
						return ( ( Element )x ).RowNumber.CompareTo( ( ( Element )y ).RowNumber );
					case ( int )SortOrder.ColumnNumber:
						return ( ( Element )x ).ColumnNumber.CompareTo( ( ( Element )y ).ColumnNumber );
					case ( int )SortOrder.X0:
						return ( ( Element )x ).X0.CompareTo( ( ( Element )y ).X0 );
					default:
						return ( ( Element )x ).RowNumber.CompareTo( ( ( Element )y ).RowNumber );
				}//end switch
			}// end Compare
		}//end ElementSort
	}//end Page class
}//end OCR Namespace
