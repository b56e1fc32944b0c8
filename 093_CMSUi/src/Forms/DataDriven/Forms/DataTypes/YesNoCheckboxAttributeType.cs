/*
 * Describes a yes/no field that uses the same bool factory, sample value and format string as the
 * checkbox type, but is drawn by the yes/no renderer.
 */
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal class YesNoCheckboxAttributeType : AAttributeType
    {
        public YesNoCheckboxAttributeType() : base("Yes/No")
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
                return "CMS.Ui.DataDriven.Render.YesNoTypeRenderer";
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
                // Sets the format key on the base's fresh dictionary, so only this call's result
                // changes.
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
