/*
 * Opens one archived version of a document from its menu item. Before opening, it checks whether
 * the logged-on user's current work-area copy of the document is open, and if so it only reports
 * that. Otherwise DocumentOpenHelper.OpenDocument does the work. A user cancellation is swallowed
 * quietly, while any other failure is logged and reported in a message box.
 */
using System;
using CMS.Business.Doc;
using CMS.Ui.MenuCommands;
using CMS.Ui.Images;
using CMS.Ui.Forms.Doc;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Ui.Util;
using CMS.Ui.Doc;

namespace CMS.Ui.Archive
{
    public class OpenVersionMenuCommand : CMSMenuCommand
    {
        private IDocumentInfo documentInfo;
        public OpenVersionMenuCommand(IDocumentInfo documentInfo)
        {
            this.Text = "Open";
            this.documentInfo = documentInfo;
            this.ImageIndex = CMSImageList.Instance.Open;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                // The path checked is the current work-area location built from the document and
                // the logged-on user's ID, not a file of the version itself.
                if( FileSystemLayer.IsFileOpen( CMS.Ui.Doc.DocPathFormatter.MakeCurrentWorkareaLocation( documentInfo, Authentication.Instance.LoggedOnUser.ID)))
                {
                    MessageBox.Show(string.Format("'{0}' is already open.", documentInfo.Name), string.Format("{0} - Open Document",DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                DocumentOpenHelper.OpenDocument(documentInfo);
            }
            catch (UserCancelledException)
            {
                //user has canceled
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error("Opening Documents", exc);
                // Reset before the message box so the dialog does not appear under a busy cursor;
                // the finally block resets it again for the other paths.
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Open the document. Check to ensure that the document is not already in use.", DomainManager.Instance.Domain + " - Open Document Version - Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
