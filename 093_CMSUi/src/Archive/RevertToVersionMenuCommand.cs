/*
 * Reverts a document to an earlier archived version from the history view. After the user
 * confirms, OnClick reloads the document, checks it out to the logged-on user if nobody owns it,
 * and stops unless that user is now the owner. It then downloads the chosen version and replaces
 * the user's work-area copy with it, keeping the current name but taking the version's extension.
 * Finally it records a "Reverted to Version" audit entry and reloads the viewer's history. Any
 * exception is logged and reported as a failed revert.
 */
using System;
using CMS.Business.Doc;
using CMS.Ui.MenuCommands;
using CMS.Ui.Images;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Ui.Util;
using CMS.Business.Doc.Audit;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using System.IO;
using System.Collections.Generic;
using CMS.Ui.Doc;

namespace CMS.Ui.Archive
{
    public class RevertToVersionMenuCommand : CMSMenuCommand
    {
        #region Fields

        private IDocumentVersionInfo revertDocumentInfo;
        private IDocumentInfo documentInfo;
        private DocumentHistoryViewer viewer;

        #endregion

        #region Constructors

        public RevertToVersionMenuCommand(ref IDocumentInfo documentInfo, IDocumentVersionInfo revertDocumentInfo, DocumentHistoryViewer viewer)
        {
            this.Text = "Revert";
            this.documentInfo = documentInfo;
            this.revertDocumentInfo = revertDocumentInfo;
            this.viewer = viewer;
            this.ImageIndex = CMSImageList.Instance.ShowHistory;
        }
        #endregion

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                // Only an explicit No cancels; any other dialog result carries on.
                if (MessageBox.Show(string.Format("Are you sure you would like to revert '{0}' to version {1}?", documentInfo.Name, revertDocumentInfo.Version), string.Format("{0} - Revert", DomainManager.Instance.Domain), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                // The name is kept before the reload because documentInfo becomes null when the
                // server no longer has the document, and the message still needs it.
                string documentName = documentInfo.Name;
                documentInfo = BusinessAdapter.Instance.Document.GetDocument(documentInfo.ID, null);
                if (documentInfo == null)
                {
                    MessageBox.Show(string.Format("The document '{0}' could not be found on the server, please contact technical support for help.", documentName),DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // if document is checked in, check it out (it is required to revert the document)
                if (documentInfo.Owner == DocumentHelper.NO_OWNER_ID)
                {
                    DocumentController.Checkout(ref documentInfo, Authentication.Instance.LoggedOnUser.ID, null);
                    // The name takes the extension of the version being restored, so "report.docx"
                    // reverted to a version named with ".doc" becomes "report.doc"; the update
                    // notification and the viewer both receive the changed info.
                    documentInfo.Name = string.Format("{0}{1}", FileSystemLayer.GetFileNameWithoutExtension(documentInfo.Name), FileSystemLayer.GetExtension(revertDocumentInfo.Name));
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, documentInfo));

                    viewer.DocumentInfo = documentInfo;
                }

                //Check if the document is still owned by us
                if (documentInfo.Owner != Authentication.Instance.LoggedOnUser.ID)
                {
                    MessageBox.Show(string.Format("It was not possible to revert to this document as {0} could not be checked out.", documentInfo.Name), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                //Download the revert document
                string sourceFeedbackPath = DocumentController.DownloadDocument(revertDocumentInfo, null);

                //Document to replace
                string documentWorkareaLocation = DocPathFormatter.MakeCurrentWorkareaLocation(documentInfo, Authentication.Instance.LoggedOnUser.ID);
                // Refused while the work-area file is open, since it is deleted and replaced
                // below.
                if (FileSystemLayer.IsFileOpen(documentWorkareaLocation))
                {
                    MessageBox.Show(string.Format("{0} is currently open. Please close it before attempting to continue.", documentInfo.Name), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                string extension = FileSystemLayer.GetExtension(sourceFeedbackPath);

                //custom previous name
                string workareaDir = FileSystemLayer.GetFilePath(documentWorkareaLocation);
                string name = FileSystemLayer.GetFileNameWithoutExtension(documentWorkareaLocation);

                //so we just get the version and not name from previous doc so we can go back and forth on versions
                string destFeedbackPath = FileSystemLayer.CombinePaths(workareaDir, string.Format("{0}{1}", name, extension));

                //delete if one exists
                FileSystemLayer.DeleteIfExists(documentWorkareaLocation);

                //now copy
                File.Copy(sourceFeedbackPath, destFeedbackPath);
                // Setting Normal attributes clears any read-only flag carried over from the
                // downloaded file, so the reverted copy can be edited.
                File.SetAttributes(destFeedbackPath, FileAttributes.Normal);


                //do an audit report to say we have reverted
                IDocumentAuditInfo auditreport = new DocumentHistoryInfo();

                auditreport.Action = string.Format("Reverted to Version {0}", revertDocumentInfo.Version);
                auditreport.Comment = string.Empty;
                auditreport.DocumentId = documentInfo.ID;
                auditreport.Timestamp = DateTime.Now;
                auditreport.UserId = documentInfo.Owner;
                auditreport.Version = documentInfo.VersionTag;
                auditreport.VersionId = documentInfo.Version;

                BusinessAdapter.Instance.DocumentAudit.AddDocumentHistory(auditreport);
                
                // Reloaded from the server so the viewer also shows the audit entry just added.
                List<IDocumentAuditInfo> revisions = BusinessAdapter.Instance.DocumentAudit.GetDocumentHistory(documentInfo.ID);


                //refresh the view
                viewer.History = revisions;             
            }
            catch (Exception exc)
            {
                Business.Util.CMSLogger.Logger.Error(exc);
                MessageBox.Show("Failed to revert", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
