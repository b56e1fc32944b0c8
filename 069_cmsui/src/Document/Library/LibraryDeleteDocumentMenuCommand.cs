/*
 * Deletes the selected library documents through the library assembly, then passes the remaining
 * documents to the inherited delete command.
 */
namespace CMS.Ui.Document.Library
{
    using CMS.Business.DataDriven.Archive;
    using CMS.Business.Exceptions;
    using CMS.Business.Util;
    using CMS.Ui.Archive.Beta.MenuCommands;
    using CMS.Ui.Doc;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class LibraryDeleteDocumentMenuCommand : DeleteMenuCommand
    {
        public LibraryDeleteDocumentMenuCommand(List<InfoDocument> documents) : base(documents)
        {
        }

        protected override void OnClick(EventArgs e)
        {
            List<InfoDocument> failedDocs = new List<InfoDocument>();
            foreach (InfoDocument doc in base.documents)
            {
                try
                {
                    // A false result marks the document as failed. It is removed from the
                    // selection after the loop, so the base OnClick does not act on it.
                    if (!DocumentLibraryUtil.Instance.Assembly.Delete(doc.Document))
                    {
                        failedDocs.Add(doc);
                    }
                }
                catch (CMSException ex)
                {
                    // A CMSException ends the whole click once its message is shown. Neither the
                    // removal of failed documents nor the base delete runs, even for documents
                    // this loop has already deleted.
                    CMSLogger.Logger.Error(ex.Message);
                    MessageBox.Show(ex.Message, CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // Removal happens after the loop because base.documents cannot be changed while it is
            // being enumerated.
            foreach (InfoDocument doc in failedDocs)
            {
                base.documents.Remove(doc);
            }
            base.OnClick(e);
        }
    }
}
