/*
 * Defines a one-to-many menu command whose only setting is the text "-", marking a separator.
 */
using CMS.Business.DataDriven;

namespace CMS.Ui.DataDriven.Render.MenuCommands
{
    public class OneToManySeparatorMenuCommand : OneToManyMenuCommandBase
    {
        public OneToManySeparatorMenuCommand()
        {
            Text = "-";
        }
    }
}
