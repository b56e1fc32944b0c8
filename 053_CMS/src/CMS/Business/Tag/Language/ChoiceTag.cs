/*
 * Represents a choice construct in the tag language as a TagBase with the Choice profile. Its
 * Decision is either a tag assigned explicitly or, when none was assigned, the first child tag.
 * The Variables map is only stored here for other code to read.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Tag.Language
{
    [Serializable]
    public class ChoiceTag : TagBase
    {
        #region Propertys

        private ITag decision = null;
        public ITag Decision
        {
            // With no explicit decision this falls back to Tags[0], and with no child tags it
            // returns null instead of throwing.
            get { return this.decision == null ? this.Tags.Count > 0 ? this.Tags[0] : null : this.decision; }
            set { this.decision = value; }
        }

        private Dictionary<string, string> variables = null;
        public Dictionary<string, string> Variables
        {
            get { return this.variables; }
            set { this.variables = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ChoiceTag"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public ChoiceTag(TagId id, string name)
            : base(TagProfile.Choice, id, name, SpecialTagConstants.SPECIAL_OPENING, SpecialTagConstants.CLOSING) { }

        public ChoiceTag(TagId id, string name, string data)
            : base(TagProfile.Choice, id, name, data)
        {
            // Only this constructor strips the special opening and closing markers from the name,
            // overwriting what the base stored; the two-argument constructor passes the markers to
            // the base and strips nothing here.
            this.name = Strip(name, SpecialTagConstants.SPECIAL_OPENING, SpecialTagConstants.CLOSING);
        }

        public override TagId Id
        {
            get
            {
                return base.Id;
            }
            set
            {
                base.Id = value;
            }
        }

        #endregion
    }
}
