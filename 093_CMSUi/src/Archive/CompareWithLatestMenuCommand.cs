/*
 * Opens a comparison between an archived revision of a document and the latest copy of that
 * document when the menu item is clicked. OnClick downloads both files and stops silently if
 * either download gives no path. It refuses, with a message, if either local file is already open,
 * and otherwise hands the two paths to WordDocCompareController.Compare with the revision first.
 * Errors are logged rather than shown, and the cursor is reset to the default on every exit.
 */
using System;
using CMS.Ui.MenuCommands;
using CMS.Business.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Images;
using System.Windows.Forms;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Ui.Util;

namespace CMS.Ui.Archive
{
    public class CompareWithLatestMenuCommand : CMSMenuCommand
    {
        private IDocumentInfo revisionInfo;
        private IDocumentInfo documentInfo;

        public CompareWithLatestMenuCommand(IDocumentInfo documentInfo, IDocumentInfo revisionInfo)
        {
            this.Text = "Compare to Latest";
            this.documentInfo = documentInfo;
            this.revisionInfo = revisionInfo;
            this.ImageIndex = CMSImageList.Instance.Open;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                // The revision is passed first to Compare below, so it is treated as the original
                // and the latest copy as the modified document.
                string filenameB = DocumentController.DownloadDocument(revisionInfo, null);
                string filenameA = DocumentController.DownloadDocument(documentInfo, null);
                
                if (String.IsNullOrEmpty(filenameA) ||  string.IsNullOrEmpty(filenameB))
                    return;

                if (FileSystemLayer.IsFileOpen(filenameA))
                {
                    MessageBox.Show(string.Format("'{0}' is currently open. Please close it before attempting to compare.", documentInfo.Name), string.Format("{0} - Compare to latest",DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (FileSystemLayer.IsFileOpen(filenameB))
                {
                    MessageBox.Show(string.Format("'{0}' version {1} is currently open. Please close it before attempting to compare.", revisionInfo.Name, revisionInfo.Version), string.Format("{0} - Compare to latest", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                WordDocCompareController.Compare(filenameB, filenameA);
            }
            catch (Exception exc)
            {
                Business.Util.CMSLogger.Logger.Error(exc);
            }
            finally 
            {
                // Runs on every exit path, including the early returns, so a wait cursor left by
                // the work above does not persist.
                Cursor.Current = Cursors.Default; 
            }
        }
    }
}
