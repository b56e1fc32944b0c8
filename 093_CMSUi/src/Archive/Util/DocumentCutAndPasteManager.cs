/*
 * Keeps one shared clipboard of documents for cut, copy and paste, and pastes them either into a
 * folder or beneath a parent document. Cut and Copy fill the shared document list and the cut
 * flag, and clear any folder waiting in FolderCutAndPasteManager. Paste branches on the cut flag
 * to PasteCut or PasteCopy. These check the documents' shared info id, where -1 means they span
 * more than one client or case, then start an STA thread on ExplorerDocumentAction and show a
 * modal ProgressWindow that is handed to that thread. Every Paste ends in Clear, so a stored set
 * is pasted at most once whatever the outcome.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Ui.Util;
using System.Threading;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Business.Case;
using CMS.Ui.Doc.Controller;
using CMS.Config;
using CMS.Ui.Desktop;
using CMS.Ui.Doc.Folder;
using CMS.Business.Security.Shared;

namespace CMS.Ui.Archive.Util
{
    /// <summary>
    /// Reached through Instance only; documents is null when nothing is stored, and cut says
    /// whether the stored set is moved or duplicated.
    /// </summary>
    public class DocumentCutAndPasteManager
    {
        /// <summary>
        /// Returns true if the stored documents match all the specified documents
        /// </summary>
        /// <param name="checkDocuments"></param>
        /// <returns></returns>
        public bool ContainsAll(List<IDocumentInfo> checkDocuments)
        {
            //if documents list is empty or checkDocuments is null or empty, return false
            if (documents == null || documents.Count == 0 || checkDocuments == null || checkDocuments.Count == 0 || (documents.Count != checkDocuments.Count))
            {
                // The lists must have equal counts, and documents are matched by ID alone. With
                // stored IDs {1,1} and checked IDs {1,2}, the counts agree and every stored ID is
                // found, so the result is true.
                return false;
            }
            else
            {
                // Each stored document must find at least one checked document with the same ID; a
                // single miss returns false at once.
                foreach (IDocumentInfo info in documents)
                {
                    bool exists = false;
                    foreach (IDocumentInfo docInfo in checkDocuments)
                    {
                        if (docInfo.ID == info.ID)
                        {
                            exists = true;
                            break;
                        }
                    }

                    if (!exists)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Determines whether a paste into <paramref name="folderInfo"/> can be performed.
        /// If the current action is 'cut', a check will be done for attempted pastes into different case or client archives
        /// </summary>
        /// <param name="folderInfo"></param>
        /// <returns></returns>
        public bool CanPaste(InfoFolder folderInfo)
        {
            IDataDrivenModel model = DDMdlCache.Instance.GetModel("oe.doc");
            bool hasDeletePermission = RoleController.Instance.HasPermission(model.ModelName, new[] { "DELETE" }, Authentication.Instance.LoggedOnUser.ID);
            // The short circuit means UniqueInfoId only sees a non-null, non-empty list. If the
            // target folder's descriptor ID differs from the documents' shared id, the paste
            // crosses archives; a -1 id also lands here. A cut then needs DELETE permission on the
            // oe.doc model, while a copy is always allowed.
            if (HasPaste && folderInfo.InfoDescriptor.ID != ExplorerDocumentAction.Instance.UniqueInfoId(documents))
            {
                return hasDeletePermission || !cut;
            }
            else
            {
                // For a paste within the same archive, or with nothing stored, the answer is just
                // whether documents are held.
                return HasPaste;
            }
        }
        /// <summary>
        /// Stores the documents to be cut for pasting onto a specified folder
        /// </summary>
        /// <param name="documents"></param>
        public void Cut(List<IDocumentInfo> documents)
        {
            // The new list replaces any earlier set. Shortcuts are always kept, while plain
            // documents are skipped with a message unless both checks below pass.
            this.documents = new List<IDocumentInfo>();
            foreach (IDocumentInfo d in documents)
            {
                //If document not a shortcut,ie a normal document then it must sit in the master site and not in a pending archive,
                //and for cutting it must be checked out by the user to ensure no one else is using it
                //Otherwise it should be ignored
                if (!(d is IDocumentShortcutInfo))
                {
                    // A non-zero MasterSite marks a document not yet in the master archive, so it
                    // is left out of the cut.
                    if (d.MasterSite != 0)
                    {
                        MessageBox.Show(string.Format("Unable to copy document '{0}' as it has not yet been transferred to the master document archive. Please try again shortly.", d.Name),
                            DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        continue;
                    }
                    // Only documents owned by the logged-on user, that is checked out by them, may
                    // be moved; the rest are skipped.
                    if (d.Owner != Authentication.Instance.LoggedOnUser.ID)
                    {
                        string message =
                            $"You must check out the document '{d.Name}' before moving it";
                        MessageBox.Show(message, DomainManager.Instance.Domain,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        continue;
                    }
                }

                this.documents.Add(d);
            }

            // Clearing the folder clipboard means the later paste acts on these documents and not
            // on a stored folder.
            FolderCutAndPasteManager.Instance.Clear();

            // The flag is set even if every document was skipped; HasPaste is then false because
            // the list is empty.
            cut = true;
        }

        /// <summary>
        /// Stores the documents to be copied for pasting onto a specified folder
        /// </summary>
        /// <param name="documents"></param>
        public void Copy(List<IDocumentInfo> documents)
        {
            // A plain copy fills only this manager's list and leaves the Windows clipboard alone.
            Copy(documents, false);
        }

        public void Copy(List<IDocumentInfo> docToCopy, bool download)
        {
            documents = new List<IDocumentInfo>();
            cut = false;
            if (docToCopy == null || docToCopy.Count == 0) return;


            try
            {
                // The cursor is reset in finally, because downloads can take a while and can
                // throw.
                Cursor.Current = Cursors.WaitCursor;
                StringCollection fileToCopy = new StringCollection();
                foreach (IDocumentInfo d in docToCopy)
                {
                    if (d is IDocumentShortcutInfo)
                    {
                    }
                    //If document is not a shortcut, ie. a normal document then it must sit in the master site and not in a pending archive
                    //and for copying the latest revision must be there which means the transfer both the metadata and the content to the archive must have been completed.
                    else if (d.MasterSite != 0)
                    {
                        MessageBox.Show($"Unable to copy document '{d.Name}' as it has not yet been transferred to the master document archive. Please try again shortly.",
                            DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        continue;
                    }

                    // Also download the content to dump to the clipboard.
                    if (!(d is IDocumentShortcutInfo) & download)
                    {
                        // The returned temporary file path is gathered for the Windows file-drop
                        // clipboard.
                        string tempName = DocumentController.DownloadDocument(d, null);
                        fileToCopy.Add(tempName);
                    }


                    // Each document reaches this point only after its download, if any, has
                    // succeeded. An exception therefore leaves the list holding the documents
                    // processed before it.
                    documents.Add(d);

                }

                FolderCutAndPasteManager.Instance.Clear();
                // SetFileDropList throws an ArgumentException on an empty collection, for example
                // when only shortcuts are copied with download. The general catch below then logs
                // it, and the list already built is kept.
                if (download)
                    Clipboard.SetFileDropList(fileToCopy);
            }
            catch (UserCancelledException) { }
            catch (System.Exception exception)
            {
                // Errors are only logged. A cancelled download is swallowed silently by the catch
                // above. In both cases the documents added so far stay stored, and the folder
                // clipboard is not cleared.
                CMSLogger.Logger.Error(exception);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Performs the paste into the specified folder
        /// </summary>
        /// <param name="folderInfo"></param>
        public void Paste(IFolderInfo folderInfo)
        {
            try
            {
                // Any exception from either branch is logged here rather than shown.
                bool done = cut ? PasteCut(folderInfo) : PasteCopy(folderInfo);
            }
            catch (System.Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
            finally
            {
                // Clear runs even after a refusal, a failure or a declined prompt, so the user
                // must cut or copy again before retrying.
                Clear();
            }
        }

        /// <summary>
        /// Performs the paste of documents as children of the specified document
        /// </summary>
        /// <param name="documentInfo"></param>
        public void Paste(IDocumentInfo documentInfo)
        {
            try
            {
                // For every stored document, all its child documents are fetched. A target among
                // them would put a parent beneath its own child.
                foreach (IDocumentInfo info in documents)
                {
                    List<IDocumentInfo> childDocuments = BusinessAdapter.Instance.Document.GetChildDocuments(info.ID,true);

                    List<int> childIds = new List<int>();
                    foreach (IDocumentInfo child in childDocuments)
                    {
                        childIds.Add(child.ID);
                    }

                    if (childIds.Contains(documentInfo.ID))
                    {
                        MessageBox.Show("You may not paste a parent document onto one of its child documents", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // The return still runs the finally block, so the stored set is cleared
                        // with nothing pasted.
                        return;
                    }
                }

                // The target's self-check happens inside PasteCut or PasteCopy, not here.
                bool done = cut ? PasteCut(documentInfo) : PasteCopy(documentInfo);
            }
            catch (System.Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
            finally
            {
                Clear();
            }
        }

        /// <summary>
        /// Clears the cut documents and caches
        /// </summary>
        public void Clear()
        {
            // Setting documents to null, not empty, also makes Documents return null to callers.
            documents = null;
            cut = false;
            DesktopMdiParent.Instance.ClearOptions();
        }

        /// <summary>
        /// Carries out the cut operation, pasting the documents into the specified folder
        /// </summary>
        /// <param name="folderInfo"></param>
        /// <returns></returns>
        private bool PasteCut(IFolderInfo folderInfo)
        {
            // An empty list, as left by a Cut that skipped every document, counts as success and
            // shows no UI.
            if (documents.Count == 0)
            {
                return true;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                ProgressWindow progressWindow = new ProgressWindow();
                // The progress window is labelled with the case descriptor for the documents'
                // shared info id.
                progressWindow.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(ExplorerDocumentAction.Instance.UniqueInfoId(documents));
                IDataDrivenModel model = DDMdlCache.Instance.GetModel("oe.doc");
                bool hasDeletePermission = RoleController.Instance.HasPermission(model.ModelName,new []{"DELETE"}, Authentication.Instance.LoggedOnUser.ID);
                int unitinfoId = ExplorerDocumentAction.Instance.UniqueInfoId(documents);
                int infoIdForPasteFolder = BusinessAdapter.Instance.DocumentFolder.GetInfoIdForFolder(folderInfo.ID);
                // Mixed sources are refused with a message; this check applies to cuts and to
                // copies.
                if (unitinfoId == -1)
                {
                    MessageBox.Show("It is not possible to cut-and-paste documents from multiple client(s) and/or case(s) at once.",
                                        DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                if (infoIdForPasteFolder == -1)
                {
                    // An unknown target info id is thrown so the catch below logs it and shows the
                    // general failure message.
                    throw new CMSException("Invalid uniqueInfoId or infoIdForPasteFolder");
                }
                // A move into another archive needs DELETE permission and then a Yes from the
                // user.
                if (infoIdForPasteFolder != unitinfoId)
                {
                    if (!hasDeletePermission)
                    {
                        MessageBox.Show("You do not have permission to move document(s) between archives", DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    DialogResult result = MessageBox.Show("Are you sure you want to Paste the document(s) into an entirely different archive?",
                                                          DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.No)
                    {
                        // Declining counts as handled rather than failed, and the caller clears
                        // the clipboard either way.
                        return true;
                    }
                }

                int userId = Authentication.Instance.LoggedOnUser.ID;
                foreach (IDocumentInfo info in documents)
                {
                    // everything is fine to shortcut.
                    if (info is IDocumentShortcutInfo) continue;
                    // Ownership is checked again at paste time, because the documents are stored
                    // from Cut until Paste. Shortcuts are exempt, as they are in Cut.
                    if (userId != info.Owner)
                    {
                        MessageBox.Show("You do not have all documents checked out.",
                                        DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }

                progressWindow.Text = "Calculating paste changes...";
                // The slot order is the contract with PasteCutDocuments: window, documents, target
                // folder, target info id, parent document. The last slot is null for a folder
                // paste. PasteCopyDocuments expects the info id and folder the other way round.
                object[] parameter = new object[] { progressWindow, documents, folderInfo, infoIdForPasteFolder, null };

                Thread pasteThread = new Thread(ExplorerDocumentAction.Instance.PasteCutDocuments);
                pasteThread.SetApartmentState(ApartmentState.STA);
                pasteThread.Start(parameter);
                // ShowDialog keeps the UI thread in a modal loop while the worker thread runs.
                // True is returned without consulting UserCanceled, unlike PasteCopy.
                progressWindow.ShowDialog();

                return true;
            }
            catch (System.Exception exception)
            {
                CMSLogger.Logger.Error(exception);

                // The cursor is reset before the error box so the box does not appear under a wait
                // cursor; finally resets it again.
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Paste the document(s).", DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Carries out the cut operation, pasting the documents as children of the specified document
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <returns></returns>
        private bool PasteCut(IDocumentInfo documentInfo)
        {
            if (documents.Count == 0)
            {
                return true;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                ProgressWindow progressWindow = new ProgressWindow();
                // Here the target info id is the parent document's InfoID, and the parent's folder
                // is looked up to pass along as the target folder.
                int unitinfoId = ExplorerDocumentAction.Instance.UniqueInfoId(documents);
                progressWindow.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(unitinfoId);
                IDataDrivenModel model = DDMdlCache.Instance.GetModel("oe.doc");
                bool hasDeletePermission = RoleController.Instance.HasPermission(model.ModelName, new[] { "DELETE" }, Authentication.Instance.LoggedOnUser.ID);
                IFolderInfo documentInfoFolder = BusinessAdapter.Instance.DocumentFolder.GetFolder(documentInfo.FolderID);
                if (unitinfoId == -1)
                {
                    MessageBox.Show("It is not possible to cut-and-paste documents from multiple client(s) and/or case(s) at once.",
                                        DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                if (documentInfo.InfoID == -1)
                {
                    throw new CMSException("Invalid uniqueInfoId or infoIdForPasteFolder");
                }
                if (documentInfo.InfoID != unitinfoId)
                {
                    if (!hasDeletePermission)
                    {
                        MessageBox.Show("You do not have permission to move document(s) between archives", DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    DialogResult result = MessageBox.Show("Are you sure you want to Paste the document(s) into an entirely different archive?",
                                                          DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.No)
                    {
                        return true;
                    }
                }

                int userId = Authentication.Instance.LoggedOnUser.ID;
                foreach (IDocumentInfo info in documents)
                {
                    // everything is fine to shortcut.
                    if (info is IDocumentShortcutInfo) continue;
                    if (userId != info.Owner)
                    {
                        MessageBox.Show("You do not have all documents checked out.",
                                        DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    // The self-paste test sits after the shortcut skip and the owner test. A
                    // shortcut pasted onto itself is therefore not caught here, and ownership
                    // failures are reported first.
                    if (documentInfo.ID == info.ID)
                    {
                        MessageBox.Show("You cannot paste a document onto itself.",
                            DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }

                progressWindow.Text = "Calculating paste changes...";
                // The parent document fills the last slot, so PasteCutDocuments receives the
                // parent's folder together with the parent itself.
                object[] parameter = new object[] { progressWindow, documents, documentInfoFolder, documentInfo.InfoID, documentInfo };

                Thread pasteThread = new Thread(ExplorerDocumentAction.Instance.PasteCutDocuments);
                pasteThread.SetApartmentState(ApartmentState.STA);
                pasteThread.Start(parameter);
                progressWindow.ShowDialog();

                return true;
            }
            catch (System.Exception exception)
            {
                CMSLogger.Logger.Error(exception);

                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Paste the document(s).", DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Carries out the copy operation, pasting the documents into the specified folder
        /// </summary>
        /// <param name="folderInfo"></param>
        /// <returns></returns>
        private bool PasteCopy(IFolderInfo folderInfo)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ProgressWindow progressWindow = new ProgressWindow();

                // There is no empty-list shortcut here, unlike PasteCut, so an empty list still
                // reaches UniqueInfoId.
                int unitinfoId = ExplorerDocumentAction.Instance.UniqueInfoId(documents);
                progressWindow.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(unitinfoId);

                int infoIdForPasteFolder = BusinessAdapter.Instance.DocumentFolder.GetInfoIdForFolder(folderInfo.ID);
                if (unitinfoId == -1)
                {
                    MessageBox.Show("It is not possible to copy documents from multiple client(s) and/or case(s) at once.",
                                        DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                if (infoIdForPasteFolder == -1)
                {
                    throw new CMSException("Invalid uniqueInfoId or infoIdForPasteFolder");
                }

                progressWindow.Text = "Paste";
                // For copies, the info id comes before the folder in the slot order, unlike the
                // cut parameter array.
                object[] parameter = new object[] { progressWindow, documents, infoIdForPasteFolder, folderInfo, null };

                Thread pasteThread = new Thread(ExplorerDocumentAction.Instance.PasteCopyDocuments);
                pasteThread.SetApartmentState(ApartmentState.STA);
                pasteThread.Start(parameter);
                progressWindow.ShowDialog();

                // A cancelled copy reports false and skips opening any copies.
                if (progressWindow.UserCanceled)
                {
                    return false;
                }

                // Slot 1 is read back after the worker thread finishes, so the copy result is
                // taken from whatever the worker left there. In this overload it is cast to
                // List<IDataDrivenInfo>.
                List<IDataDrivenInfo> documentInfos = parameter[1] as List<IDataDrivenInfo>;
                List<IDocumentInfo> newDocumentInfos = new List<IDocumentInfo>();
                foreach (IDataDrivenInfo info in documentInfos)
                {
                    // Entries that are not IDocumentInfo become null in the new list.
                    newDocumentInfos.Add(info as IDocumentInfo);
                }

                if (newDocumentInfos == null || newDocumentInfos.Count == 0)
                {
                    return true;
                }

                // openDocuments comes from the cms.document.action.open setting (default false) or
                // the OpenDocuments property. When set, the new copies are opened on a second STA
                // thread behind a second modal window.
                if (openDocuments)
                {
                    progressWindow = new ProgressWindow();
                    progressWindow.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(unitinfoId);
                    progressWindow.Text = "Open";
                    parameter = new object[] { progressWindow, newDocumentInfos };

                    Thread openDocumentsThread = new Thread(ExplorerDocumentAction.Instance.OpenDocuments);
                    openDocumentsThread.SetApartmentState(ApartmentState.STA);
                    openDocumentsThread.Start(parameter);
                    progressWindow.ShowDialog();
                }

                return true;
            }
            catch (System.Exception exception)
            {
                CMSLogger.Logger.Error(exception);

                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Paste the document(s).", DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Carries out the copy operation, pasting the documents as children of the specified document
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <returns></returns>
        private bool PasteCopy(IDocumentInfo documentInfo)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The copies go into the parent document's folder, and the parent is passed as the
                // last slot.
                IFolderInfo documentInfoFolder = BusinessAdapter.Instance.DocumentFolder.GetFolder(documentInfo.FolderID);
                ProgressWindow progressWindow = new ProgressWindow();

                int unitinfoId = ExplorerDocumentAction.Instance.UniqueInfoId(documents);
                progressWindow.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(unitinfoId);

                // Unlike PasteCut, this self-check covers shortcuts too. No cross-archive or
                // mixed-source check is made for copies under a document.
                foreach (IDocumentInfo info in documents)
                {
                    if (documentInfo.ID == info.ID)
                    {
                        MessageBox.Show("You cannot paste a document onto itself.", DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }

                progressWindow.Text = "Paste";
                object[] parameter = new object[] { progressWindow, documents, documentInfo.InfoID, documentInfoFolder, documentInfo };

                Thread pasteThread = new Thread(ExplorerDocumentAction.Instance.PasteCopyDocuments);
                pasteThread.SetApartmentState(ApartmentState.STA);
                pasteThread.Start(parameter);
                progressWindow.ShowDialog();

                if (progressWindow.UserCanceled)
                {
                    return false;
                }

                List<IDocumentInfo> documentInfos = parameter[1] as List<IDocumentInfo>;
                if (documentInfos == null || documentInfos.Count == 0)
                {
                    return true;
                }

                if (openDocuments)
                {
                    progressWindow = new ProgressWindow();
                    // The shared info id is computed again from the stored documents for the
                    // second window's case descriptor.
                    progressWindow.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(ExplorerDocumentAction.Instance.UniqueInfoId(documents));
                    progressWindow.Text = "Open";
                    parameter = new object[] { progressWindow, parameter[1] };

                    Thread openDocumentsThread = new Thread(ExplorerDocumentAction.Instance.OpenDocuments);
                    openDocumentsThread.SetApartmentState(ApartmentState.STA);
                    openDocumentsThread.Start(parameter);
                    progressWindow.ShowDialog();
                }

                return true;
            }
            catch (System.Exception exception)
            {
                CMSLogger.Logger.Error(exception);

                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Paste the document(s).", DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Created eagerly when the type is first used, so every caller shares the same stored
        /// documents.
        /// </summary>
        private static DocumentCutAndPasteManager instance = new DocumentCutAndPasteManager();
        private bool cut = false;
        private List<IDocumentInfo> documents = null;
        /// <summary>
        /// Read once, when the single instance is built; later changes reach the manager only
        /// through OpenDocuments.
        /// </summary>
        private bool openDocuments = CMSConfigurationSettings.GetConfigBoolean("cms.document.action.open", false);

        /// <summary>
        /// Private constructor to enforce one instance.
        /// </summary>
        DocumentCutAndPasteManager()
        {
        }

        /// <summary>
        /// Gets the documents that have been cut for pasting.
        /// </summary>
        public List<IDocumentInfo> Documents
        {
            get
            {
                // The stored list itself is returned, so a caller that changes it changes what
                // will be pasted.
                return documents;
            }
        }

        /// <summary>
        /// Gets the singlton instance of the DocumentCutAndPasteManager.
        /// </summary>
        public static DocumentCutAndPasteManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Gets or sets whether to open pasted documents.
        /// </summary>
        public bool OpenDocuments
        {
            get
            {
                return openDocuments;
            }
            set
            {
                openDocuments = value;
            }
        }

        /// <summary>
        /// Gets whether a paste in possible.
        /// </summary>
        public bool HasPaste
        {
            get
            {
                // An empty list counts as nothing to paste, as does null.
                return (documents != null && documents.Count > 0);
            }
        }
    }
}
