/*
 * Renames a stored version of a document from the history view. OnClick reloads the document from
 * the server by ID and asks DocumentHistoryViewer.RenameDocumentVersion to rename the chosen
 * version. It then fetches the history again and assigns it to the viewer so the list shows the
 * new name. Any failure is logged and reported with a short message.
 */
using System;
using CMS.Ui.MenuCommands;
using CMS.Business.Doc;
using CMS.Ui.Images;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Doc.Audit;
using CMS.Business.Localisation;
using CMS.Ui.Util;

namespace CMS.Ui.Archive
{
    public class RenameVersionMenuCommand : CMSMenuCommand
    {
        #region fields

        private IDocumentVersionInfo renameVersionDocumentInfo;
        private IDocumentInfo documentInfo;
        private DocumentHistoryViewer viewer;

        #endregion

        #region Constructors

        public RenameVersionMenuCommand(ref IDocumentInfo documentInfo, IDocumentVersionInfo renameVersionDocumentInfo, DocumentHistoryViewer viewer)
        {
            this.Text = Local.Instance.GetText(200221);
            this.documentInfo = documentInfo;
            this.renameVersionDocumentInfo = renameVersionDocumentInfo;
            this.viewer = viewer;
            this.ImageIndex = CMSImageList.Instance.ShowHistory;
        }
        #endregion

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                // Reloading by ID first means the rename works on the server's current state
                // rather than on the copy captured when the menu item was built.
                documentInfo = BusinessAdapter.Instance.Document.GetDocument(documentInfo.ID, null);
                DocumentHistoryViewer.RenameDocumentVersion(documentInfo, renameVersionDocumentInfo);
                // refresh the view
                var history = BusinessAdapter.Instance.DocumentAudit.GetDocumentHistory(documentInfo.ID);
                viewer.History = history;
            }
            catch (Exception exc)
            {
                Business.Util.CMSLogger.Logger.Error(exc);
                MessageBox.Show("Failed to rename version", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
