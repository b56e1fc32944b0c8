/*
 * Menu entry that emails exactly one selected document as a PDF with a generated cover sheet in
 * front of it. It is enabled only when the state is not Invalid and the user has retrieve
 * permission. On click it builds the cover sheet from the document's descriptor and fills its tags
 * from the case or client record. It then appends the downloaded document after a page break with
 * Aspose.Words, converts the result to PDF, imports that PDF linked to the original, raises a
 * create notification and emails the imported copy. Each failed step logs, shows one shared
 * warning and stops. The temporary files are deleted and the cursor is restored on every exit
 * path.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

using CMS.Ui.Doc;
using CMS.Business.Doc;

using CMS.Ui.Controller;
using Local = CMS.Business.Localisation.Local;
using CMS.Ui.Images;

using ICSharpCode.SharpZipLib.Zip;

using CMS.Business.Util;


namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class EmailWithCoverpageMenuCommand : ExplorerDocumentMenuCommand
    {

        /// <summary>
        /// Create a instance of a <see cref="EmailWithCoverpageMenuCommand"/>
        /// using the default behaviour.
        /// </summary>
        /// <param name="documents">A list of IDocumentInfo</param>
        public EmailWithCoverpageMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            this.Text = CMS.Business.Localisation.Local.Instance.GetText(200211);
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.Email;
        }

        /// <summary>
        /// Shows or Hides Menu Item depending on ContextState.
        /// </summary>
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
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
        /// Emails the selected Document as a PDF with a cover sheet.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // The whole flow works on a single document, so any other count, including zero, shows
            // an information box and stops before any file is touched.
            if (this.documents.Count != 1)
            {
                MessageBox.Show("It is only possible to email one document with coversheet at this time.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The temp .doc path is created before the try so that the finally block can always
            // delete it. pdfPath stays empty until the PDF name is known.
            string tempFilePath = FileSystemLayer.GetTempFileName(".doc");
            string pdfPath = string.Empty;
            string doc = null;
            string coverDoc = null;
            Aspose.Words.Document document = null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                IDocumentInfo documentInfo = this.documents[0].Document;
                // Only the document's name is passed to the check, so an unsupported file stops
                // here before any server lookup.
                if (!Ui.CoverSheets.CoverSheetController.IsSupportedCoverSheetDoc(documentInfo.Name))
                {
                    MessageBox.Show("This is not a supported file to perform this action on.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                CMS.Business.Doc.Folder.IFolderInfo folder = Ui.Util.BusinessAdapter.Instance.DocumentFolder.GetFolder(documentInfo.FolderID);
                if (folder == null)
                {
                    CMS.Business.Util.CMSLogger.Logger.Error("Failed lookup folder for new document");
                    ShowErrorMessage();
                    return;
                }

                bool cancel = false;


                // The selection's own descriptor is used when present. Otherwise the container
                // descriptor is looked up from the document's info ID.
                CMS.Business.DataDriven.IDDInfoDescriptor caseDescriptor = (this.documents[0].InfoDescriptor != null) ? this.documents[0].InfoDescriptor : ArchiveHelper.GetDocumentContainerDescriptor(documentInfo.InfoID);
                CoverSheets.CoverSheetController.CreateCoverSheetDocument(caseDescriptor, out cancel, out doc, out coverDoc);

                // A cancel from the cover-sheet step ends quietly, while a null doc path counts as
                // a failure.
                if (cancel)
                {
                    return;
                }

                if (doc == null)
                {
                    CMS.Business.Util.CMSLogger.Logger.Error("Cover sheet doc info is null");
                    ShowErrorMessage();
                    return;
                }

                IInfo description = null;
                int id = -1;

                // The record that supplies the tags is found by trying the case first. If the info
                // ID resolves to a case descriptor, that case record is used. Otherwise the info
                // ID is looked up as a client.
                CMS.Business.DataDriven.ICaseInfoDescriptor caseInfoDesc = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseDescriptorById(documentInfo.InfoID);

                if (caseInfoDesc != null)
                {
                    description = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseByCaseID(caseInfoDesc.ID) as Business.DataDriven.Case.IDataDrivenCaseInfo;
                    id = caseInfoDesc.ClientId;
                }

                if (description == null)
                { // We are not attached to a case!
                    description = CMS.Business.Client.ClientMgmtSessionSingleton.Session.GetClientByID(documentInfo.InfoID);
                    id = description.ID;
                }

                CoverSheets.CoverSheetController.ReplaceCoverSheetTags(doc, documentInfo, description);

                // The original document is downloaded to a local path. An empty path, or a path
                // with no file behind it, ends the flow with the warning.
                string filePath = Doc.Controller.DocumentController.DownloadDocument(documentInfo, null);
                if (string.IsNullOrEmpty(filePath) || !FileSystemLayer.FileExists(filePath))
                {
                    CMS.Business.Util.CMSLogger.Logger.Error("Failed to download latest version of document");
                    ShowErrorMessage();
                    return;
                }

                // The filled cover sheet becomes the base document. The builder moves to its end,
                // inserts a page break and appends the downloaded file, so the cover sheet is page
                // one and the original follows. The combined result is saved to the temp .doc
                // path.
                document = new Aspose.Words.Document(doc);

                Business.Booklet.IBundleBuilder builder = new Business.Brief.WordBundleBuilder(document);
                (builder as Business.Brief.WordBundleBuilder).MoveToDocumentEnd();
                builder.InsertBreak(Business.Booklet.DocBreakType.Page);
                builder.AddDocument(filePath, System.IO.Path.GetFileName(filePath));
                builder.Save(tempFilePath);

                CMS.Business.Util.CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFilePath + "'");


                // For example, a document named Report.docx becomes "Report - Emailed.pdf" in the
                // temp folder, and the import below uses the same name.
                string fileName = System.IO.Path.GetFileNameWithoutExtension(documentInfo.Name) + " - Emailed.pdf";
                pdfPath = CMS.Business.Doc.FileSystemLayer.CombinePaths(CMS.Business.Doc.FileSystemLayer.GetTempPath(), fileName);

                bool success = CMS.Utility.Aspose.AsposePdfHelper.Instance.GeneratePDFFromFile(tempFilePath, pdfPath);
                CMS.Business.Util.CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + pdfPath + "'");

                if (!success)
                {
                    CMS.Business.Util.CMSLogger.Logger.Error("Failed to generate PDF");
                    ShowErrorMessage();
                    return;
                }

                // A null result from ImportLinked means the PDF was not stored, so the
                // notification and the email are skipped.
                IDocumentInfo coverSheetDoc = Doc.Controller.DocumentController.ImportLinked(documentInfo, fileName, pdfPath, null);
                if (coverSheetDoc == null)
                {
                    CMS.Business.Util.CMSLogger.Logger.Error("Failed to save new document to server");
                    ShowErrorMessage();
                    return;
                }

                // The create notification is raised before emailing, so other views learn of the
                // new document even if the email step throws.
                Notification.EventSinkResponse.Instance.Respond(new Ui.Notification.LocalObjectEventArgs(Business.Notification.NotificationClass.DOCUMENT, Business.Notification.NotificationType.CREATE, coverSheetDoc));


                List<Business.Doc.IDocumentInfo> docs = new List<Business.Doc.IDocumentInfo>();
                docs.Add(coverSheetDoc);
                // The email uses the imported server copy rather than the local PDF, which the
                // finally block deletes after this call returns.
                Ui.Controller.EmailController.Instance.EmailDocuments(ArchiveHelper.GetDocumentContainerDescriptor(documentInfo.InfoID), docs, String.Empty, false, "");

            }
            catch (CMS.Business.Exceptions.UserCancelledException)
            {
                // A user cancellation thrown anywhere in the flow ends quietly, with no log entry
                // and no message.
                return;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and reported with the same warning used by the
                // explicit failure checks.
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                ShowErrorMessage();
                return;
            }
            finally
            {
                // TryDeleteIfExists is used because either temp file may never have been written.
                // pdfPath is still empty if the flow stopped early.
                CMS.Business.Doc.FileSystemLayer.TryDeleteIfExists(tempFilePath);
                CMS.Business.Doc.FileSystemLayer.TryDeleteIfExists(pdfPath);
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Every failure branch calls this, so the user sees one warning text whichever step
        /// failed, and the details go only to the log.
        /// </summary>
        private void ShowErrorMessage()
        {
            MessageBox.Show("Failed to construct the PDF with coversheet at this time.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }



    }
}
