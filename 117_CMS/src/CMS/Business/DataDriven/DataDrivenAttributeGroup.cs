/*
 * Describes a named group of attribute models with an index, a description, a display name and a
 * table of string overrides. It inherits the reflective class creation of
 * AbstractClassInitialiser, but it is configured to build a new object on each request.
 */
using System;

using System.Collections.Generic;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
	[Serializable]
	public class DataDrivenAttributeGroup : AbstractClassInitialiser, IDataDrivenAttributeGroup
	{
		public int Index
		{
			get { return index; }
			set { index = value; }
		}

		public Dictionary<string,string> OverrideAttributes
		{
			get { return overrideAttributes; }
			set { overrideAttributes = value; }
		}

		public List<IDataDrivenAttributeModel> DDAttributes
		{
			get { return ddAttributes; }
			set { ddAttributes = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		public string DisplayName
		{
			// An empty display name falls back to Name.
			get { return string.IsNullOrEmpty(displayName) ? name : displayName; }
			set { displayName = value; }
		}

		private int index = -1;
		private Dictionary<string, string> overrideAttributes = new Dictionary<string, string>();
		private List<IDataDrivenAttributeModel> ddAttributes = new List<IDataDrivenAttributeModel>();
		private string name = string.Empty;
		private string displayName = string.Empty;
		private string description = string.Empty;

        public DataDrivenAttributeGroup()
		{
			// Setting NewInstance makes GetClass create a fresh object on every call instead of
			// caching the first one.
			NewInstance = true;
		}

        public override string ToString()
        {
            return Name;
        }
	}
}
