/*
 * Pairs a HotDocs tag name with a PETagName within a category, along with a description and a data
 * type.
 */
using System;

namespace CMS.Hotdocs.Shared
{
	[Serializable]
	public class HotDocsTagMap
	{
		public string Category { get; set; }
		public string HotDocsTagName { get; set; }
		public string PETagName { get; set; }
		public string Description { get; set; }
		public string DataType { get; set; }
	}
}
