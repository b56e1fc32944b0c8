/*
 * Describes a named library whose items sit in one flat list and are linked by parent ID.
 */
using System;
using System.Collections.Generic;

namespace CMS.Hotdocs.Shared.DataType
{
	[Serializable]
	public class LibraryDescription
	{
		public string Name { get; set; }
		public List<LibraryItem> Children { get; set; }

		public override string ToString()
		{
			return Name;
		}

		public List<LibraryItem> GetChildrenOfFolder(int id)
		{
			// Recurses into each child folder, so each folder is listed before its whole subtree.
			var folder_children = new List<LibraryItem>();
			foreach (var child in Children)
				if (child.ParentID == id)
				{
					folder_children.Add(child);
					if (child.IsFolder)
						folder_children.AddRange(GetChildrenOfFolder(child.ID));
				}

			return folder_children;
		}
	}
}
