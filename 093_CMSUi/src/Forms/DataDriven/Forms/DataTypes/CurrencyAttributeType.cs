/*
 * Describes a currency field stored through the decimal factory with a size of "14.4" and rendered
 * with the "c2" format. Its default tags come as a pair: one for the value and one for a text
 * form, each with its own formatter.
 */
using CMS.Business.DataDriven;
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal class CurrencyAttributeType : AAttributeType
    {
        public CurrencyAttributeType() : base("Currency")
        {

        }

        public override object SampleData
        {
            get
            {
                // A boxed double, used as the sample value.
                return 150.50;
            }
        }

        public override string SqlSize
        {
            get
            {
                return "14.4";
            }
        }

        public override String SqlClass
        {
            get
            {
                return "CMS.Business.DataDriven.Persistence.DecimalSqlTypeFactory,CMSDataDrivenServerLibrary";
            }
        }

        public override String UiClass
        {
            get
            {
                return "CMS.Ui.DataDriven.Render.CurrencyTypeRenderer";
            }
        }

        public override Dictionary<String, string> UiClassAttributes
        {
            get
            {
                // "c2" is the standard .NET currency format with two decimal places, added to the
                // base's fresh dictionary.
                var attr = base.UiClassAttributes;
                attr["format"] = "c2";
                return attr;
            }
        }

        public override bool SupportsFormatting
        {
            get
            {
                return true;
            }
        }

        internal override IEnumerable<DisplayReplacement> GetDefaultTags(String text)
        {
            // Both tags share the same sanitised name, and the second adds a "Text" suffix. If the
            // helper yields "amountDue", the tags are "amountDue" (currency formatter) and
            // "amountDueText" (currency text formatter).
            return new List<DisplayReplacement>
            {
                new DisplayReplacement(
                    new ReplacementTag("CMS.Business.DataDriven.Formatter.CurrencyTagFormatter, CMSDataDrivenServerLibrary")
                    {
                        Tag = FormsDesignerHelper.SanitiseAndCamel(text),
                        UserDefined = true
                    }, this),
                new DisplayReplacement(
                    new ReplacementTag("CMS.Business.DataDriven.Formatter.CurrencyTextTagFormatter, CMSDataDrivenServerLibrary")
                    {
                        Tag = FormsDesignerHelper.SanitiseAndCamel(text) + "Text",
                        UserDefined = true
                    }, this)
            };
        }
    }
}
