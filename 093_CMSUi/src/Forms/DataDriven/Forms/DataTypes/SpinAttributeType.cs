/*
 * Describes a spin field stored through the int factory and rendered by the spin renderer, with
 * formatting enabled and 1 as sample data.
 */
using System;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal class SpinAttributeType : AAttributeType
    {
        public SpinAttributeType() : base("Spin")
        {

        }

        public override object SampleData
        {
            get
            {
                return 1;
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
                return "CMS.Ui.DataDriven.Render.SpinTypeRenderer";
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
