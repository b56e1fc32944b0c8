/*
 * Names the root tree nodes of data-driven forms, each with a Description display label;
 * declaration order gives them the values 0 through 4.
 */
using System.ComponentModel;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    public enum RootTreeNodeEnum
    {
        [Description("Matters")]
        Matter,

        [Description("Hidden Matters")]
        Hidden,

        [Description("Core Entities")]
        Entity,

        [Description("System Objects")]
        System,

        [Description("Table Forms")]
        Others
    }
}
