/*
 * Holds the parts of a conditional construct for the rest of the tag language. These are the
 * condition formula, option text and child tags for each branch, extra per-branch data objects,
 * and the outcome in Decision, which starts false. The class only stores these values and
 * evaluates nothing itself.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Tag.Language
{
    [Serializable]
    public class IfTag : TagBase, IFormattedTag
    {
        #region Propertys

        /// <summary>
        /// Gets or sets the formula.
        /// </summary>
        /// <value>The formula.</value>
        private string formula = string.Empty;
        public string Formula
        {
            get { return this.formula; }
            // The property setters trim their input and throw on null, while the fields start
            // empty. The second constructor assigns the fields directly, so values passed there
            // keep surrounding whitespace and may be null.
            set { this.formula = value.Trim(); }
        }

        private string trueOpt = string.Empty;
        public string TrueOpt
        {
            get { return this.trueOpt; }
            set { this.trueOpt = value.Trim(); }
        }

        private string falseOpt = string.Empty;
        public string FalseOpt
        {
            get { return this.falseOpt; }
            set { this.falseOpt = value.Trim(); }
        }

        private string formatting = string.Empty;
        public string Formatting
        {
            get { return this.formatting; }
            set { this.formatting = value; }
        }

        /// <summary>
        /// The three tag lists start empty rather than null, so children can be added without
        /// assigning a list first.
        /// </summary>
        private List<ITag> trueTags = new List<ITag>();
        public List<ITag> TrueTags
        {
            get { return this.trueTags; }
            set { this.trueTags = value; }
        }

        private List<ITag> falseTags = new List<ITag>();
        public List<ITag> FalseTags
        {
            get { return this.falseTags; }
            set { this.falseTags = value; }
        }

        private List<ITag> decisionTags = new List<ITag>();
        public List<ITag> DecisionTags
        {
            get { return this.decisionTags; }
            set { this.decisionTags = value; }
        }

        private object trueDataEx = null;
        public object TrueDataEx
        {
            get { return this.trueDataEx; }
            set { this.trueDataEx = value; }
        }

        private object falseDataEx = null;
        public object FalseDataEx
        {
            get { return this.falseDataEx; }
            set { this.falseDataEx = value; }
        }

        private bool decision = false;
        public bool Decision
        {
            get { return this.decision; }
            set { this.decision = value; }
        }
		
        #endregion

        #region Methods

        public IfTag(TagId tagId, string name)
            : base(TagProfile.If, tagId, name, string.Empty)
        {
            // Unlike the foreach, table and when tags, this strips the plain opening marker, not
            // the special one.
            this.name = Strip(name, SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING);
        }

        public IfTag(TagId tagId, string name, string data, string formula, string trueOpt, string falseOpt)
            : base( TagProfile.If, tagId, name, data )
        {
            this.name = Strip(name, SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING);
            this.formula = formula;
            this.trueOpt = trueOpt;
            this.falseOpt = falseOpt;
        }
        #endregion
    }
}
