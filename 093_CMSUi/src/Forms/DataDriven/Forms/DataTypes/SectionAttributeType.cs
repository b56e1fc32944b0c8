/*
 * Describes a section field drawn by the section renderer. It has an empty SQL name and an empty
 * sample, hides the tooltip panel, and offers only the bold property.
 */
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal class SectionAttributeType : AAttributeType
    {
        public SectionAttributeType() : base("Section")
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
                return "CMS.Ui.DataDriven.Render.SectionTypeRenderer";
            }
        }

        /// <summary>
        /// Empty instead of the base's null.
        /// </summary>
        public override String SqlName
        {
            get
            {
                return String.Empty;
            }
        }

        public override bool ShowToolTipPanel
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the base list entirely instead of extending it, so the bold property is the
        /// only item offered.
        /// </summary>
        public override List<APropertyListItem> Properties
        {
            get
            {
                return new List<APropertyListItem>
                {
                    new BoldProperty()
                };
            }
        }

    }
}
