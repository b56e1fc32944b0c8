using System.Collections;

namespace BribeDor
{
	public sealed partial class Page
	{
		/// <summary>
		/// Structure for merging elements.
		/// </summary>
		public partial class MergeElement
		{
			public int ID;
			public ElementX Element;
			public ElementX MergedElement;
			/// <summary>
			/// The partner elements to be merged into Element. An empty list means Element is used
			/// as it stands.
			/// </summary>
			public ArrayList ElementList = new ArrayList( );
			public Element_Status Status;

		}//end MergeElement
	}//end Page class
}//end Namespace OCR
