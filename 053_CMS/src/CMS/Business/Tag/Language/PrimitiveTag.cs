/*
 * Represents a simple value tag whose expected value type is inferred from its name. Any leading
 * directive prefix registered with the directive compiler manager is removed from the name during
 * construction.
 */
using System;
using CMS.Config;
using CMS.Business.Util;
using CMS.Business.Tag.Language.Interpreters;


namespace CMS.Business.Tag.Language
{
    [Serializable]
    public class PrimitiveTag : TagBase, IFormattedTag
    {
        #region IFormattedTag Members

        private string formatting = string.Empty;
        public string Formatting
        {
            get { return formatting; }
            set { formatting = value; }
        }

        #endregion

        /// <summary>
        /// Uses the name as the data too, so the tag id is derived from the name.
        /// </summary>
        public PrimitiveTag(string name, string opening, string closing)
            : this(name, name, opening, closing) { }

        public PrimitiveTag(string name, string data, string opening, string closing)
            : base(TagProfile.Simple, TagId.Instance(data), name, data, opening, closing)
        {
            // The type checks run case-insensitively on the name before any directive prefix is
            // removed, and the first match wins. A name ending in ".count" gives int, one starting
            // with "date." gives DateTime, and one starting with "currency." or "number." gives
            // decimal. Any other name leaves valueType unchanged here.
            if (this.name.EndsWith(".count", StringComparison.CurrentCultureIgnoreCase))
            {
                valueType = typeof(int);
            }
            else if (this.name.StartsWith("date.", StringComparison.CurrentCultureIgnoreCase))
            {
                valueType = typeof(DateTime);
            }
            else if (this.name.StartsWith("currency.", StringComparison.CurrentCultureIgnoreCase) 
                || this.name.StartsWith("number.", StringComparison.CurrentCultureIgnoreCase))
            {
                valueType = typeof(decimal);
            }

            foreach (ITagDirectiveCompiler compiler in TagDirectiveCompilerManager.Instance.DirectiveCompilers)
            {
                // Only the first registered directive that starts the name, ignoring case, is cut
                // off. For example, a 4-character directive on a 10-character name leaves the last
                // 6 characters.
                if (this.name.ToLower().StartsWith(compiler.Directive.ToLower()))
                {
                    this.name = this.name.Substring(compiler.Directive.Length, this.name.Length - compiler.Directive.Length);
                    break;
                }
            }
        }
    }
}
