/*
 * Lets the user pick one destination folder for a workflow activity's source object, scan a fixed
 * or open-ended number of documents, and import them into that folder. Invoke first turns a
 * document descriptor into the descriptor of its container, so the folder dialog has a folderized
 * object to browse, then loops over scan dialogs collecting the scanned file paths. The import
 * runs on a separate STA thread that receives the folder, a progress window, the paths and an
 * output list, while the modal progress window blocks Invoke. The filled list becomes the
 * request's Result and the scanned files are then deleted. GetDocuments resolves a descriptor into
 * documents through a direct lookup or a selection form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Threading;

using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Controls.Archive.Util;
using CMS.Ui.Workflow.Editors.Forms;
using CMS.Ui.Archive;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Util;

using Taldaren = CMS.Ui; // Work around for ambiguosity with the TALDAREN.Business namespace not being imported for this document.

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class DocumentScanActivityRequestInvoker : IActivityRequestInvoker
    {
        #region Fields

        /// <summary>
        /// Holds the typed request for the current Invoke call so the helper can set Result and
        /// read the source object's name; it is replaced on every call.
        /// </summary>
        DocumentScanActivityRequestInfo requestInfo = null;

        #endregion

        #region Constructors

        public DocumentScanActivityRequestInvoker() { }

        #endregion

        #region Methods

        #region IActivityRequestInvoker implementation

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            // The as-cast yields null when the caller passes some other request type.
            this.requestInfo = requestInfo as DocumentScanActivityRequestInfo;
            if (requestInfo == null)
            {
                return false;
            }

            // Folderize the passed object.
            IDDInfoDescriptor infoDes = this.requestInfo.SourceObject;
            // A single document is replaced by the descriptor of the container that holds it,
            // found through its InfoID; any other descriptor is used as it stands.
            if (infoDes is IDocumentInfoDescriptor)
            {
                IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(infoDes.ID);
                if (doc == null)
                {
                    return false;
                }

                // Fold the passed document.
                infoDes = ArchiveHelper.GetDocumentContainerDescriptor(doc.InfoID);
            }

            // Check folderization was successful.
            if (infoDes == null)
            {
                return false;
            }

            // Select destination folders.
            FolderSelectForm fsf = new FolderSelectForm();
            fsf.StartPosition = FormStartPosition.CenterParent;
            fsf.InfoDes = infoDes;
            fsf.MultiSelect = false;
            fsf.Mandatory = this.requestInfo.Mandatory;
            fsf.Text = string.Format("{0} - Select Scan Location", DomainManager.Instance.Domain);
            // Cancelling the folder dialog fails the request, and so does confirming with no
            // folder when a folder is mandatory.
            if ((fsf.ShowDialog() != DialogResult.OK) || (this.requestInfo.Mandatory && (fsf.Folders.Count == 0)))
            {
                return false;
            }

            // Check if user would like to import nothing.
            if (!this.requestInfo.Mandatory && (fsf.Folders.Count == 0))
            {
                this.requestInfo.Result = new List<IDocumentInfo>();
                return true;
            }

            // Extract destination folder.
            IFolderInfo fi = fsf.Folders[0];
            InfoFolder infold = new InfoFolder(this.requestInfo.SourceObject, fi);

            try
            {
                // Get files to import.
                List<string> paths = new List<string>();
                // A Count of zero means open-ended scanning: each round shows a scan dialog
                // numbered from 1 and then asks whether to scan another; cancelling a scan or
                // answering anything but Yes ends the loop.
                if (this.requestInfo.Count == 0) // Open ended scanning.
                {
                    while (true)
                    {
                        ScanDocumentImportDialog sdi = new ScanDocumentImportDialog();
                        sdi.StartPosition = FormStartPosition.CenterParent;
                        sdi.Text = string.Format("{0} - Create Scan {1}", DomainManager.Instance.Domain, paths.Count + 1);
                        if (sdi.ShowDialog() == DialogResult.Cancel)
                        {
                            break;
                        }
                        paths.Add(sdi.ScannedDocument);
                        if (MessageBox.Show("Would you like to scan another document?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        {
                            break;
                        }
                    }
                }
                else // Limited number of pages to scan.
                {
                    // A positive Count shows up to that many numbered scan dialogs, for example
                    // "Create Scan 2 of 3"; a cancel stops early.
                    for (int i = 0; i < this.requestInfo.Count; i++)
                    {
                        ScanDocumentImportDialog sdi = new ScanDocumentImportDialog();
                        sdi.StartPosition = FormStartPosition.CenterParent;
                        sdi.Text = string.Format("{0} - Create Scan {1} of {2}", DomainManager.Instance.Domain, i + 1, this.requestInfo.Count);
                        if (sdi.ShowDialog() == DialogResult.Cancel)
                        {
                            break;
                        }
                        paths.Add(sdi.ScannedDocument);
                    }
                }
                // With a fixed Count, any shortfall, such as 2 scans out of 3, fails the request
                // with an empty list and imports nothing; open-ended scanning accepts any number,
                // including none.
                if ((this.requestInfo.Count != 0) && (paths.Count != this.requestInfo.Count))
                {
                    this.requestInfo.Result = new List<IDocumentInfo>();
                    return false;
                }

                // Execute import.
                Cursor.Current = Cursors.WaitCursor;
                ProgressWindow progress = new ProgressWindow();
                progress.Text = "Importing Scans";
                List<IDocumentInfo> addedDocs = new List<IDocumentInfo>();
                // The import method gets its arguments as one object array in this order: folder,
                // progress window, paths, output list, and it fills addedDocs in place.
                object[] parameters = new object[4] { fi, progress, paths.ToArray(), addedDocs };

                Thread scanThread = new Thread(ExplorerFolderAction.Instance.ImportDocuments);
                // The apartment state must be set before Start.
                scanThread.SetApartmentState(ApartmentState.STA);
                scanThread.Start(parameters);
                // ShowDialog blocks the UI thread here while the import thread runs, so addedDocs
                // is read only after the progress window closes.
                progress.ShowDialog();

                this.requestInfo.Result = addedDocs;

                // Clean up the scanned documents.
                foreach (string path in paths)
                {
                    if (FileSystemLayer.FileExists(path))
                    {
                        try
                        {
                            File.SetAttributes(path, FileAttributes.Normal);
                            FileSystemLayer.DeleteIfExists(path);
                        }
                        catch (Exception) { }
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Import the Scan(s).", DomainManager.Instance.Domain + " - Import Scan", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                this.requestInfo.Result = new List<IDocumentInfo>();
                return false;
            }
            finally
            {
                // Restores the cursor on every exit from the try block, including the early return
                // on a scan shortfall.
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion

        #region Helper private methods

        /// <summary>
        /// A document descriptor is looked up directly and appended; if that document is gone, the
        /// user is told, Result is set to false and true is returned with the list unchanged. Any
        /// other descriptor opens a document selection form whose chosen list replaces the caller's
        /// list through ref; cancelling the form sets Result to false and returns false.
        /// </summary>
        private bool GetDocuments(IDDInfoDescriptor infoDes,
            ref List<IDocumentInfo> documents)
        {
            if (infoDes is IDocumentInfoDescriptor)
            {
                IDocumentInfo document = BusinessAdapter.Instance.Document.GetDocument(infoDes.ID);
                if (document == null)
                {
                    MessageBox.Show(string.Format("The document '{0}' no longer seems to be present within the system.", requestInfo.SourceObject.Name), string.Format("{0} - {1}", DomainManager.Instance.Domain, requestInfo.Name), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    requestInfo.Result = false;
                    return true;
                }

                documents.Add(document);
                return true;
            }

            DocumentSelectForm dsf = new DocumentSelectForm();
            dsf.InfoDes = infoDes;
            dsf.StartPosition = FormStartPosition.CenterScreen;
            if (dsf.ShowDialog() != DialogResult.OK)
            {
                requestInfo.Result = false;
                return false;
            }

            documents = dsf.Documents;
            return true;
        }

        #endregion

        #endregion
    }
}
