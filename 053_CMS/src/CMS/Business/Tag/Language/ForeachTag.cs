/*
 * Represents a foreach block in the tag language as a TagBaseEx with the Foreach profile. It also
 * carries the collection options Range, SortBy, RetainParentFormatting and Unticked. Range and
 * SortBy start empty, parent formatting is retained by default and Unticked starts false.
 */
using System;

namespace CMS.Business.Tag.Language
{
    [Serializable]
    public class ForeachTag : TagBaseEx, ICollectionTag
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

        /// <summary>
        /// The default of true differs from TableTag, which starts with parent formatting off.
        /// </summary>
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

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ForeachTag"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public ForeachTag(TagId id, string name)
            : base(TagProfile.Foreach, id, name, string.Empty) 
        {
            // Both constructors strip the special opening marker and the closing marker from the
            // name after the base constructor has stored it, so Name holds the bare tag text.
            this.name = Strip(name, SpecialTagConstants.SPECIAL_OPENING, SpecialTagConstants.CLOSING);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ForeachTag"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="data">The data.</param>
        public ForeachTag(TagId id, string name, string data)
            : base(TagProfile.Foreach, id, name, data)
        {
            this.name = Strip(name, SpecialTagConstants.SPECIAL_OPENING, SpecialTagConstants.CLOSING);
        }
        #endregion
    }
}
