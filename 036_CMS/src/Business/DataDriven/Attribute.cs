/*
 * Pairs an attribute name with its property set; both are fixed in the constructor and only read
 * afterwards through the two properties.
 */
using System;

namespace CMS.Business.DataDriven
{
	[Serializable]
	public class Attribute : IAttribute
	{
		private string attrName;
		private AttributeProperties attributes;

		public Attribute(string attrName, AttributeProperties attributes)
		{
			this.attrName = attrName;
			this.attributes = attributes;
		}

		public string Name { get { return attrName; } }
		public AttributeProperties Attributes { get { return attributes; } }
	}
}
