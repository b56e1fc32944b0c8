/*
 * Menu entry that merges two or more selected documents into one PDF through MergePdfDocumentForm
 * and emails that PDF. It is enabled only when more than one document is selected, the state is
 * not Invalid, and the user has retrieve permission. On click the dialog produces the PDF. If the
 * user also chose to save it, the PDF is imported into the first document's file system, info and
 * folder, and a document-create notification is raised. A thread-pool worker sends the email while
 * a modal progress window blocks the UI.
 */
using System;
using System.Collections.Generic;

using CMS.Ui.Doc;

using CMS.Ui.Images;
using CMS.Ui.Controller;

using CMS.Ui.Forms.Document.Forms;
using CMS.Business.Doc;
using System.Threading;
using CMS.Ui.Util;

using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Business.Notification;

using CMS.Business.DataDriven;//ICaseInfoDescriptor
using CMS.Business.DataDriven.Case;//IDataDrivenCaseInfo

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class EmailAsMergedPdfMenuCommand : ExplorerDocumentMenuCommand
    {
        public EmailAsMergedPdfMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            this.Text = "Email As Single Pdf...";
            this.ImageIndex = CMSImageList.Instance.Email;
        }

        /// <summary>
        /// Shows or Hides Menu Item depending on ContextState.
        /// </summary>
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // One document has nothing to merge, so a count of zero or one disables the entry
                // before the state or permission is checked.
                if (this.documents.Count <= 1)
                {
                    this.Enabled = false;
                    return;
                }

                // Check for Invalid State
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
        /// Merges the selected Documents into a single PDF and emails it.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);


            using (MergePdfDocumentForm form = new MergePdfDocumentForm()
            {
                Documents = this.DocumentInfos,
                // Show at our owner's form center
                StartPosition = System.Windows.Forms.FormStartPosition.CenterParent
            })
            {

                // If the user didn't click cancel it means we have successfully merged the documents
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel || 
                    CMS.Business.Doc.FileSystemLayer.FileExists(form.PdfDocument) == false)
                {
                    return;
                }


                if (form.Save)
                {
                    IDocumentInfo document = CMS.Ui.Doc.Controller.DocumentController.Import(
                        documents[0].Document.FSID,
                        documents[0].Document.InfoID,
                        documents[0].Document.FolderID,
                        CMS.Business.Doc.FileSystemLayer.GetFileName(form.PdfDocument),
                        form.PdfDocument, null);
                    EventSinkResponse.Instance.Respond(
                        new LocalObjectEventArgs(
                        NotificationClass.DOCUMENT,
                        NotificationType.CREATE, document));
                }

                // At this point we should only have one document descriptor, so make sure we only use the first one.
                IDDInfoDescriptor descriptor = (this.UniqueInfoId != CMS.Business.Util.InfoBase.INVALID_ID) ? this.documents[0].InfoDescriptor : null;

                string subject = string.Empty;

                ProgressWindow pw = new ProgressWindow() { TimesheetCase = descriptor as ICaseInfoDescriptor };
                pw.Text = "Emailing";
     
                List<string> toList = new List<string>();
                List<string> ccList = new List<string>();
                List<string> bccList = new List<string>();

                // A false result from the recipient lookup ends the click before any work is
                // queued.
                if (descriptor != null &&
                    EmailController.Instance.GetReceipients(descriptor, ref toList,
                                                            ref ccList, ref bccList) == false)
                {
                    return;
                }

                Dictionary<string, string> markedDocumentPaths = new Dictionary<string, string>() { { form.PdfDocument, CMS.Business.Doc.FileSystemLayer.GetFileName(form.PdfDocument) } };
                // The worker receives this array as a single object, so the element order is the
                // contract with EmailSession.EmailDocuments: progress window, descriptor, PDF
                // path-to-name map, the to, cc and bcc lists, a flag, the formatted subject, and a
                // second flag.
                object[] args = new object[]
		        {
			        pw,
			        descriptor,
			        markedDocumentPaths,
			        toList,
			        ccList,
			        bccList,
			        false,
			        CMS.Ui.Doc.Email.EmailFormat.FormatSubject(descriptor, ref subject),
			        false,
		        };
                EmailController.EmailSession session = new EmailController.EmailSession();
                // The work is queued before the progress window is shown modally, so the user
                // waits on that window while the email is sent in the background. The merge form
                // is disposed only after the window closes.
                ThreadPool.QueueUserWorkItem(new WaitCallback(session.EmailDocuments), args);
                pw.ShowDialog();
            }
        }
    }
}
