/*
 * Tree node for a document folder that accepts items dropped from the scanning list view. A drop
 * first checks that the folder still exists, then takes one of two paths. The import path asks for
 * names and status in a dialog, imports on a thread-pool worker behind a progress window, adds
 * nodes for the new documents and can send an internal email. The other path, chosen when the node
 * was built with importDocuments false, moves or copies existing documents into the folder. Both
 * paths refuse to run when the descriptor given to the constructor is locked down.
 */
#region Using Namespaces
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;

using CMS.Config;
using CMS.Ui.Util;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.Localisation;
using CMS.Ui.Images;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Exceptions;
using CMS.Ui.Doc;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Forms;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Ui.Doc.Images;
using CMS.Ui.DragAndDrop;

using CMSApp = CMS.Business.Domain.DomainManager;
using BA = CMS.Ui.Util.BusinessAdapter;
using CMS.Ui.InternalEmail;
#endregion

namespace CMS.Ui.Scanning.Wizard.TreeView
{
    public class FolderTreeNode : BaseTreeNode, DroppableTreeNode
    {
        // Fields

        // The CMS DataDriven Info descriptor
        public IDDInfoDescriptor InfoDes { get { return _infoDes; } }
        /// <summary>
        /// Descriptor of the record that owns this folder. Its ModelId and ID are what the lockdown
        /// checks test before any drop.
        /// </summary>
        protected IDDInfoDescriptor _infoDes = null;

        // A flag to indicate if Documents should be imported or associated with the table entity.
        private bool import = false;

        /// <summary>
        /// importDocuments picks the drop path: true, the default, imports dropped files, and false
        /// moves or copies existing documents into the folder. The node starts with no children;
        /// they are added only later by imports.
        /// </summary>
        public FolderTreeNode(IDDInfoDescriptor infoDes, IFolderInfo folderInfo, bool importDocuments = true)
        {
            this.Text = folderInfo.Name;
            this._infoDes = infoDes;
            this.Tag = folderInfo;


            // Clear the Tree
            this.Nodes.Clear();
            this.loaded = true;


            this.ImageIndex = CMSImageList.Instance.Folder;
            this.SelectedImageIndex = CMSImageList.Instance.Folder;

            import = importDocuments;
        }

        public IFolderInfo Folder { get { return Tag as IFolderInfo; } }

        /// <summary>
        /// Neither branch loads children; this node's children come only from DoMultipleDrop adding
        /// imported documents.
        /// </summary>
        public override void Load()
        {
            if (loaded)
            {
                // do nothing
            }
            else
            {
                // Do Nothing
                loaded = true;
            }
        }

        public override void OnDoubleClick()
        {
            // do nothing
        }

        #region DroppableTreeNode Members

