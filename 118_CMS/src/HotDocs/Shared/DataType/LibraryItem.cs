/*
 * Holds one entry of a library's flat list, either a document or a folder, placed in the tree by a
 * ParentID that matches another item's ID. ToString wraps folder names in brackets, for example
 * "[Forms]".
 */
using System;

namespace CMS.Hotdocs.Shared.DataType
{
	[Serializable]
	public class LibraryItem
	{
		public int ID { get; set; }

		public int ParentID { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public string Filename { get; set; }

		public bool IsFolder { get; set; }

		public bool Selected { get; set; }

		public string ParentName { get; set; }

		public LibraryItem()
		{
			Selected = false;
		}

		public override string ToString()
		{
			if (IsFolder)
				return "[" + Name + "]";

			return Name;
		}
	}
}
