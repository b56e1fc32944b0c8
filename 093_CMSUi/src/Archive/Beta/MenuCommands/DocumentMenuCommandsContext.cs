/*
 * Lists where document menu commands are opened from: internal mail, search, explorer, activity
 * and tree navigator, numbered 0 to 4.
 */
using CMS.Config;

using CMS.Business.Template;
using CMS.Ui.MenuCommands;

using CMS.Security;
using CMS.Business.Localisation;

using CMS.Ui.DataDriven;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;


namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public enum DocumentMenuCommandsContext
    {
        INTERNAL_MAIL,
        SEARCH,
        EXPLORER,
        ACTIVITY,
        TREE_NAVIGATOR
    }
}
