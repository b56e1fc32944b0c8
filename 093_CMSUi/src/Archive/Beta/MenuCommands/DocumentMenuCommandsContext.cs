using CMS.Config;
using CMS.Business.Document;
using CMS.Business.Folder;

using CMS.Business.Template;
using CMS.Ui.Visitors;
using CMS.Ui.MenuCommands;

using CMS.Security;
using CMS.Ui.Exceptions;
using CMS.Ui.Forms.Dialog;
using CMS.Ui.Localisation;

using CMS.DataDriven.Business.Service;
using CMS.Ui.DataDriven;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Document;
using CMS.Business.DataDriven.Folder;
using CMS.Business.DataDriven.Case;

using CMS.Ui.Archive.Report;
using CMS.Calendar;
using CMS.Business.DataDriven.Event;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    /// <summary>
    /// Where document menu commands are being built, so each context can show its own set of
    /// commands.
    /// </summary>
    public enum DocumentMenuCommandsContext
    {
        INTERNAL_MAIL,
        SEARCH,
        EXPLORER,
        ACTIVITY,
        TREE_NAVIGATOR
    }
}
