/*
 * Pairs a replacement key with the value to put in its place, taken either from a fixed string or
 * from a data-driven attribute.
 */
using System;
using CMS.Business.DataDriven;

namespace CMS.Business.Archive
{
    public class InfoReplacement
    {
        private string replacement = string.Empty;
        private DataDrivenAttribute attribute = null;
        private string value = null;

        public InfoReplacement(string replacement, DataDrivenAttribute attribute)
        {
            this.replacement = replacement;
            this.attribute = attribute;
        }

        public InfoReplacement(string replacement, string value)
        {
            this.replacement = replacement;
            this.value = value;
        }

        public string Replacement
        {
            get { return replacement; }
        }

        public DataDrivenAttribute Attribute
        {
            get { return attribute; }
        }

        public string Value
        {
            // A string given to the constructor takes precedence; otherwise the attribute's Value
            // is converted to a string on every read, so later changes to the attribute show
            // through.
            get { return value ?? Attribute.Value.ToString(); }
        }

        public override string ToString()
        {
            return replacement;
        }
    }
}
