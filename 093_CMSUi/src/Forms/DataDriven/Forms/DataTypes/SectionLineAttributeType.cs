/*
 * Describes a section line field drawn by the section line renderer. It has an empty SQL name and
 * an empty sample, and it sets the no-text option to true, hides the tooltip panel and offers only
 * the bold property.
 */
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal class SectionLineAttributeType : AAttributeType
    {
        public SectionLineAttributeType() : base("Section Line")
        {

        }

        public override object SampleData
        {
            get
            {
                return String.Empty;
            }
        }

        public override String SqlClass
        {
            get
            {
                return "CMS.Business.DataDriven.Persistence.StringSqlTypeFactory,CMSDataDrivenServerLibrary";
            }
        }

        public override String UiClass
        {
            get
            {
                return "CMS.Ui.DataDriven.Render.SectionLineTypeRenderer";
            }
        }

        public override String SqlName
        {
            get
            {
                // Empty instead of the base's null.
                return String.Empty;
            }
        }

        public override bool NoTextOption
        {
            get
            {
                // The only type here that returns true for this flag.
                return true;
            }
        }

        public override bool ShowToolTipPanel
        {
            get
            {
                return false;
            }
        }

        public override List<APropertyListItem> Properties
        {
            get
            {
                // Replaces the base list entirely, so the bold property is the only item offered,
                // as in the section type.
                return new List<APropertyListItem>
                {
                    new BoldProperty()
                };
            }
        }
    }
}
