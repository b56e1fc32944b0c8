/*
 * Copies and renames documents, offered only when a configuration flag is set. IsSupported accepts
 * a single document or descriptor, or a list of either, and Invoke turns the same shapes into full
 * document records. Each document returned by GetParentDocuments gets its own copy wizard for the
 * new name and target folder. The business layer makes the copy, the local work-area file is
 * carried over when possible, and each new document is checked out, announced through a
 * notification and optionally opened. Most failures are shown to the user and still return true
 * with an empty message.
 */
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Archive;
using CMS.Ui.Controls.Archive.Util;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Notification;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CMS.Ui
{
    public class CopyDocumentSnapIn : ISnapIn
    {
        #region ISnapIn Members

        public string Title
        {
            get
            {
                return "Copy and Rename";
            }
        }

        public int Group
        {
            get
            {
                return 1;
            }
        }

        public int Importance
        {
            get
            {
                return 1;
            }
        }

        public string Product
        {
            get
            {
                return string.Empty;
            }
        }

        public string IconName
        {
            get
            {
                return "Copy.ico";
            }
        }

        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            // Unless this configuration flag is set, the snap-in is never offered; a missing
            // setting counts as false.
            if (!CMSConfigurationSettings.GetConfigBoolean("cms.ireland.legacy.copymove.enabled", false)) return false;

            List<string> _fileNames = new List<string>();

            // Each accepted shape is tried in turn. List entries that are shortcuts are left out,
            // and an unrecognized object leaves the name list empty.
            List<IDocumentInfo> docInfos = obj as List<IDocumentInfo>;
            if (null != docInfos)
            {
                _fileNames.AddRange(docInfos.Where(d => !(d is IDocumentShortcutInfo)).Select<IDocumentInfo, string>(d => d.Name));
            }
            else
            {
                List<IDocumentInfoDescriptor> descriptors = obj as List<IDocumentInfoDescriptor>;
                if (null != descriptors)
                {
                    _fileNames.AddRange(
                        descriptors.Where(d => !(d is IDocumentShortcutInfo)).Select<IDocumentInfoDescriptor, string>(
                            d => d.Name));
                }
                else
                {
                    IDocumentInfo docInfo = obj as IDocumentInfo;
                    // A single shortcut falls through to the descriptor check, so it is still
                    // accepted if it also implements IDocumentInfoDescriptor.
                    if (null != docInfo && !(obj is IDocumentShortcutInfo))
                    {
                        _fileNames.Add(docInfo.Name);
                    }
                    else
                    {
                        IDocumentInfoDescriptor docInfoDesc = obj as IDocumentInfoDescriptor;
                        if (null != docInfoDesc)
                        {
                            _fileNames.Add(docInfoDesc.Name);
                        }
                    }
                }
            }

            // Nothing to copy, such as an empty list or a list holding only shortcuts, means not
            // supported.
            if (0 == _fileNames.Count) return false;

            foreach (string _fileName in _fileNames)
            {

                // One name whose extension is not .xoml, compared ignoring case, is enough. For
                // example, a.XOML plus b.docx gives true, while a.xoml alone gives false.
                if (0 != string.Compare(FileSystemLayer.GetExtension(_fileName), ".xoml", true))
                    return true;
            }

            return false;
        }

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            try
            {
                List<IDocumentInfo> _infos = new List<IDocumentInfo>();
                // Descriptors are loaded into full records one by one, skipping null entries. A
                // list of records is used as the caller's own list, not a copy.
                if (obj is List<IDocumentInfoDescriptor>)
                {
                    foreach (IDocumentInfoDescriptor docInfoDesc in obj as List<IDocumentInfoDescriptor>)
                    {
                        if (docInfoDesc == null)
                            continue;
                        _infos.Add(BusinessAdapter.Instance.Document.GetDocument(docInfoDesc.ID));
                    }
                }
                else if (obj is List<IDocumentInfo>)
                {
                    _infos = obj as List<IDocumentInfo>;
                }
                else if (obj is IDocumentInfo)
                {
                    _infos.Add(obj as IDocumentInfo);
                }
                else if (obj is IDocumentInfoDescriptor)
                {
                    _infos.Add(BusinessAdapter.Instance.Document.GetDocument((obj as IDocumentInfoDescriptor).ID));
                }
                else
                {
                    // Unsupported input, an empty result and an invalid unique info ID all end
                    // quietly with success and no message.
                    msg = string.Empty;
                    return true;
                }

                if (0 == _infos.Count)
                {
                    msg = string.Empty;
                    return true;
                }

                if (CMS.Ui.Archive.ExplorerDocumentAction.Instance.UniqueInfoId(_infos) == InfoBase.INVALID_ID)
                {
                    msg = string.Empty;
                    return true;
                }

                // container for pasted docs
                List<IDocumentInfo> _pastedDocuments = new List<IDocumentInfo>();
                try
                {
                    // Only the keys of this map are copied, and each key gets its own wizard and
                    // copy.
                    var _docToParentDocs = ClientDocumentHelper.GetParentDocuments(_infos);

                    foreach (IDocumentInfo copyDocumentInfo in _docToParentDocs.Keys)
                    {

                        IFolderInfo _copyDocourceParFolder = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(copyDocumentInfo.FolderID);

                        DocumentCopyWizard _dcw = new DocumentCopyWizard();
                        _dcw.DocumentName = copyDocumentInfo.Name;
                        _dcw.SelectFolder(copyDocumentInfo.FSID, copyDocumentInfo.InfoID, _copyDocourceParFolder);

                        // Cancel in any wizard ends the whole operation: documents handled earlier
                        // stay copied and the rest are left untouched.
                        if (DialogResult.Cancel == _dcw.ShowDialog())
                        {
                            msg = string.Empty;
                            return true;
                        }
                        IFolderInfo _pasteFolderInfo = _dcw.SelectedFolder;

                        // If no folder was chosen, only this document is skipped.
                        if (null == _pasteFolderInfo)
                            continue;

                        int _compFolderInfoId = _dcw.SelectedInfo.ID;

                        int _uniqueInfoDocId = CMS.Ui.Archive.ExplorerDocumentAction.Instance.UniqueInfoId(_infos);
                        int _uniqueInfoParentDocId = BusinessAdapter.Instance.DocumentFolder.GetInfoIdForFolder(_pasteFolderInfo.ID);

                        // A -1 from either lookup throws, and the general catch below reports it,
                        // which also skips any documents still left in the map.
                        if (_uniqueInfoDocId == -1 || _uniqueInfoParentDocId == -1)
                        {
                            throw new CMSException("Invalid uniqueInfoId or infoIdForPasteFolder");
                        }

                        int _compFsIdForInfolder = ClientDocumentHelper.GetFsId(_compFolderInfoId);

                        if (null == copyDocumentInfo)
                            continue;

                        // A document checked out by someone asks for confirmation, and answering
                        // No skips only this document.
                        if (DocumentHelper.NO_OWNER_ID != copyDocumentInfo.Owner)
                        {
                            if (DialogResult.No == MessageBox.Show("The document '" +
                                copyDocumentInfo.Name + "' is currently checked out for modification by another user. Are you sure you want to proceed?",
                                DomainManager.Instance.Domain + " - Paste Document",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question))
                                continue;
                        }

                        int _mfid = -1;

                        // Whether linked documents are copied along comes from configuration and
                        // defaults to true.
                        bool _copyLinkedDocuments = CMS.Config.CMSConfigurationSettings.GetConfigBoolean(UiConstants.EXPLORER_COPYPASTE_LINKED_DOCUMENTS, true);

                        List<IDocumentInfo> newDocuments = BusinessAdapter.Instance.Document.Copy(copyDocumentInfo,
                                _compFsIdForInfolder, _compFolderInfoId, _pasteFolderInfo.ID, _mfid, _dcw.DocumentName, _copyLinkedDocuments);

                        try
                        {
                            // Reuses the source's local work-area file for the first new document
                            // only when that file exists and the sizes match. File.Copy without
                            // overwrite throws if the target exists, and any failure here is
                            // ignored so the copy itself still stands.
                            string _parSafeLocal = DocPathFormatter.MakeWorkareaLocation(copyDocumentInfo);

                            if (FileSystemLayer.FileExists(_parSafeLocal) && newDocuments.Count > 0 &&
                                (newDocuments[0].Size == copyDocumentInfo.Size))
                            {
                                //Copy Local File to local pasteInfo folder_
                                String _compSafeLocal = DocPathFormatter.MakeWorkareaLocation(newDocuments[0]);
                                File.Copy(_parSafeLocal, _compSafeLocal);
                            }
                        }
                        catch (Exception) { }// ignore here and let the user double-click the file

                        // Opening new documents is off unless this configuration flag is set.
                        bool _openDocument = CMSConfigurationSettings.GetConfigBoolean("cms.document.action.open", false);

                        foreach (IDocumentInfo newDocumentInfo in newDocuments)
                        {
                            IDocumentInfo _lnewDocumentInfo = newDocumentInfo;
                            // The record passed by ref to Checkout is the one announced, collected
                            // and opened, so any changes Checkout makes to it are carried along.
                            DocumentController.Checkout(ref _lnewDocumentInfo, Authentication.Instance.LoggedOnUser.ID, null);

                            EventSinkResponse.Instance.Respond(
                                    new LocalObjectEventArgs(NotificationClass.DOCUMENT,
                                        NotificationType.CREATE, _lnewDocumentInfo));

                            _pastedDocuments.Add(_lnewDocumentInfo);

                            if (_openDocument)
                            {
                                DocumentOpenHelper.OpenDocument(_lnewDocumentInfo);
                            }
                        }
                    }
                }
                catch (ValidationException _ex)
                {
                    // Validation errors are shown by the helper. Like the general catch below,
                    // this ends the loop early and still falls through to a true result.
                    DocumentUiFormHelper.HandleValidationException(_ex, null);
                }
                catch (Exception _ex)
                {
                    CMSLogger.Logger.Error(@"Failed to paste doc", _ex);
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    MessageBox.Show("Failed to paste the document(s).",
                                    DomainManager.Instance.Domain + " - Paste Document", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }


                msg = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                // Reached only by failures outside the inner try, such as loading a descriptor's
                // document or computing the unique info ID. It is the only path that returns
                // false.
                CMSLogger.Logger.Error(ex);
                msg = "It was not possible to copy the document(s) at this time";
                return false;
            }
        }

        #endregion
    }
}
