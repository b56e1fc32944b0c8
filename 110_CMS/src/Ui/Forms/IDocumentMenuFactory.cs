using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// Builds the context menu commands that a document view shows for a document or folder.
    /// </summary>
    public interface IDocumentMenuFactory
    {
        bool ShowAllCommands { get; }

        List<CMSMenuCommand> InfoMenuCommands(IInfo info);
    }
}
