/*
 * Represents a sum tag. Its name carries the equation after the first space, and its raw data
 * decides the output format. The name has its opening and closing markers stripped, while the tag
 * id comes from the unstripped name.
 */
using System;
using System.Text.RegularExpressions;
using CMS.Config;

namespace CMS.Business.Tag.Language
{
    [Serializable]
    public class SumTag : TagBase, IFormattedTag
    {
        #region Propertys

        public string Equation
        {
            get
            {
                // Takes everything after the first space of the name and trims it, so the name
                // "sum a + b" yields "a + b". With no space in the name, the whole trimmed name is
                // returned.
                String eq = this.Name;
                int i = eq.IndexOf(" ");
                if (i != -1)
                {
                    eq = eq.Substring(i, eq.Length - i);
                }
                return eq.Trim();
            }
        }

        public SumTagFormat Format
        {
            get
            {
                // Tests the raw data case-insensitively in a fixed order, each pattern allowing an
                // optional colon after "<": sumdate, then sumbool, then sumtext, then text, and
                // otherwise Sum. For example, data containing both "<sumtext" and "<:sumbool"
                // gives Bool. A new Regex with the configured timeout is built on every read.
                if (new Regex("<:?sumdate", RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).IsMatch(this.data))
                    return SumTagFormat.Date;
                else if (new Regex("<:?sumbool", RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).IsMatch(this.data))
                    return SumTagFormat.Bool;
                else if (new Regex("<:?sumtext", RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).IsMatch(this.data))
                    return SumTagFormat.Text;
                else if (new Regex("<:?text", RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).IsMatch(this.data))
                    return SumTagFormat.Text;
                else
                    return SumTagFormat.Sum;
            }
        }

        private string formatting = string.Empty;
        public string Formatting
        {
            get { return this.formatting; }
            set { this.formatting = value; }
        }
        #endregion

        #region Methods

        public SumTag(string name)
            : base(TagProfile.Sum, TagId.Instance(name), name, string.Empty)
        {
            // Strips the special opening marker when the name begins with it, and otherwise the
            // plain one.
            this.name = Strip(name, name.StartsWith(SpecialTagConstants.SPECIAL_OPENING)
                ? SpecialTagConstants.SPECIAL_OPENING : SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING);
        }

        public SumTag(string name, string data)
            : base(TagProfile.Sum, TagId.Instance(name), name, data)
        {
            this.name = Strip(name, name.StartsWith(SpecialTagConstants.SPECIAL_OPENING)
                ? SpecialTagConstants.SPECIAL_OPENING : SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING);
        }
        #endregion
    }
}
