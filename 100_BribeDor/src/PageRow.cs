using System.Collections;

namespace BribeDor
{
	public sealed partial class Page
	{
		/// <summary>
		/// Summary description for PageRow.
		/// </summary>
		public class PageRow
		{
			/// <summary>
			/// The rows of every section gathered in one list for row-order printing.
			/// </summary>
			public ArrayList RowList = new ArrayList();
		}//end PageRow
	}//end Page class
}//end OCR namespace
