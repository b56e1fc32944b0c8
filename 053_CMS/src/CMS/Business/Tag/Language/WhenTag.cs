/*
 * Represents one branch of a choice as a TagBaseEx with the When profile. Its id is derived from
 * the owning ChoiceTag's id together with the branch name.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Tag.Language
{
    [Serializable]
    public class WhenTag : TagBaseEx
    {
        #region Propertys

        /// <summary>
        /// This list is excluded from serialization, so after deserialization the field is null
        /// rather than an empty list.
        /// </summary>
        [NonSerialized]
        private List<IDocumentNode> firstNodes = new List<IDocumentNode>();
        public List<IDocumentNode> FirstNodes
        {
            get { return this.firstNodes; }
            set { this.firstNodes = value; }
        }

        #endregion

        #region Methods

        public static ITag EmptyOtherwiseTag(ChoiceTag choice)
        {
            // Builds an otherwise branch with empty data for the given choice, its name wrapped in
            // the plain opening marker and the closing marker.
            return new WhenTag(choice, string.Format("{0}:otherwise{1}", SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING), string.Empty);
        }

        public WhenTag(ChoiceTag choice, string name, string data)
            : base(TagProfile.When, TagId.Instance(choice.Id, name), name, data)
        {
            this.name = Strip(name, SpecialTagConstants.SPECIAL_OPENING, SpecialTagConstants.CLOSING);
        }
        #endregion
    }
}
