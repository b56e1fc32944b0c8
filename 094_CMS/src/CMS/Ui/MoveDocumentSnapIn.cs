/*
 * Moves one or more selected documents into a folder that the user picks in a dialog. IsSupported
 * offers the action only when a configuration flag is on and the selection has at least one
 * non-shortcut name whose extension is not .xoml. Invoke turns the selection into document infos
 * and checks that each one is checked out to the logged-on user. It then shows DocumentMoveDialog
 * and checks DELETE permission when the move crosses archives. Next it checks that every parent
 * and child document is checked out and not open in the work area. Only then does it call the
 * business Move for each parent, relocate work-area files and raise update notifications. Invoke
 * returns false only for a document that is not checked out or for an unexpected error; every
 * other stop returns true with an empty message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CMS.Config;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Security.Shared;
using CMS.Ui.Archive;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Business.User;
using CMS.Ui.Controls.Archive.Util;

using CMS.Business.DataDriven;
using CMS.Ui.Doc;
using CMS.Ui.Forms.Doc;

namespace CMS.Ui
{
    /// <summary>
    /// A Move Document Snap-in.
    /// </summary>
    public class MoveDocumentSnapIn : CMS.Ui.SnapIn.ISnapIn
    {
		public string Title { get { return "Move"; } }
        public int    Group { get { return 1; } }
        public int    Importance { get { return 1; } }
		public string Product { get { return string.Empty; } }
		public string IconName { get { return "Move.ico"; } }

		public bool IsSupported(object obj, IUserInfo userInfo)
        {
            // The feature stays off unless this configuration boolean is true; if the key is
            // absent, the default of false applies.
            if( !CMSConfigurationSettings.GetConfigBoolean("cms.ireland.legacy.copymove.enabled", false))
            { return false; }

            List<string> lockFiles = new List<string>();

            // The selection may be a list of infos, a list of descriptors, a single info or a
            // single descriptor, and each shape is tried in turn; shortcuts are filtered out of
            // both lists and out of a single info.
            List<IDocumentInfo> documents = obj as List<IDocumentInfo>;
            if (documents != null)
                lockFiles.AddRange(documents.Where(d => !(d is IDocumentShortcutInfo)).Select(d => d.Name));
            else
            {
                List<IDocumentInfoDescriptor> descriptors = obj as List<IDocumentInfoDescriptor>;
                if (descriptors != null)
                    lockFiles.AddRange(descriptors.Where(d => !(d is IDocumentShortcutInfo)).Select(d => d.Name));
                else
                {
                    IDocumentInfo doc = obj as IDocumentInfo;
                    if ((doc != null) && !(obj is IDocumentShortcutInfo))
                        lockFiles.Add(doc.Name);
                    else
                    {
                        IDocumentInfoDescriptor d = obj as IDocumentInfoDescriptor;
                        if (d != null)
                            lockFiles.Add(d.Name);
                    }
                }
            }

            // An unrecognised object, an empty list or a list holding only shortcuts leaves
            // nothing to check, so the snap-in is hidden.
            if (lockFiles.Count == 0)
                return false;

            // Returns true at the first name whose extension differs from .xoml, compared
            // case-insensitively: for "a.xoml" and "b.docx", "b.docx" makes it true; only an
            // all-.xoml selection returns false.
            foreach (string lockFile in lockFiles)
            {
                string extension = FileSystemLayer.GetExtension(lockFile);

                if (string.Compare(extension, ".xoml", true) != 0)
                {
                    return true;
                }
            }
            return false;
        }

		/// <summary>
		/// The msg value is non-empty only when false is returned; cancels, permission denials and
		/// problems already shown in a message box all return true with an empty msg.
		/// </summary>
		public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
		{
            try
            {
                List<IDocumentInfo> documentInfos = new List<IDocumentInfo>();

                // Descriptors are resolved into full document infos by ID through the business
                // layer; null entries are skipped.
                if (obj is List<IDocumentInfoDescriptor>)
                {
                    foreach (IDocumentInfoDescriptor d in obj as List<IDocumentInfoDescriptor>)
                    {
                        if (d == null)
                            continue;

                        documentInfos.Add(BusinessAdapter.Instance.Document.GetDocument(d.ID));
                    }
                }
                else if (obj is List<IDocumentInfo>)
                {
                    // The caller's list object is used directly and is later handed to the dialog.
                    documentInfos = obj as List<IDocumentInfo>;
                }
                else if (obj is IDocumentInfo)
                {
                    documentInfos.Add(obj as IDocumentInfo);
                }
                else if (obj is IDocumentInfoDescriptor)
                {
                    documentInfos.Add(BusinessAdapter.Instance.Document.GetDocument((obj as IDocumentInfoDescriptor).ID));
                }
                else
                {
                    // An object of any other type is treated as nothing to move.
                    msg = string.Empty;
                    return true;
                }
    
                if (documentInfos.Count == 0)
                {
                    msg = string.Empty;
                    return true;
                }
    
                // Verify all of the documents are checked out to the current user
                foreach (IDocumentInfo docInfo in documentInfos)
                {
                    // Checkout is judged by comparing the document's Owner with the logged-on
                    // user's ID; the first document that fails stops Invoke with a message naming
                    // it.
                    if (docInfo.Owner != Authentication.Instance.LoggedOnUser.ID)
                    {
                        msg = string.Format("You must first Check Out the document '{0}' before it may be moved.", docInfo.Name);
                        return false;
                    }
                }

                System.Windows.Forms.Form owner = null;
                
                // The first document determines the container the dialog browses and, at the
                // SelectAndExpandCase call, the case that is initially selected and expanded.
                DocumentMoveDialog dialog = new DocumentMoveDialog(ArchiveHelper.GetDocumentContainerDescriptor(documentInfos[0].InfoID));
                dialog.Text = "Move Documents";
                dialog.Documents = documentInfos;
                dialog.StartPosition = FormStartPosition.CenterParent;

                IFolderInfo sourceFolderInfo = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(documentInfos[0].FolderID);

                dialog.SelectAndExpandCase(documentInfos[0].FSID, documentInfos[0].InfoID);

                // A null owner gives the dialog no explicit parent window; a cancel, or closing
                // without a chosen folder, ends as a silent success.
                if (dialog.ShowDialog(owner) == DialogResult.Cancel)
                {
                    msg = string.Empty;
                    return true;
                }

                if(dialog.Folder==null)
                {
                    msg = string.Empty;
                    return true;
                }

                IFolderInfo folder = dialog.Folder;

                // A result of -1 from either lookup is turned into a CMSException, which the outer
                // catch reports as a generic failure.
                int uniqueInfoId      = ExplorerDocumentAction.Instance.UniqueInfoId(documentInfos);
                int infoIdforpastefolder = BusinessAdapter.Instance.DocumentFolder.GetInfoIdForFolder(folder.ID);

                if (uniqueInfoId == -1 || infoIdforpastefolder == -1)
                {
                    throw new CMSException("Invalid uniqueInfoId or infoIdForPasteFolder");
                }

                //
                //  Check that we can delete from the operational environment...
                //
                IDataDrivenModel m = DDMdlCache.Instance.GetModel("oe.doc");
                // When the destination folder's InfoID differs from the documents' InfoID, the
                // move crosses archives and needs DELETE permission on the "oe.doc" model; a
                // refusal is shown here rather than returned in msg.
                if (infoIdforpastefolder != uniqueInfoId)
                {
                    if (!RoleController.Instance.HasPermission(m.ModelName, new string[] { "DELETE" }, Authentication.Instance.LoggedOnUser.ID ))
                    {
                        MessageBox.Show("You do not have permission to move document(s) between archives", DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        msg = string.Empty;
                        return true;
                    }
                }

                //
                //  Check we can move documents...
                //
                int loggedOnUserId = Authentication.Instance.LoggedOnUser.ID;
                // Repeats the checkout test against the cached user ID; this failure is reported
                // through a message box and returns true.
                foreach (IDocumentInfo currentdoc in documentInfos)
                {
                    if (loggedOnUserId != currentdoc.Owner)
                    {
                        MessageBox.Show(
                            "You do not have all documents checked out.",
                            DomainManager.Instance.Domain + " - Paste Document",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                        msg = string.Empty;
                        return true;
                    }
                }


                // Passed unchanged as the version argument to every Move call.
                int version = -1;
                // This destination InfoID comes from the session singleton, not from the
                // BusinessAdapter lookup used for the permission check.
                int infoIdForDestinationFolder = DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(folder.ID);

                try
                {
                    // Find all non-shortcut and shortcut child documents
                    Dictionary<IDocumentInfo, List<IDocumentInfo>> docListWithChildren = ClientDocumentHelper.GetParentDocuments(documentInfos);
                    int fsIdForDestinationFolder = ClientDocumentHelper.GetFsId(infoIdForDestinationFolder);

                    foreach (IDocumentInfo parentDocInfo in docListWithChildren.Keys)
                    {
                        // The current user's work-area copy of a document must not be open in
                        // another program, or the move is refused.
                        string workareaFilePath = DocPathFormatter.MakeCurrentWorkareaLocation(parentDocInfo, Authentication.Instance.LoggedOnUser.ID);

                        if (FileSystemLayer.IsFileOpen(workareaFilePath))
                        {
                            MessageBox.Show(
                                string.Format("Document '{0}' is open. Please close this before attempting to move.", parentDocInfo.Name),
                                DomainManager.Instance.Domain + " - Paste Document",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                            msg = string.Empty;
                            return true;
                        }

                        List<IDocumentInfo> childDocInfos = docListWithChildren[parentDocInfo];

                        foreach (IDocumentInfo childDocInfo in childDocInfos)
                        {
                            if (!(loggedOnUserId == childDocInfo.Owner))
                            {
                                MessageBox.Show(
                                    "You do not have all child documents checked out.",
                                    DomainManager.Instance.Domain + " - Paste Document",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                                msg = string.Empty;
                                return true;
                            }
                            
                            workareaFilePath = DocPathFormatter.MakeCurrentWorkareaLocation(childDocInfo, Authentication.Instance.LoggedOnUser.ID);

                            if (FileSystemLayer.IsFileOpen(workareaFilePath))
                            {
                                MessageBox.Show(
                                    string.Format("Document '{0}' is open. Please close this before attempting to move.", childDocInfo.Name),
                                    DomainManager.Instance.Domain + " - Paste Document",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                                msg = string.Empty;
                                return true;
                            }
                        }
                    }



                    // Each parent is moved independently: a failure is shown and the loop
                    // continues, so parents moved before it stay moved.
                    foreach (IDocumentInfo originalDocInfo in docListWithChildren.Keys)
                    {
                        try
                        {
                            // Move returns a list of resulting document infos, and each entry is
                            // handled separately below.
                            List<IDocumentInfo> newInfos = BusinessAdapter.Instance.Document.Move(originalDocInfo, fsIdForDestinationFolder, infoIdForDestinationFolder, folder.ID, version);

                            foreach (IDocumentInfo newInfo in newInfos)
                            {
                                // The work-area file is relocated only when the file system or
                                // info ID changed; its old path combines the original FSID and
                                // InfoID with the new ID and name.
                                if (originalDocInfo.FSID != newInfo.FSID || originalDocInfo.InfoID != newInfo.InfoID)
                                {
                                    // Rename the old file to the new file name so the old file can still be matched with the new file name
                                    string sourcePath = DocPathFormatter.MakeNonVersionedWorkareaLocation(originalDocInfo.FSID, originalDocInfo.InfoID, newInfo.ID, newInfo.Name);

                                    if (FileSystemLayer.FileExists(sourcePath))
                                    {
                                        string destinationPath = DocPathFormatter.MakeNonVersionedWorkareaLocation(newInfo.FSID, newInfo.InfoID, newInfo.ID, newInfo.Name);

                                        // Any file already at the destination path is deleted
                                        // first, so the move cannot collide with a stale copy.
                                        FileSystemLayer.DeleteIfExists(destinationPath);
                                        FileSystemLayer.MoveFile(sourcePath, destinationPath);
                                    }
                                }

                                // An UPDATE notification is raised for every resulting info,
                                // including those whose location did not change, so open views can
                                // refresh.
                                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(CMS.Business.Notification.NotificationClass.DOCUMENT,
                                                                                            CMS.Business.Notification.NotificationType.UPDATE,
                                                                                            newInfo));
                            }
                        }
                        catch (ValidationException vex)
                        {
                            // Validation failures go to the shared form helper with no owner form,
                            // and the loop goes on to the next parent.
                            DocumentUiFormHelper.HandleValidationException(vex, null);
                        }
                        catch (Exception ex)
                        {
                            string intro = string.Format("Failed to move document '{0}'.", originalDocInfo.Name);
                            CMSLogger.Logger.Error(intro, ex);
                            MessageBox.Show(intro, DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors raised outside the per-document handling, for example while gathering
                    // children or running the open-file checks, are only logged; Invoke still
                    // returns true with an empty msg.
                    CMSLogger.Logger.Error(ex);
                }
                finally
                {
                    // Runs on every exit path from the move block, including the early returns, so
                    // the cursor always goes back to the default.
                    Cursor.Current = Cursors.Default;
                }
                msg = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                // This catch receives the CMSException for invalid InfoIDs and any failure in the
                // lookups, the dialog or the permission checks, and returns false with a generic
                // message for the caller to show.
                CMSLogger.Logger.Error(ex);
                msg = "It was not possible to move the document(s) at this time";
                return false;
            }
		}
    }
}
