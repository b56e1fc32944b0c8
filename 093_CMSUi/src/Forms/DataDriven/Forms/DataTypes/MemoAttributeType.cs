/*
 * Describes a memo field stored as a string of size "2500" and rendered by the memo renderer, with
 * formatting enabled. Its default and minimum heights are fixed at 60 and 40 instead of being read
 * from configuration.
 */
using System;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal class MemoAttributeType : AAttributeType
    {
        public MemoAttributeType() : base("Memo")
        {
        }

        public override String SqlSize
        {
            get
            {
                return "2500";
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
                return "CMS.Ui.DataDriven.Render.MemoTypeRenderer";
            }
        }

        public override bool SupportsFormatting
        {
            get
            {
                return true;
            }
        }

        public override int DefaultHeight
        {
            get
            {
                return 60;
            }
        }

        /// <summary>
        /// Through the inherited ValidateHeight, 39 is rejected and 40 is accepted.
        /// </summary>
        public override int MinHeight
        {
            get
            {
                return 40;
            }
        }
    }
}
