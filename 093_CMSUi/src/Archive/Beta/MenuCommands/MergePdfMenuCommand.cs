using System;
using System.Collections.Generic;

using System.Windows.Forms;

using CMS.Ui.Doc;
using CMS.Ui.Forms.Document.Forms;
using CMS.Config;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    /// <summary>
    /// Represents the <see cref="IDocumentInfo">documents</see> 
    /// right click context menu additional menu command options 
    /// under 'Add To'.
    /// </summary>
    public class MergePdfMenuCommand : ExplorerDocumentMenuCommand
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="documents"></param>
        public MergePdfMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            this.Text = "Single Pdf...";
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.PDFDocument;
        }

        /// <summary>
        /// Sets the State of the ContextMenu
        /// </summary>
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Check for Invalid State
                if (documents.Count <= 1)
                {
                    this.Enabled = false;
                    return;
                }

                if (value == ExplorerContextState.Invalid)
                {
                    this.Enabled = false;
                    return;
                }

                // Check Permission
                List<string> securityErrors = new List<string>(0);

                this.Enabled = IsSupported(CMS.Business.Security.Shared.SecurityContextManager.SecurityAction.RETRIEVE, securityErrors);
            }
        }

        /// <summary>
        /// Merges the selected documents into a single pdf document.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);


            // SaveEnabled is false because this command always imports the result itself below.
            using (MergePdfDocumentForm form = new MergePdfDocumentForm()
            {
                Documents = this.DocumentInfos,
                // Show at our owner's form center
                StartPosition = System.Windows.Forms.FormStartPosition.CenterParent,
                SaveEnabled = false
            })
            {

                // If the user didn't click cancel it means we have successfully merged the documents
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel ||
                    CMS.Business.Doc.FileSystemLayer.FileExists(form.PdfDocument) == false)
                {
                    return;
                }


                // The merged PDF is stored with the first selected document's file store, item and
                // folder.
                Business.Doc.IDocumentInfo info = Doc.Controller.DocumentController.Import(
                     documents[0].Document.FSID,
                     documents[0].Document.InfoID,
                     documents[0].Document.FolderID,
                     CMS.Business.Doc.FileSystemLayer.GetFileName(form.PdfDocument),
                     form.PdfDocument, null);

                Notification.EventSinkResponse.Instance.Respond(
                    new Ui.Notification.LocalObjectEventArgs(
                        Business.Notification.NotificationClass.DOCUMENT,
                        Business.Notification.NotificationType.CREATE,
                        info)
                        );

                // Config switch, off by default, that opens the new document right after import.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.document.action.open", false) == true)
                {
                    Ui.Forms.Doc.DocumentOpenHelper.OpenDocument(info);
                }
            }
        }
    }
}
