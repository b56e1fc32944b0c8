/*
 * Describes a text field stored as a string of size "1000" and rendered by the string renderer,
 * with formatting enabled.
 */
using System;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal class TextAttributeType : AAttributeType
    {
        public TextAttributeType() : base("Text")
        {
            
        }

        public override String SqlSize => "1000";

        public override String SqlClass => "CMS.Business.DataDriven.Persistence.StringSqlTypeFactory,CMSDataDrivenServerLibrary";

        public override String UiClass => "CMS.Ui.DataDriven.Render.StringTypeRenderer";

        public override bool SupportsFormatting => true;
    }
}
