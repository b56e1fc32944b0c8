/*
 * Represents a table block in the tag language as a TagBaseEx with the Table profile, carrying the
 * same collection options as the foreach tag. Unlike ForeachTag and InlineForeachTag, it does not
 * retain parent formatting by default.
 */
using System;

namespace CMS.Business.Tag.Language
{
    [Serializable]
    public class TableTag : TagBaseEx, ICollectionTag
    {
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

        private bool retainParentFormatting = false;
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

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="T:TableTag"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public TableTag(TagId id, string name)
            : base(TagProfile.Table, id, name, string.Empty) 
        {
            // Both constructors strip the special opening marker and the closing marker from the
            // name after the base constructor has stored it, so Name holds the bare tag text.
            this.name = Strip(name, SpecialTagConstants.SPECIAL_OPENING, SpecialTagConstants.CLOSING);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:TableTag"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="data">The data.</param>
        public TableTag(TagId id, string name, string data)
            : base(TagProfile.Table, id, name, data)
        {
            this.name = Strip(name, SpecialTagConstants.SPECIAL_OPENING, SpecialTagConstants.CLOSING);
        }
        #endregion
    }
}
