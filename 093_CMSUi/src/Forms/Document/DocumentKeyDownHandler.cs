/*
 * Turns key presses in the document explorer into document actions. Ctrl+Alt keys give
 * diagnostics, Ctrl keys give clipboard, shortcut, print, check-out, check-in and delete, and
 * plain keys give menu, open, rename and clearing. Handle is the single entry point: it stops
 * early for a locked-down descriptor or an empty selection, then branches on the modifiers and the
 * Windows virtual key code. Most actions first ask LoggedInUserHasPermissionTo. Print, check-out,
 * check-in and delete pass an object array holding a ProgressWindow and the documents to a new STA
 * thread, then show the window modally on the calling thread until it closes.
 */
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Audit;
using CMS.Business.Doc.Folder;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Domain;
using CMS.Business.InternalEmail;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Archive.Util;
using CMS.Ui.Archive.Version;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace CMS.Ui.Forms.Document
{
    /// <summary>
    /// Holds no state of its own; every decision comes from the arguments of Handle and from
    /// singletons such as Authentication, RoleController and the document and folder sessions.
    /// </summary>
    public class DocumentKeyDownHandler
    {
        /// <summary>
        /// Wraps each document with the descriptor into an InfoDocument and asks the explorer menu
        /// command rules whether the logged-on user may perform the action on the whole set,
        /// passing null as the third argument. Used before shortcut, copy, cut, paste, check-out,
        /// check-in, delete and rename.
        /// </summary>
        private bool LoggedInUserHasPermissionTo(List<IDocumentInfo> documents, IDDInfoDescriptor infoDes, SecurityContextManager.SecurityAction action)
        {
            List<InfoDocument> docs = new List<InfoDocument>();
            foreach (IDocumentInfo document in documents)
            {
                docs.Add(new InfoDocument(infoDes, document));
            }

            return ExplorerDocumentMenuCommand.IsSupported(action, Authentication.Instance.LoggedOnUser, null, docs);
        }

        private void AsynchCascadingCheckinDocuments(object threadState)
        {
            object[] o = (object[])threadState;
            IProgressCallback cb = o[0] as IProgressCallback;
            List<IDocumentInfo> documents = o[1] as List<IDocumentInfo>;
            string versionNumber = o[2] as string;
            string versionComment = o[3] as string;

            ExplorerDocumentAction.Instance.CascadingCheckinDocumentsAction(cb, documents, versionNumber, versionComment);
        }

        /// <summary>
        /// Thread entry for a cascading check-out, fed the two-slot array built in the Ctrl+O
        /// branch.
        /// </summary>
        private void AsynchCascadingCheckoutDocuments(object threadState)
        {
            // We're expecting an array with two properties in it. The IProgressCallback and a list of documents.
            var arguments = threadState as object[];

            if (arguments == null || arguments.Length != 2)
            {
                CMSLogger.Logger.Warn("Invalid arguments passed to CheckoutDocuments");

                // Even with bad arguments, a callback passed in the first slot still gets End
                // called, so the side waiting on the progress display receives its closing call.
                if (arguments != null && arguments.Length > 0 && arguments[0] is IProgressCallback)
                {
                    (arguments[0] as IProgressCallback).End();
                }

                return;
            }

            var cb = arguments[0] as IProgressCallback;
            var documents = arguments[1] as List<IDocumentInfo>;

            ExplorerDocumentAction.Instance.CascadingCheckoutDocuments(cb, documents);
        }

        /// <param name="keyUp">this is invoked at the end to release the Control key</param>
        public void Handle(IDDInfoDescriptor infoDes, List<IDocumentInfo> documents, List<IFolderInfo> folders, KeyEventArgs e, Control owner, Action<KeyEventArgs> keyUp, Action Popup, Action OpenDocument)
        {
            // A locked-down descriptor ignores every shortcut; this is checked before anything
            // else.
            if (InfoSecurityLockdown.Instance.IsLockedDown(infoDes.ModelId, infoDes.ID))
                return;

            // An empty or null selection ends here, which is what makes documents[0] safe in every
            // branch below. It also means a paste into a selected folder needs at least one
            // document in the list.
            if (documents == null || documents.Count == 0)
            {
                return;
            }

            if (e.Control && e.Alt && e.KeyValue == 73) // Ctrl + Alt + I
            {
                // Lists every selected document as its ToString text and its name, one per line,
                // in an information box titled with the domain.
                StringBuilder message = new StringBuilder("Document ids...");
                message.AppendLine();

                foreach (IDocumentInfo document in documents)
                {
                    message.Append(document.ToString());
                    message.Append(" : ");
                    message.AppendLine(document.Name);
                }

                MessageBox.Show(message.ToString(), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (e.Control && e.Alt && e.KeyCode == Keys.P) // Ctrl + Alt + P
            {
                DocumentPropertiesDialog.ShowDialog(documents.ToList<IDataDrivenInfo>(), owner);
            }
            else if (e.Control && e.Alt && e.KeyValue == 69) // Ctrl + Alt + E
            {
                try
                {
                    // Opens Windows Explorer on the file path of the first document's current
                    // work-area location for the logged-on user. Any failure, including building
                    // the path, is swallowed, so the key press simply does nothing.
                    string current_workarea_path = DocPathFormatter.MakeCurrentWorkareaLocation(documents[0], Authentication.Instance.LoggedOnUser.ID);
                    Process.Start("explorer.exe", FileSystemLayer.GetFilePath(current_workarea_path));
                }
                catch (Exception) { }
            }
            else
            {
                // Ctrl+Alt+C sits outside the else-if chain. For a single document it downloads to
                // the default path and puts that path on the clipboard when the file exists.
                // Because e.Control is also set, the same key press then reaches case 67 below and
                // the documents are copied as well.
                if (documents.Count == 1 && e.Control && e.Alt && e.KeyValue == 67) // Ctrl + Alt + C
                {
                    string defaultRepPath = DocumentController.DownloadDocument(documents[0], null);
                    if (FileSystemLayer.FileExists(defaultRepPath))
                    {
                        // The second argument keeps the path on the clipboard after the
                        // application exits.
                        Clipboard.SetDataObject(defaultRepPath, true);
                    }
                }

                if (e.Control)
                {
                    switch (e.KeyValue)
                    {
                        // Ctrl+L opens add-from-library for the folder holding the first document;
                        // a folder the session cannot find ends the handler silently.
                        case 76: // Ctrl + L
                            IFolderInfo folder = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(documents[0].FolderID);
                            if (folder == null)
                            {
                                return;
                            }

                            AddFromLibraryMenuCommand cmAddFromlibrary = new AddFromLibraryMenuCommand(new InfoFolder(infoDes, folder));
                            cmAddFromlibrary.OnForceClick();
                            break;
                        case 80: // Ctrl + P
                            // Printing checks role READ on the model registered as oe.doc rather
                            // than the per-document rule. Without it the key does nothing and
                            // shows no message.
                            bool printOk = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID);

                            if (printOk)
                            {
                                ProgressWindow progressView = new ProgressWindow();
                                progressView.Text = "Printing";
                                progressView.TimesheetCase = infoDes as ICaseInfoDescriptor;

                                object[] pwObj = new[] { (object)progressView, documents };
                                // The worker runs on an STA thread while ShowDialog blocks this
                                // thread until the progress window closes. The window and the
                                // document list travel together in one object array.
                                Thread thread = new Thread(ExplorerDocumentAction.Instance.PrintDocuments);
                                thread.SetApartmentState(ApartmentState.STA);
                                thread.Start(pwObj);

                                progressView.ShowDialog();
                            }
                            break;
                        // Ctrl+S copies new shortcuts, not the documents. Each selected document,
                        // or the target of a selected shortcut, gets a fresh shortcut saved
                        // through the master session and announced as a local DOCUMENT CREATE
                        // event. Only these new shortcuts go to the cut-and-paste manager.
                        case 83: // Ctrl + S
                            bool ctrlCopy = LoggedInUserHasPermissionTo(documents, infoDes, SecurityContextManager.SecurityAction.RETRIEVE);
                            if (!ctrlCopy)
                            {
                                MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Shortcut", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            try
                            {
                                Cursor.Current = Cursors.WaitCursor;
                                List<IDocumentInfo> shortcuts = new List<IDocumentInfo>();
                                for (int i = 0; i < documents.Count; i++)
                                {
                                    // A shortcut is resolved to its target first, so a selected
                                    // shortcut S that points at document D yields a new shortcut
                                    // to D, never a shortcut to a shortcut.
                                    IDocumentInfo doc = (documents[i] is IDocumentShortcutInfo) ? DocumentMgmtSessionSingleton.MasterSession.GetDocument((documents[i] as IDocumentShortcutInfo).TargetDocumentId, null) : documents[i];

                                    IDocumentShortcutInfo shortcutToDoc = DocumentShortcutHelper.CreateNewShortcut(doc);
                                    // The object returned by the session replaces the local one,
                                    // and that returned object is what gets announced and
                                    // collected.
                                    shortcutToDoc = DocumentMgmtSessionSingleton.MasterSession.CreateShortcut(shortcutToDoc, null);
                                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, shortcutToDoc));
                                    shortcuts.Add(shortcutToDoc);
                                }

                                DocumentCutAndPasteManager.Instance.Copy(shortcuts);
                            }
                            finally
                            {
                                // The wait cursor is reset even when creating a shortcut throws.
                                Cursor.Current = Cursors.Default;
                            }
                            break;
                        case 67: // Ctrl + C
                            bool ctrlC = LoggedInUserHasPermissionTo(documents, infoDes, SecurityContextManager.SecurityAction.RETRIEVE);
                            if (!ctrlC)
                            {
                                MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Copy", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            // More than one document needs bulk export to be allowed for the
                            // descriptor; otherwise the key is ignored without a message.
                            if (documents.Count > 1 && !DocumentLibraryUtil.CanBulkExport(infoDes))
                            {
                                return;
                            }

                            DocumentCutAndPasteManager.Instance.Copy(documents);

                            // COPIED history is written only when no selected item is a shortcut.
                            // With three documents of which one is a shortcut, none of the three
                            // is logged.
                            bool containsShortcuts = documents.Exists((IDocumentInfo d) => d is IDocumentShortcutInfo);
                            if (!containsShortcuts)
                            {
                                foreach(IDocumentInfo doc in documents)
                                {
                                    DocumentMgmtSessionSingleton.MasterSession.Log(doc, DocumentHistoryInfo.Operations.COPIED, string.Empty);
                                }
                            }
                            break;
                        case 88: // Ctrl + X (CUT)
                            // Cut is allowed only when GetContextState reports NoOwner for the
                            // selection. Any other state ends the handler before the permission
                            // check and without a message.
                            if (ExplorerDocumentAction.Instance.GetContextState(documents) != ExplorerContextState.NoOwner)
                            {
                                return;
                            }

                            bool ctrlX = LoggedInUserHasPermissionTo(documents, infoDes, SecurityContextManager.SecurityAction.RETRIEVE);
                            if (!ctrlX)
                            {
                                MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Cut", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            // Same bulk-export limit as copy: two or more documents need
                            // CanBulkExport, or nothing is cut.
                            if (documents.Count > 1 && !DocumentLibraryUtil.CanBulkExport(infoDes))
                            {
                                return;
                            }

                            DocumentCutAndPasteManager.Instance.Cut(documents);
                            break;
                        case 86: // Ctrl + V (PASTE)
                            // Nothing happens unless the cut-and-paste manager holds something to
                            // paste.
                            if (!DocumentCutAndPasteManager.Instance.HasPaste)
                            {
                                return;
                            }

                            // Exactly one selected folder makes that folder the paste target, and
                            // this path makes no per-document permission check.
                            if (folders != null && folders.Count == 1)
                            {
                                DocumentCutAndPasteManager.Instance.Paste(folders[0]);
                                // Sends a synthetic ControlKey key-up through the caller's
                                // callback once the paste is done; the early returns in this case
                                // skip it.
                                keyUp(new KeyEventArgs(Keys.ControlKey));
                            }
                            else
                            {
                                bool ctrlV = LoggedInUserHasPermissionTo(documents, infoDes, SecurityContextManager.SecurityAction.RETRIEVE);
                                if (!ctrlV)
                                {
                                    MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Paste", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }

                                // If the paste set contains every selected document, the target
                                // becomes the folder of the first document; otherwise the first
                                // document itself is passed as the target.
                                if (DocumentCutAndPasteManager.Instance.ContainsAll(documents))
                                {
                                    IFolderInfo pasteFolder = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(documents[0].FolderID);
                                    if (pasteFolder == null)
                                    {
                                        return;
                                    }

                                    DocumentCutAndPasteManager.Instance.Paste(pasteFolder);
                                }
                                else
                                {
                                    DocumentCutAndPasteManager.Instance.Paste(documents[0]);
                                }

                                // We need to release the control key here...
                                keyUp(new KeyEventArgs(Keys.ControlKey));
                            }
                            break;
                        case 79: // Ctrl + O
                            try
                            {
                                bool ctrlCO = LoggedInUserHasPermissionTo(documents, infoDes, SecurityContextManager.SecurityAction.UPDATE);
                                if (!ctrlCO)
                                {
                                    MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Check Out", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }

                                // PerformCascadingCheckout gives a three-way answer: null cancels,
                                // true selects the cascading worker and false selects the plain
                                // one.
                                bool? isCascadingCheckOut = CascadingActionsRequestHelper.PerformCascadingCheckout(
                                        documents,
                                        DocumentMenuCommandsContext.EXPLORER);

                                if (isCascadingCheckOut == null)
                                {
                                    return;
                                }

                                ExplorerContextState status = ExplorerDocumentAction.Instance.GetContextState(documents);

                                // Both paths need role UPDATE on the oe.doc model. The plain path
                                // also needs the selection to be NoOwner or PartialOwner, while a
                                // cascading request passes in any state. If the condition fails,
                                // nothing happens and no message is shown.
                                if ((isCascadingCheckOut == true || status == ExplorerContextState.NoOwner || status == ExplorerContextState.PartialOwner) &&
                                    RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new List<string> { "UPDATE" },
                                                Authentication.Instance.LoggedOnUser.ID))
                                {
                                    ProgressWindow progressView = new ProgressWindow();
                                    progressView.TimesheetCase = infoDes as ICaseInfoDescriptor;
                                    progressView.Text = "Checking Out";

                                    // The two-slot array matches what
                                    // AsynchCascadingCheckoutDocuments validates.
                                    object[] pwObj = new[] { (object)progressView, documents };
                                    if (isCascadingCheckOut == true)
                                    {
                                        Thread thread = new Thread(AsynchCascadingCheckoutDocuments);
                                        thread.SetApartmentState(ApartmentState.STA);
                                        thread.Start(pwObj);
                                    }
                                    else
                                    {
                                        Thread thread = new Thread(ExplorerDocumentAction.Instance.CheckoutDocuments);
                                        thread.SetApartmentState(ApartmentState.STA);
                                        thread.Start(pwObj);
                                    }

                                    progressView.ShowDialog();
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors on this path are logged, not shown. Unlike check-in and
                                // delete, a check-out is not followed by a ControlKey release.
                                CMSLogger.Logger.Error(ex);
                            }
                            break;
                        case 73:// Ctrl + I
                            try
                            {
                                bool ctrlCI = LoggedInUserHasPermissionTo(documents, infoDes, SecurityContextManager.SecurityAction.UPDATE);
                                if (!ctrlCI)
                                {
                                    MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Check In", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }

                                // Same three-way answer as check-out. A plain (false) check-in
                                // then needs the selection to be NoOwner or PartialOwner, and
                                // unlike check-out no role check is made.
                                bool? isCascadingCheckin = CascadingActionsRequestHelper.PerformCascadingCheckin(
                                        documents,
                                        DocumentMenuCommandsContext.EXPLORER);

                                if (isCascadingCheckin == null)
                                {
                                    return;
                                }
                                ExplorerContextState status = ExplorerDocumentAction.Instance.GetContextState(documents);
                                if (isCascadingCheckin == false && status != ExplorerContextState.NoOwner && status != ExplorerContextState.PartialOwner)
                                {
                                    return;
                                }

                                ProgressWindow progressView = new ProgressWindow();
                                progressView.TimesheetCase = infoDes as ICaseInfoDescriptor;

                                // The version dialog appears only when the cms.checkin.dialog
                                // setting is true. It defaults to false, which leaves version
                                // number, comment and name as empty strings.
                                bool showVersionForm = CMSConfigurationSettings.GetConfigBoolean("cms.checkin.dialog", false);
                                string versionNumber = string.Empty;
                                string versionComment = string.Empty;
                                string documentName = string.Empty;

                                if (showVersionForm)
                                {
                                    // The dialog is seeded from the first document only, and the
                                    // status chosen there is written onto every selected document
                                    // before the worker starts.
                                    DocumentVersionForm versionForm = new DocumentVersionForm(documents[0]);
                                    versionForm.StartPosition = FormStartPosition.CenterScreen;
                                    versionForm.DocumentStatus = documents[0].Status;
                                    versionForm.Version = documents[0].VersionTag;
                                    DialogResult drResult = versionForm.ShowDialog();
                                    // Cancelling returns before any thread is started, so the
                                    // progress window created above is never shown.
                                    if (drResult == DialogResult.Cancel)
                                    {
                                        return;
                                    }

                                    versionNumber = versionForm.Version;
                                    versionComment = versionForm.Comment;
                                    documentName = versionForm.DocumentName;

                                    foreach (IDocumentInfo info in documents)
                                    {
                                        info.Status = versionForm.DocumentStatus;
                                    }
                                }

                                progressView.Text = "Checking In";
                                if (isCascadingCheckin == true)
                                {
                                    // Four slots, read back in the same order by
                                    // AsynchCascadingCheckinDocuments.
                                    object[] cascadingPwObj = new[] { (object)progressView, documents, versionNumber, versionComment };
                                    Thread cascadingCheckinThread = new Thread(AsynchCascadingCheckinDocuments);
                                    cascadingCheckinThread.SetApartmentState(ApartmentState.STA);
                                    cascadingCheckinThread.Start(cascadingPwObj);
                                }
                                else
                                {
                                    // The plain check-in array has six slots: window, documents,
                                    // version number, comment, an empty list of internal emails
                                    // and the document name from the dialog.
                                    object[] pwObj = new[] { (object)progressView, documents, versionNumber, versionComment, new List<InternalEmailInfo>(), documentName };
                                    Thread thread = new Thread(ExplorerDocumentAction.Instance.CheckinDocuments);
                                    thread.SetApartmentState(ApartmentState.STA);
                                    thread.Start(pwObj);
                                }

                                progressView.ShowDialog();

                                // The release is sent only after the modal progress window has
                                // closed.
                                keyUp(new KeyEventArgs(Keys.ControlKey));
                            }
                            catch (Exception ex)
                            {
                                CMSLogger.Logger.Error(ex);
                            }
                            break;
                        // This case sits inside the Control branch, so a plain Delete does nothing
                        // here; only Ctrl+Delete and Ctrl+D reach the delete path.
                        case (int)Keys.Delete:
                            // falls through
                        case 68: // Ctrl + D
                            try
                            {
                                // Delete requires the NoOwner state, checked before any
                                // permission.
                                if (ExplorerDocumentAction.Instance.GetContextState(documents) != ExplorerContextState.NoOwner)
                                {
                                    return;
                                }

                                // Case descriptors must also pass CheckCaseUpdateAccess, which
                                // picks the role to test from whether the case is closed.
                                bool ctrlD = LoggedInUserHasPermissionTo(documents, infoDes, SecurityContextManager.SecurityAction.UPDATE) && (!(infoDes is ICaseInfoDescriptor) || this.CheckCaseUpdateAccess(infoDes as ICaseInfoDescriptor));
                                if (!ctrlD)
                                {
                                    MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Delete", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }

                                bool? isCascadingDelete = CascadingActionsRequestHelper.PerformCascadingDelete(
                                    documents,
                                    DocumentMenuCommandsContext.EXPLORER);

                                if (isCascadingDelete == null)
                                {
                                    return;
                                }

                                ProgressWindow progressView = new ProgressWindow();
                                if (infoDes is ICaseInfoDescriptor)
                                {
                                    progressView.TimesheetCase = infoDes as ICaseInfoDescriptor;
                                }

                                progressView.Text = "Delete";

                                object[] pwObj = new[] { (object)progressView, documents };
                                // DeleteDocuments is the default worker; a true answer from the
                                // cascading prompt swaps in CascadingDeleteDocuments before the
                                // thread is created.
                                ParameterizedThreadStart paramThreadStart = ExplorerDocumentAction.Instance.DeleteDocuments;
                                if (isCascadingDelete == true)
                                {
                                    paramThreadStart = ExplorerDocumentAction.Instance.CascadingDeleteDocuments;
                                }

                                Thread thread = new Thread(paramThreadStart);
                                thread.SetApartmentState(ApartmentState.STA);
                                thread.Start(pwObj);

                                progressView.ShowDialog();

                                keyUp(new KeyEventArgs(Keys.ControlKey));
                            }
                            catch (Exception ex)
                            {
                                CMSLogger.Logger.Error(ex);
                            }
                            break;
                    }
                }
                else
                {
                    // Without Control, key value 93 is the Windows application (context menu) key
                    // and 27 is Escape; Enter and F2 are named through Keys.
                    switch (e.KeyValue)
                    {
                        case 93: // Context (contextual menu)
                            Popup();
                            break;
                        case (int)Keys.Enter:
                            OpenDocument();
                            break;
                        case (int)Keys.F2:  // Rename
                            try
                            {
                                // Rename needs the per-document UPDATE rule, role UPDATE on oe.doc
                                // and the NoOwner state. A failed rule shows a message, while a
                                // failed role or state does nothing.
                                bool f2 = LoggedInUserHasPermissionTo(documents, infoDes, SecurityContextManager.SecurityAction.UPDATE);
                                if (!f2)
                                {
                                    MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Rename", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                }

                                bool writeOk = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new List<string> { "UPDATE" },
                                            Authentication.Instance.LoggedOnUser.ID);

                                ExplorerContextState status = ExplorerDocumentAction.Instance.GetContextState(documents);

                                if (status == ExplorerContextState.NoOwner && writeOk)
                                {
                                    DesktopMdiParent.Instance.ClearOptions();

                                    ProgressWindow progressView = new ProgressWindow();
                                    progressView.TimesheetCase = infoDes as ICaseInfoDescriptor;
                                    progressView.Text = "Renaming";

                                    object[] pwObj = new[] { (object)progressView, documents };

                                    // Unlike the other progress actions, rename runs on the
                                    // calling thread. The progress window built here is not shown
                                    // by this handler; it only travels inside the array.
                                    ExplorerDocumentAction.Instance.RenameDocuments(pwObj);
                                }
                            }
                            catch (Exception ex)
                            {
                                CMSLogger.Logger.Error(ex);
                            }
                            break;
                        case 27: // ESC
                            // Escape empties the cut-and-paste manager, discarding whatever cut or
                            // copy is pending.
                            DocumentCutAndPasteManager.Instance.Clear();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Open cases need role UPDATE on Cases, and closed ones need UPDATE on Cases- Edit
        /// Archived. The &amp;&amp; short-circuits, so only the role matching the Closed flag is
        /// consulted. Example: a closed case with a user holding only Cases UPDATE gives false.
        /// </summary>
        private bool CheckCaseUpdateAccess(ICaseInfoDescriptor info)
        {
            bool closedCase = info.Closed;
            bool updateAccessOkMain = (!closedCase && RoleController.Instance.HasPermission("Cases", new List<string> { "UPDATE" },
                        Authentication.Instance.LoggedOnUser.ID));

            bool updateAccessOkArchived = (closedCase &&
                RoleController.Instance.HasPermission("Cases- Edit Archived", new List<string> { "UPDATE" },
                    Authentication.Instance.LoggedOnUser.ID));

            return (updateAccessOkMain || updateAccessOkArchived);
        }
    }
}
