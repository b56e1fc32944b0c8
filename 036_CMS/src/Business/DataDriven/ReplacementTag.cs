/*
 * Describes a replacement tag by a formatter class name, its initialisation attributes, the tag
 * text and a user-defined flag. GetReplacementFormatter asks the base class for an instance of the
 * named class. It returns null unless that instance implements IReplacementFormatter, and
 * otherwise initialises it with this tag's attributes before handing it back.
 */
using System;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
    [Serializable]
	public class ReplacementTag : AbstractClassInitialiser, IReplacementTag
    {	  
        public ReplacementTag() : base()
        {
        }

        public ReplacementTag(string tagFormatterClass) : base (tagFormatterClass)
        {
        }

		#region IReplacementTag Tag
		private string tag = null;
		public string Tag 
		{
			set { this.tag = value; }
			get { return this.tag; }
		}
		#endregion
		#region IReplacementTag UserDefined
		private bool userDefined = false;
		public bool UserDefined 
		{
			set { this.userDefined = value; }
			get { return this.userDefined; }
		}
		#endregion

		public IReplacementFormatter GetReplacementFormatter()
        {
           IReplacementFormatter formatter = GetClass() as IReplacementFormatter;
			if (formatter == null)
			{
				return null;
			}

			formatter.Initialise(this.Attributes);
			return formatter;
        }

		/// <summary>
		/// Tag is copied to the clone. The attribute table is copied
		/// shallowly.
		/// </summary>
		public object Clone()
		{
			var    tag = new ReplacementTag();

            tag.ClassName = ClassName;
			tag.UserDefined = this.UserDefined;
			tag.Tag = this.Tag;
            // The cloned table holds the same keys and value objects. Adding or removing entries
            // on the clone leaves the original table as it is, but the value objects are shared.
            tag.Attributes = this.Attributes.Clone() as System.Collections.Hashtable;
			return tag;
		}
	}
}
