/*
 * Represents a collection loop written inline, as a TagBaseEx with the InlineForeach profile. It
 * adds a separator and a list of collection names to the shared collection options. Range and
 * SortBy start empty, parent formatting is retained by default, Unticked is false and the
 * collection list starts empty.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Tag.Language
{
    [Serializable]
    public class InlineForeachTag : TagBaseEx, ICollectionTag
    {
        #region Propertys

        #region ICollectionTag Members

        private string range = string.Empty;
        public string Range
        {
            get { return this.range; }
            set { this.range = value; }
        }

        private string sortBy = string.Empty;
        public string SortBy
        {
            get { return this.sortBy; }
            set { this.sortBy = value; }
        }

        private bool retainParentFormatting = true;
        public bool RetainParentFormatting
        {
            get { return this.retainParentFormatting; }
            set { this.retainParentFormatting = value; }
        }

        private bool unticked = false;
        public bool Unticked
        {
            get { return this.unticked; }
            set { this.unticked = value; }
        }

        #endregion

        private string separator = string.Empty;
        public string Separator
        {
            get { return this.separator; }
            set { this.separator = value; }
        }

        /// <summary>
        /// Starts as an empty list. The full constructor replaces it with the caller's list as
        /// given, so passing null leaves Collections null.
        /// </summary>
        private List<string> collections = new List<string>();
        public List<string> Collections
        {
            get { return this.collections; }
            set { this.collections = value; }
        }
		
        #endregion
       #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="T:InlineForeachTag"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public InlineForeachTag(TagId tagId, string name)
            : base(TagProfile.InlineForeach, tagId, name, string.Empty) 
        {
            // The name is stripped of the plain opening marker and the closing marker, as in
            // IfTag.
            this.name = Strip(name, SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING);
            // The short constructor attaches a ForeachDataEx, while the full constructor attaches
            // a TableDataEx, so the kind of DataEx depends on which constructor built the tag.
            this.DataEx = new ForeachDataEx();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:InlineForeachTag"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="data">The data.</param>
        public InlineForeachTag(TagId tagId, string name, string data, List<string> collections, string separator, string range)
            : base(TagProfile.InlineForeach, tagId, name, data)
        {
            this.name = Strip(name, SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING);
            this.DataEx = new TableDataEx();
            // These are assigned through the properties, which store them unchanged; SortBy,
            // RetainParentFormatting and Unticked keep their defaults.
            this.Collections = collections;
            this.Separator = separator;
            this.Range = range;
        }
        #endregion
    }
}
