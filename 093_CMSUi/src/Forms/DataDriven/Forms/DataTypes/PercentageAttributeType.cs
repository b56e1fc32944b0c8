/*
 * Describes a percentage field stored through the decimal factory with a size of "12.4" and drawn
 * by the percentage renderer. It adds no renderer format key of its own, and its single default
 * tag goes through a percentage formatter.
 */
using CMS.Business.DataDriven;
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal class PercentageAttributeType : AAttributeType
    {
        public PercentageAttributeType() : base("Percentage")
        {

        }

        public override object SampleData
        {
            get
            {
                // A boxed double, used as the sample value.
                return 0.57;
            }
        }

        public override string SqlSize
        {
            get
            {
                return "12.4";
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
                return "CMS.Ui.DataDriven.Render.PercentageTypeRenderer";
            }
        }

        public override bool SupportsFormatting
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Same tag name as the base would produce, but it carries the percentage formatter class,
        /// whereas the base tag has none.
        /// </summary>
        internal override IEnumerable<DisplayReplacement> GetDefaultTags(String text)
        {
            return new List<DisplayReplacement>
            {
                new DisplayReplacement(
                    new ReplacementTag("CMS.Business.DataDriven.Formatter.PercentageTagFormatter, CMSDataDrivenServerLibrary" )
                    {
                        Tag = FormsDesignerHelper.SanitiseAndCamel(text),
                        UserDefined = true
                    }, this)
            };
        }
    }
}
