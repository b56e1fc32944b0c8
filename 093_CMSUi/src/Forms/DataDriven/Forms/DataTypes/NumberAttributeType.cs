/*
 * Describes an integer field stored through the int factory and rendered by the int renderer, with
 * formatting enabled.
 */
using System;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal class NumberAttributeType : AAttributeType
    {
        public NumberAttributeType() : base("Integer")
        {

        }

        public override object SampleData
        {
            get
            {
                // A boxed int, unlike the double samples used by the decimal-backed types.
                return 15;
            }
        }

        public override String SqlClass
        {
            get
            {
                return "CMS.Business.DataDriven.Persistence.IntSqlTypeFactory,CMSDataDrivenServerLibrary";
            }
        }

        public override String UiClass
        {
            get
            {
                return "CMS.Ui.DataDriven.Render.IntTypeRenderer";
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