        /// <summary>
        /// Entry point for a drop of list view items. If the folder no longer resolves through the
        /// document folder service, the user is warned and this node is removed from its parent.
        /// Otherwise the constructor's import flag chooses between the import path and the
        /// move/copy path.
        /// </summary>
        public void DoDrop(System.Windows.Forms.ListView.SelectedListViewItemCollection dropNodes)
        {
            IFolderInfo ifi = Folder;
            if (BA.Instance.DocumentFolder.GetFolder(ifi.ID) == null)
            {
                MessageBox.Show(Local.Instance.GetText(LocalTextIndex.CannotDropWrongFileCabinet, ifi.Name), Local.Instance.GetText(LocalTextIndex.TitleImportError, DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Parent.Nodes.Remove(this);
                return;
            }

            if (import)
                DoMultipleDrop(dropNodes);
            else
                DoMultipleDropForAssociatedEntity(dropNodes);
        }

        /// <summary>
        /// A separate method for when the drag and dropped documents should be moved
        /// or copied to the entity folder rather than imported.
        /// </summary>
        /// <param name="dropNodes"></param>
        private void DoMultipleDropForAssociatedEntity(ListView.SelectedListViewItemCollection dropNodes)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Only the first item's list view is read, so every dropped item gets that view's drop
            // action.
            ScanDocumentListView lv = dropNodes[0].ListView as ScanDocumentListView;
            string DropAction = lv.DropAction;

            // Checked once for the whole drop, against the descriptor passed to the constructor.
            if (InfoSecurityLockdown.Instance.IsLockedDown(_infoDes.ModelId, _infoDes.ID))
            {
                MessageBox.Show("You do not have permission to add a document here.", DomainManager.Instance.Domain + " - Move Document", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Each item is handled on its own: a failure is logged and shown, and the loop goes on
            // to the next item. Items whose Tag is not an IDocumentInfo are skipped without a
            // message.
            foreach (ListViewItem lvi in dropNodes)
            {
                object tag = lvi.Tag;

                try
                {
                    if (tag is IDocumentInfo)
                    {
                        IDocumentInfo document = (tag as IDocumentInfo);

                        List<IDocumentInfo> documents = new List<IDocumentInfo> { document };

                        // The folder's owning record id drives both the target file system id and
                        // the descriptor lookup below.
                        int infoId = BA.Instance.DocumentFolder.GetInfoIdForFolder(Folder.ID);
                        Dictionary<IDocumentInfo, List<IDocumentInfo>> parentDocuments = ClientDocumentHelper.GetParentDocuments(documents);

                        int id = -1;

                        // The lookup falls back from case to client to the generic entity table. A
                        // folder owned by none of them leaves infoDes null.
                        IDDInfoDescriptor infoDes = BA.Instance.Case.GetCaseDescriptorById(infoId);

                        if (infoDes == null)
                        {
                            infoDes = BA.Instance.Client.GetClientDescriptor(infoId);
                        }
                        if (infoDes == null)
                        {
                            infoDes = EntityUtil.Instance.FindByPrimaryKey(KnownDataDrivenEntities.ENTITY, infoId, new List<string>()) as IDDInfoDescriptor;
                        }

                        int fsId = ClientDocumentHelper.GetFsId(infoId);

                        // The comparison ignores case, so "move", "Move" or "MOVE" moves the
                        // document. Any other action, including null, copies it.
                        if (String.Compare(DropAction, "move", true) == 0)
                        {
                            // Every document that Move returns gets an update notification and,
                            // where needed, has its workarea file relocated.
                            List<IDocumentInfo> movedDocs = BA.Instance.Document.Move(document, fsId, infoId, Folder.ID, id);

                            foreach (IDocumentInfo movedDoc in movedDocs)
                            {
                                //Notification
                                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, movedDoc));

                                // The non-versioned workarea path is built from FSID and InfoID,
                                // so the file only has to follow the document when one of those
                                // changed. Example: moving from InfoID 10 to a folder owned by
                                // InfoID 20 moves the file from the InfoID 10 location to the
                                // InfoID 20 location. Any file already at the destination is
                                // deleted first.
                                if (document.FSID != movedDoc.FSID || document.InfoID != movedDoc.InfoID)
                                {
                                    string sourcePath = DocPathFormatter.MakeNonVersionedWorkareaLocation(document.FSID, document.InfoID, movedDoc.ID, movedDoc.Name);
                                    if (FileSystemLayer.FileExists(sourcePath))
                                    {
                                        string destPath = DocPathFormatter.MakeNonVersionedWorkareaLocation(movedDoc.FSID, movedDoc.InfoID, movedDoc.ID, movedDoc.Name);

                                        FileSystemLayer.DeleteIfExists(destPath);
                                        FileSystemLayer.MoveFile(sourcePath, destPath);
                                    }
                                }

                            }
                        }
                        else
                        {
                            // The copy keeps the original name, and each returned copy triggers a
                            // create notification.
                            List<IDocumentInfo> copiedDocs = BA.Instance.Document.Copy(document, fsId, infoId, Folder.ID, id, document.Name, false);

                            foreach (IDocumentInfo copiedDoc in copiedDocs)
                            {
                                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, copiedDoc));

                                // Same relocation as in the move branch: the source path uses the
                                // original document's FSID and InfoID with the copy's ID and name.
                                if (document.FSID != copiedDoc.FSID || document.InfoID != copiedDoc.InfoID)
                                {
                                    string sourcePath = DocPathFormatter.MakeNonVersionedWorkareaLocation(document.FSID, document.InfoID, copiedDoc.ID, copiedDoc.Name);
                                    if (FileSystemLayer.FileExists(sourcePath))
                                    {
                                        string destPath = DocPathFormatter.MakeNonVersionedWorkareaLocation(copiedDoc.FSID, copiedDoc.InfoID, copiedDoc.ID, copiedDoc.Name);

                                        FileSystemLayer.DeleteIfExists(destPath);
                                        FileSystemLayer.MoveFile(sourcePath, destPath);
                                    }
                                }
                            }
                        }

                        // The handled document leaves the scan list, keyed by the Tag's string
                        // form.
                        if (lv != null)
                        {
                            lv.RemoveDocument(lvi.Tag.ToString(), true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Tag is an IDocumentInfo here, because only that branch runs code inside the
                    // try.
                    CMSLogger.Logger.Error("Error moving Document(" + (tag as IDocumentInfo).Name + ")");
                    MessageBox.Show("Error moving document " + (tag as IDocumentInfo).Name + "\n" + ex.Message);
                }

            }
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Import path for a drop. It builds a path-to-name table of the dropped files and lets the
        /// user confirm names, status and recipients in a dialog. It then imports on a worker
        /// thread while a modal progress window blocks this thread. Finally it adds nodes for the
        /// results and can send an internal email.
        /// </summary>
        private void DoMultipleDrop(ListView.SelectedListViewItemCollection dropNodes)
        {
            if (InfoSecurityLockdown.Instance.IsLockedDown(_infoDes.ModelId, _infoDes.ID))
            {
                MessageBox.Show("You do not have permission to add a document here.", DomainManager.Instance.Domain + " - Import Document", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            //ack email var
            bool dragAndDrop = false;

            //ititialize a hashtable to hold the names and paths of the documents that the user 
            //selected to Import

            Hashtable selectedDocNames = new Hashtable();
            Dictionary<string, Dictionary<string, string>> emailAttachments = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, DragAndDropEmailDocument> dragAndDropEmails = new Dictionary<string, DragAndDropEmailDocument>(StringComparer.OrdinalIgnoreCase);

            foreach (ListViewItem lvi in dropNodes)
            {
                if (lvi == null)
                    continue;
                // Items dropped from outside the application carry a DragAndDropDocument. Items
                // from the scan list carry their file path in Tag and their display name in Text.
                DragAndDropDocument ddd = lvi.Tag as DragAndDropDocument;
                if (ddd != null)
                {
                    // a drop was made from outside - e.g. Explorer, Mail
                    dragAndDrop = true;

                    string filename = ddd.DocumentName;
                    string filepath = ddd.FilePath;

                    // Hashtable.Add throws ArgumentException when the same path is dropped twice,
                    // and that exception leaves this method before the dialog opens.
                    selectedDocNames.Add(filepath, filename);

                    DragAndDropEmailDocument document = ddd as DragAndDropEmailDocument;
                    if (document != null)
                    {
                        dragAndDropEmails[filepath] = document;

                        // Attachments of an email not yet split are gathered per email, keyed by
                        // the email's own path, which is the same key added to selectedDocNames.
                        // This lets the worker match each email to its attachments. Example:
                        // mail.msg with a.pdf and b.doc gives emailAttachments[mail.msg path] =
                        // {a.pdf path → a.pdf, b.doc path → b.doc}.
                        if (!document.AttachmentsSplit)
                        {
                            foreach (DragAndDropAttachmentDocument attachmentDoc in document.Attachments)
                            {
                                if (!emailAttachments.ContainsKey(document.FilePath))
                                {
                                    emailAttachments[document.FilePath] = new Dictionary<string, string>();
                                    emailAttachments[document.FilePath].Add(attachmentDoc.FilePath, attachmentDoc.DocumentName);
                                }
                                else
                                {
                                    emailAttachments[document.FilePath].Add(attachmentDoc.FilePath, attachmentDoc.DocumentName);
                                }

                            }
                        }
                    }
                }
                else
                {
                    string filename = lvi.Text;
                    string filepath = lvi.Tag.ToString();
                    selectedDocNames.Add(filepath, filename);
                }
            }

            // The dialog's internal email option comes from the first item's list view.
            ScanDocumentListView lv = dropNodes[0].ListView as ScanDocumentListView;
            // display doc import dialog
            MultipleDocumentDropDialog documentNameDlg = new MultipleDocumentDropDialog(lv.EnableInternalEmailDialog);
            documentNameDlg.AttentionOf = new List<IUserInfo>();
            documentNameDlg.MultiSelectUsers = true;
            documentNameDlg.DocumentNames = selectedDocNames;
            documentNameDlg.DropLocation = Text;


            // Cancelling ends the drop before anything is imported.
            if (documentNameDlg.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            // The document name dialog returns a hashtable
            // that contains the new document names
            selectedDocNames = documentNameDlg.DocumentNames;

            ProgressWindow pw = new ProgressWindow();
            pw.Text = "Importing";


            // Shared with the worker and read here only after the progress window closes. Keys are
            // source paths. A path whose value is null is still removed from the scan list but
            // gets no node.
            Dictionary<String, IDocumentInfo> importedDocuments = new Dictionary<string, IDocumentInfo>();

            //Setup the threade with the parameters
            object[] args = new object[] { pw, selectedDocNames, documentNameDlg.DocumentStatus, importedDocuments, emailAttachments };



            // The array order must match the indexes ImportDocuments reads: progress window,
            // names, status, results, attachments.
            ThreadPool.QueueUserWorkItem(new WaitCallback(ImportDocuments), args);

            // The window is modal, so the loop below runs only after it has closed.
            pw.ShowDialog();

            List<IDocumentInfo> internalEmailDocuments = new List<IDocumentInfo>();

            // Each imported path is removed from the scan list. A document with no parent document
            // becomes a direct child of this folder node. A document with a parent goes under each
            // direct child node that shows that parent, and if no such node exists, no node is
            // added.
            foreach (String path in importedDocuments.Keys)
            {
                if (lv != null)
                {
                    lv.RemoveDocument(path, true);
                }
                IDocumentInfo document = importedDocuments[path];
                if (document == null)
                    continue;

                IDocumentInfo parentDoc = BA.Instance.Document.GetParentDocument(document.ID);
                if (parentDoc == null)
                    Nodes.Add(new DocumentTreeNode(document));
                else
                {
                    foreach (TreeNode node in Nodes)
                    {
                        if (node is DocumentTreeNode)
                        {
                            if ((node as DocumentTreeNode).Document.ID == parentDoc.ID)
                            {
                                node.Nodes.Add(new DocumentTreeNode(document));
                            }
                        }
                    }
                }

                // Every non-null imported document is attached to the email, including documents
                // nested under a parent.
                internalEmailDocuments.Add(document);
            }

            // send an internal email to the users in the status email list
            if (lv.EnableInternalEmailDialog && documentNameDlg.AttentionOf != null && documentNameDlg.AttentionOf.Count > 0)
            {
                // Attention of
                string message = BuildInternalEmailText(dragAndDrop);
                // Sent only when the list view enables internal email and the dialog has at least
                // one recipient. The text depends on whether any item came from outside the
                // application.
                InternalEmailHelper.sendEmails(Authentication.Instance.LoggedOnUser, new ArrayList(documentNameDlg.AttentionOf), message, message, internalEmailDocuments);
            }
        }

        /// <summary>
        /// Imports the Documents.
        /// </summary>
        /// <param name="threadState"></param>
        protected void ImportDocuments(Object threadState)
        {
            // Runs on a thread-pool thread queued by DoMultipleDrop. args must be the five-element
            // array built there; anything else is logged and ignored.
            Cursor.Current = Cursors.WaitCursor;
            Object[] args = threadState as object[];
            if (args == null || args.Length != 5)
            {
                CMSLogger.Logger.Warn("Invalid arguments passed to ImportDocuments");
                return;
            }

            IProgressCallback pc = args[0] as IProgressCallback;

            Hashtable docPathandName = args[1] as Hashtable;

            // Unboxed directly, so a status that is not an int throws InvalidCastException before
            // the try block.
            int documentStatus = (int)args[2];

            Dictionary<String, IDocumentInfo> documents = args[3] as Dictionary<String, IDocumentInfo>;

            Dictionary<string, Dictionary<string, string>> emailAttachments = args[4] as Dictionary<string, Dictionary<string, string>>;

            // Missing inputs or an empty name table end the worker without calling the progress
            // callback.
            if (pc == null || docPathandName == null || docPathandName.Count == 0 || emailAttachments == null)
                return;

            // Progress runs from 0 to the number of paths, and each path steps to its zero-based
            // index before it is imported. With three files the bar reads 0, 1 and 2 during the
            // imports.
            pc.Begin(0, docPathandName.Count);

            try
            {
                int step = 0;
                //loop though all the documents in the hashtable and import them one by one
                foreach (string docPath in docPathandName.Keys)
                {
                    pc.SetText("Importing " + Path.GetFileName(docPath));
                    pc.StepTo(step++);

                    // An abort is only noticed between files, so the file in progress finishes
                    // first.
                    if (pc.IsAborting)
                    {
                        pc.End();
                        return;
                    }

                    // A file still open elsewhere is skipped with a warning naming the document,
                    // and the remaining files continue.
                    if (FileSystemLayer.IsFileOpen(docPath))
                    {
                        MessageBox.Show(Local.Instance.GetText(LocalTextIndex.DocumentInUse, docPathandName[docPath].ToString()), Local.Instance.GetText(LocalTextIndex.TitleImportError, DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        Dictionary<String, String> attachments = new Dictionary<string, string>();

                        // Paths without collected attachments get an empty dictionary.
                        if (emailAttachments.ContainsKey(docPath))
                        {
                            attachments = emailAttachments[docPath];
                        }

                        // The shared documents dictionary is passed along so results can reach
                        // DoMultipleDrop.
                        ImportDocument(Folder, docPath, (string)docPathandName[docPath], documentStatus, pc, documents, attachments);

                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the rest of the loop, and one message covers the whole
                // batch.
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to import the document(s).", DomainManager.Instance.Domain + " - Import Document", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Runs on every exit from the try, including the abort path after its own End
                // call.
                pc.End();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Picks the email text by where the documents came from: external drag and drop gives
        /// "Imported Document", and scan list items give "Scanned Mail".
        /// </summary>
        private string BuildInternalEmailText(bool dragAndDrop)
        {
            string message = string.Empty;

            if (dragAndDrop)
            {
                message = "Imported Document";
            }
            else
            {
                message = "Scanned Mail";
            }

            return message;
        }

        #endregion
    }
}
