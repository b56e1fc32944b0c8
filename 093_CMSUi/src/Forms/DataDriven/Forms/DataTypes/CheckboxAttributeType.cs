/*
 * Describes a checkbox field stored through the bool factory and drawn by the checkbox renderer,
 * with formatting enabled and true as sample data.
 */
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal class CheckboxAttributeType : AAttributeType
    {
        public CheckboxAttributeType() : base("Checkbox")
        {

        }

        public override String SqlClass
        {
            get
            {
                return "CMS.Business.DataDriven.Persistence.BoolSqlTypeFactory,CMSDataDrivenServerLibrary";
            }
        }

        public override String UiClass
        {
            get
            {
                return "CMS.Ui.DataDriven.Render.CheckBoxTypeRenderer";
            }
        }

        public override object SampleData
        {
            get
            {
                return true;
            }
        }

        public override Dictionary<String, string> UiClassAttributes
        {
            get
            {
                // Builds on the base's fresh dictionary, so setting the key here affects only this
                // call's result; the indexer overwrites an existing format key instead of
                // throwing.
                Dictionary<String, string> attr = base.UiClassAttributes;
                attr["format"] = "[1:Yes][0:]";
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
    }
}
