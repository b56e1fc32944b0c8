/*
 * Check-in command for library documents. It first compiles the selected documents through
 * DocumentLibraryExplorerControl.CompileDocuments with the flag true, and runs the inherited
 * check-in only when that call returns true. A false result checks in none of them.
 */
namespace CMS.Ui.Document.Library
{
    using CMS.Business.Doc;
    using CMS.Ui.Archive.Beta.MenuCommands;
    using CMS.Ui.Archive.Forms;
    using CMS.Ui.Doc;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class LibraryCheckinDocumentMenuCommand : CheckinDocumentMenuCommand
    {
        public LibraryCheckinDocumentMenuCommand(List<InfoDocument> documents) : base(documents)
        {
        }

        protected override void OnClick(EventArgs e)
        {
            List<IDocumentInfo> canvasDocuments = new List<IDocumentInfo>();
            foreach (InfoDocument info in base.documents)
            {
                canvasDocuments.Add(info.Document);
            }
            if (DocumentLibraryExplorerControl.CompileDocuments(canvasDocuments, true))
            {
                base.OnClick(e);
            }
        }
    }
}
