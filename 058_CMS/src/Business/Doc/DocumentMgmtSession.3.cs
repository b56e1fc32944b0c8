using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using CMS.Business.Configuration;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Audit;
using CMS.Business.Doc.Exceptions;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc.Transfer;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.Search;
using CMS.Business.Security.Shared;
using CMS.Business.Serialization;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.FollowUp;
using CMS.Cache;
using CMS.Data;
using CMS.Data.Doc;
using CMS.Security;
using CMS.Shared;

namespace CMS.Business.Doc
{
    /// <summary>
    /// Document MgmtSession.
    /// </summary>
    public partial class DocumentMgmtSession : AMgmtSession, IDocumentMgmtSession, IDeleteDocumentMgmtSession, IDocumentMgmtSessionContentIndexer, IConfigurableSession, IFollowUpMgmtSession, IActivityMgmtSession, IDocumentCache, ICustomDMS
    {
        public void ChangeVersionTag(int documentId, string versionTag)
        {
            // -1 is the "no document" id, so it is rejected together with a null tag before any
            // lookup.
            if (documentId == -1 || versionTag == null)
            {
                throw new ArgumentNullException();
            }

            // The length limit is checked before the logon context and database are touched, so an
            // over-long tag fails fast with ArgumentException rather than CMSException.
            if (versionTag.Length > DocumentHelper.MAX_VERSION_TAG_LENGTH)
            {
                throw new ArgumentException(String.Format("Version tag cannot be more than {0} characters", DocumentHelper.MAX_VERSION_TAG_LENGTH));
            }

            UserLogonContext context = UserLogonContextHelper.LogonContext;

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Changing version tag document [");
                sb.Append(documentId);
                sb.Append("] for user ");
                sb.Append(context.UserId);
                CMSLogger.Logger.Debug(sb.ToString());
            }

            IDocumentInfo docInfo = GetDocument(documentId);
            if (docInfo == null)
            {
                string msg = "Failed to rename document as document not found - " + documentId;
                CMSLogger.Logger.Error(msg);
                throw new CMSException(msg);
            }
            // Owner -1 means the document is not checked out. Anyone with permission may change
            // the tag of an unowned document, but a document checked out to another user is
            // blocked.
            if (docInfo.Owner != -1 && docInfo.Owner != context.UserId)
            {
                string msg = String.Format("Document {0} rename by user [{1}] failed as document is checked out to user [{2}].", docInfo, context.UserId, docInfo.Owner);
                CMSLogger.Logger.Warn(msg);
                throw new CMSException(msg);
            }

            try
            {
                CheckFeaturePermissions(DocumentModel.ModelName, context, new string[] { AccessType.UPDATE });
                CheckAclPermissions(DocumentModel.ModelName, docInfo.AccessControlList, context, new string[] { AccessType.UPDATE });

                var oldVersionTag = docInfo.VersionTag;
                docInfo.LastModifiedBy = context.UserId;
                // The database is written before the in-memory VersionTag is set, so docInfo only
                // shows the new tag once it has been stored.
                DocumentDataTierManager.Instance.ChangeVersionTag(docInfo.ID, versionTag, docInfo.LastModifiedBy);
                docInfo.VersionTag = versionTag;

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.BusinessObject, NotificationType.UPDATE, docInfo, context.UserId));
                // Workflow documents are queued through the workflow path. The plain index queue
                // is used only when that call returns false.
                if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docInfo, NotificationType.UPDATE))
                    CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docInfo.ID, "oe.doc", docInfo.Name, Business.Notification.NotificationType.UPDATE.ToString(), docInfo);

                // The history entry is recorded as a RENAMED action, and the old and new tags
                // appear only in the comment.
                Audit.DocumentHistoryInfo audit = new Audit.DocumentHistoryInfo();
                audit.DocumentId = documentId;
                audit.UserId = context.UserId;
                audit.Action = Audit.DocumentHistoryInfo.Operations.RENAMED;
                audit.Timestamp = DateTimeUtil.CurrentUtcTime;
                audit.Comment = String.Format("Version Tag changed from '{0}' to '{1}'", oldVersionTag, versionTag);
                audit.VersionId = GetLatestVersionId(documentId);
                DocumentAuditDataTier.Instance.Create(audit);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                string msg = String.Format("Failed to change version tag on document [{0}] to '{1}'", documentId, versionTag);
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
            finally
            {
            }
        }

        public List<IDocumentInfo> Move(IDocumentInfo docInfo, int toFsid, int toInfoId, int toFolderId, int toParentDocumentId)
        {
            if (docInfo == null || toFsid  == -1 || toInfoId == -1 || toFolderId == -1)
                throw new ArgumentNullException();

            // Shortcuts are handed off before the reload, checkout and name checks below, so those
            // rules do not apply to them here.
            if (docInfo is IDocumentShortcutInfo)
                return MoveShortcutDocument(docInfo, toFsid, toInfoId, toFolderId, toParentDocumentId);

            UserLogonContext context = UserLogonContextHelper.LogonContext;

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Moving document [");
                sb.Append(docInfo.ID);
                sb.Append("] for user ");
                sb.Append(context.UserId);
                CMSLogger.Logger.Debug(sb.ToString());
            }

            int requestedDocId = docInfo.ID;
            // The caller's object is replaced by a fresh copy, so the checkout and name checks use
            // stored state rather than whatever the caller passed in.
            docInfo = GetDocument(docInfo.ID);
            if (docInfo == null)
            {
                string msg = "Failed to move document as document was not found - " + requestedDocId;
                CMSLogger.Logger.Error(msg);
                throw new CMSException(msg);
            }

            // This is stricter than ChangeVersionTag: the caller must hold the checkout, and an
            // unowned document (Owner -1) is refused as well.
            if (docInfo.Owner != context.UserId)
            {
                ThrowDocNotCheckedOutException(docInfo);
            }

            string message = string.Empty;
            if (!DocumentHelper.IsValidDocumentName(docInfo, docInfo.Name, toFolderId, ref message))
            {
                throw new ValidationException(message);
            }

            try
            {
                CheckFeaturePermissions(DocumentModel.ModelName, context, new string[] { AccessType.UPDATE });
                CheckAclPermissions(DocumentModel.ModelName, docInfo.AccessControlList, context, new string[] { AccessType.UPDATE });
                // Archive files move only when the storage area (FSID) or InfoID changes. A move
                // within the same FSID and InfoID is a database-only change.
                bool isMoveAcrossFsAndInfoId = true;
                if (toFsid == docInfo.FSID && toInfoId == docInfo.InfoID) {
                    isMoveAcrossFsAndInfoId = false;
                }
                List<IDocumentInfo> childDocInfoList = GetChildDocuments(docInfo.ID, true);

                foreach (var childDocInfo in childDocInfoList)
                {
                    if (context.UserId != docInfo.Owner)
                    {
                        ThrowDocNotCheckedOutException(docInfo);
                    }
                }

                //Move archives
                List<string[]> filesToBeDeleted = new List<string[]>();
                if (isMoveAcrossFsAndInfoId) {
                    // Archives for the document and all its children are moved before any database
                    // row changes. The returned paths are the old copies, and they are deleted
                    // only at the end.
                    filesToBeDeleted = DocumentArchiveAccessManager.Instance.MoveDocAndChildren(docInfo, childDocInfoList, toFsid, toInfoId);
                }

                //Move doc and children
                List<IDocumentInfo> affectedDocs = new List<IDocumentInfo>();
                PerformMove(docInfo, toFsid, toInfoId, toFolderId, toParentDocumentId);
                // PerformMove does not update the in-memory parent, so it is set here so that the
                // returned object matches the new location.
                docInfo.ParentDocumentId = toParentDocumentId;
                affectedDocs.Add(docInfo);

                foreach (var childDocInfo in childDocInfoList)
                {
                    // Children keep the moved document as their parent and follow it to the same
                    // FSID, InfoID and folder.
                    PerformChildMove(childDocInfo, toFsid, toInfoId, toFolderId, docInfo.ID);
                    affectedDocs.Add(childDocInfo);
                }

                //add to index queue
                NotificationMgmtSessionSingleton.Session.Fire(
                    new ObjectEventArgs(NotificationClass.BusinessObject, NotificationType.UPDATE, docInfo, context.UserId));
                if(!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docInfo, NotificationType.UPDATE))
                    CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docInfo.ID, "oe.doc", docInfo.Name, Business.Notification.NotificationType.UPDATE.ToString(), docInfo);

                foreach (var childDocInfo in childDocInfoList)
                {
                    NotificationMgmtSessionSingleton.Session.Fire(
                       new ObjectEventArgs(NotificationClass.BusinessObject, NotificationType.UPDATE, childDocInfo, context.UserId));
                    if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(childDocInfo, NotificationType.UPDATE))
                        CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(childDocInfo.ID, "oe.doc", childDocInfo.Name, Business.Notification.NotificationType.UPDATE.ToString(), childDocInfo);
                }
                //manually delete the files if move is successful
                if (isMoveAcrossFsAndInfoId) {
                    // The old archive files are removed only after the database moves and
                    // notifications have all succeeded. If anything earlier throws, this block is
                    // skipped and the old files stay on disk.
                    foreach (var fileArr in filesToBeDeleted)
                    {
                        foreach (var f in fileArr)
                        {
                            FileSystemLayer.DeleteIfExists(f);
                        }
                    }
                }
                return affectedDocs;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (DocumentNotCheckedOutException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                string msg = string.Format("Failed to move document {0} for user [{1}]", docInfo, context.UserId);
                CMSLogger.Logger.Error(msg, e);

                throw new CMSException(msg);
            }
            finally
            {
            }
        }

        public void Move(IFolderInfo folderToMove, IFolderInfo parentFolderToMoveTo, int toFsId, int toInfoId, IProgressServerUpdater progressUpdater)
        {
            if (folderToMove == null || parentFolderToMoveTo == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new string[] { AccessType.CREATE, AccessType.READ, AccessType.UPDATE });

                var folderInfo = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(folderToMove.ID);
                var parentFolderInfo = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(parentFolderToMoveTo.ID);
                var pathToParent = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(parentFolderInfo.ID);
                //do not allow movement between a folder and its child
                foreach (var f in pathToParent.Path)
                {
                    if (f.ID == folderInfo.ID)
                    {
                        throw new DestinationFolderException("The destination folder is a subfolder of the source folder.");
                    }
                }

                var iidOfSource = DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(folderInfo.ID);
                var iidOfDestination = DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(parentFolderToMoveTo.ID);

                // Within the same InfoID only the folder record changes. No archives move and no
                // documents are checked out, and the method returns early after notifying.
                if (iidOfSource == iidOfDestination)
                {
                    DocumentFolderMgmtSessionSingleton.Instance.Move(folderInfo, parentFolderInfo);
                    NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.FOLDER, NotificationType.UPDATE, folderInfo, UserLogonContextHelper.LogonContext.UserId));
                    return;
                }

                //check out all docs first and check in at end
                var allDocsToMove = GetAllDocuments(folderInfo, true, false);
                // Progress is sized by the number of documents, for example 40 documents gives 40
                // steps.
                var progressWrapper = new ProgressWrapper(allDocsToMove.Count, progressUpdater);
                // The returned map holds documents that were already checked out before this call.
                // Those keep their checkout, and only the checkouts made here are undone below.
                var prevCheckedOutGroup = InternalCheckoutForMove(allDocsToMove);
                MoveFolderRecursive(folderInfo, parentFolderInfo, toFsId, toInfoId, progressWrapper);
                
                //undo the checkouts performed by this process (unless checked out by someone else)
                for (int i = 0; i < allDocsToMove.Count; ++i)
                {
                    IDocumentInfo docInfo = allDocsToMove[i];
                    if (prevCheckedOutGroup.ContainsKey(docInfo.ID))
                    {
                        // already checked out
                        continue;
                    }
                    DocumentDataTierManager.Instance.UndoCheckout(ref docInfo);
                }
                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.FOLDER, NotificationType.UPDATE, folderInfo, UserLogonContextHelper.LogonContext.UserId));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (DestinationFolderException)
            {
                throw;
            }
            catch (Exception e)
            {
                var msg = string.Format("Failed to move folder '{0}' to folder '{1}'.", folderToMove, parentFolderToMoveTo);
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        public void MoveAllToNewFsId(int existingFsId, int existingInfoId, int newFsId)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new string[] { AccessType.CREATE, AccessType.READ, AccessType.UPDATE });

                // The move is refused if even one document in the source InfoID is checked out.
                // The check runs before any archive is touched.
                int numCheckedOut = DocumentDataTierManager.Instance.GetCheckedOutCount(existingInfoId);
                if (numCheckedOut > 0)
                {
                    throw new DocumentCheckedOutException("Documents are checked out and cannot be moved.");
                }

                // The existing InfoID is passed as both source and target, so only the storage
                // area changes and folder rows do not need moving.
                DocumentArchiveAccessManager.Instance.MoveAll(existingFsId, existingInfoId, newFsId, existingInfoId);
                var mapOfMovedDocuments = DocumentDataTierManager.Instance.MoveAllToNewFsId(existingFsId, existingInfoId, newFsId); 

                foreach (var docId in mapOfMovedDocuments.Keys)
                {
                    if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docId, existingInfoId, NotificationType.UPDATE))
                        CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docId, "oe.doc", mapOfMovedDocuments[docId], Business.Notification.NotificationType.UPDATE.ToString(), null);

                    // Cached entries for moved documents are dropped so later reads reload them
                    // with their new FSID.
                    idToDocDict.Remove(docId);
                }
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (DocumentCheckedOutException)
            {
                throw;
            }
            catch (Exception e)
            {
                var msg = string.Format("Failed to move all documents from fsid '{0}' to fsid '{1}'.", existingFsId, newFsId);
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }
        
        public void MoveAll(int existingFsId, int existingInfoId, int newFsId, int newInfoId)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new string[] { AccessType.CREATE, AccessType.READ, AccessType.UPDATE });

                int numCheckedOut = DocumentDataTierManager.Instance.GetCheckedOutCount(existingInfoId);
                if (numCheckedOut > 0)
                {
                    throw new DocumentCheckedOutException("Documents are checked out and cannot be moved.");
                }

                DocumentArchiveAccessManager.Instance.MoveAll(existingFsId, existingInfoId, newFsId, newInfoId);
                var mapOfMovedDocuments = DocumentDataTierManager.Instance.MoveAll(existingFsId, existingInfoId, newFsId, newInfoId);
                // Unlike MoveAllToNewFsId, the InfoID changes here, so folder records are moved
                // along with the documents.
                DocumentFolderDataTierManager.Instance.MoveAll(existingInfoId, newInfoId);

                foreach (var docId in mapOfMovedDocuments.Keys)
                {
                    // Reindexing is keyed to the new InfoID because the documents now belong to
                    // it.
                    if(!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docId, newInfoId, NotificationType.UPDATE))
                        CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docId, "oe.doc", mapOfMovedDocuments[docId], Business.Notification.NotificationType.UPDATE.ToString(), null);

                    idToDocDict.Remove(docId);
                }
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (DocumentCheckedOutException)
            {
                throw;
            }
            catch (Exception e)
            {
                var msg = string.Format("Failed to move all documents from fsid '{0}' to fsid '{1}'.", existingFsId, newFsId);
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        public List<IDocumentInfo> Copy(IDocumentInfo docInfo, int toFsId, int toInfoId, int toFolder, int toParentDocId, string copiedDocumentName, bool includeChildDocs = true)
        {
            if (string.IsNullOrEmpty(copiedDocumentName))
            {
                var msg = "A valid coppiedDocumentName must be supplied.";
                CMSLogger.Logger.Error("Cannot create template document. " + msg);
                throw new ArgumentException(msg);
            }

            long startTime = DateTime.Now.Ticks;

			int requestedDocId = docInfo.ID;
			docInfo = GetDocument(docInfo.ID);
			if (docInfo == null)
			{
				throw new CMSException("Failed to find document with id=" + requestedDocId);
			}

			string message = string.Empty;
            // The copy name is made unique in the target folder first, so validation checks the
            // name that will actually be stored.
            copiedDocumentName = copyNameGenerator.GenerateCopyName(copiedDocumentName, toFolder);
			if (!DocumentHelper.IsValidDocumentName(docInfo, copiedDocumentName, toFolder, ref message))
			{
				throw new ValidationException(message);
			}

            // A document cannot become its own parent. This is checked before permissions so the
            // call fails without side effects.
            if (docInfo.ID == toParentDocId)
            {
                throw new CMSException("Cannot copy a document onto itself");
            }

            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new string[] { AccessType.CREATE });

                //copy shortcut if shortcut and return that shortcut
                if (docInfo is IDocumentShortcutInfo)
                {
           
                        // A shortcut copy only duplicates the shortcut record in the new location.
                        // No archive file or children are copied.
                        var shortcutInfo = DocumentShortcutHelper.CopyShortcut(docInfo as IDocumentShortcutInfo);
                        shortcutInfo.FolderID = toFolder;
                        shortcutInfo.FSID = toFsId;
                        shortcutInfo.InfoID = toInfoId;
                        var createdShortcut = (IDocumentInfo)CreateShortcut(shortcutInfo, null);
                        var returnList = new List<IDocumentInfo>();
                        returnList.Add(createdShortcut);
                        return returnList;
                }

                //get an archive file
                string filename = DocumentArchiveAccessManager.Instance.Fetch(docInfo);
                // The archive must exist on disk because the new document is imported from that
                // file.
                if (!FileSystemLayer.FileExists(filename))
                {
                    throw new CMSException(string.Format("Physical Document [{0}] not found on filesystem", docInfo));
                }

                DateTime now = DateTimeUtil.CurrentUtcTime;

                IDocumentInfo newDoc = new DocumentInfo(docInfo.Model, docInfo.AccessControlList, true);
                newDoc.InfoID = toInfoId;
                newDoc.FSID = toFsId;
                newDoc.Created = now;
                newDoc.Modified = now;
                newDoc.Name = copiedDocumentName;
                newDoc.FolderID = toFolder;
                newDoc.Size = docInfo.Size;
                // The copy starts unowned and not checked out, with both site fields reset to 0.
                newDoc.MasterSite = 0;
                newDoc.OwnerSite = 0;
                newDoc.Owner = InfoBase.INVALID_ID;

                //copy metadata
                var hydratedSourceDoc = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.DOCUMENT, docInfo.ID);
                foreach (var attribute in hydratedSourceDoc.Attributes)
                {
                    //skip one to many attributes
                    if (attribute.Value is OneToManyCollection) continue;

                    //check attribute roles          
                    var attributeRoles = new List<string>(EntityUtil.GetRoles(attribute.Model));
                    // Roles come from the model's roles plus its ID attribute split on ';'. For
                    // example "a;b" adds "a" and "b", and empty pieces are skipped below.
                    attributeRoles.AddRange(attribute.Model.Attributes.GetString(KnownModelAttributeNames.ID, string.Empty).Split(';'));
                    var skipFromCopy = false;
                    foreach (var role in attributeRoles)
                    {
                        if (string.IsNullOrWhiteSpace(role)) continue;

                        // Role names are compared without regard to case, so "Do_Not_Copy" and
                        // "do_not_copy" match alike.
                        if (KnownDocumentAttributeRoles.DO_NOT_COPY.Contains(role, StringComparer.CurrentCultureIgnoreCase))
                        {
                            skipFromCopy = true;
                            break;
                        }
                    }

                    if (!skipFromCopy)
                        newDoc[attribute.Model.Name].Value = attribute.Value;
                }

                //attach a fileinfo to the clone so new file gets saved to disk
                FileTransferContext context2 = new FileTransferContext();
                context2.UniqueName = filename;
                context2.FsId = toFsId;
                context2.InfoId = toInfoId;

                //if nesting in document, collect the parent doc from doc id
                //it is ensured parent doc is directly passed to import linked, to avoid deep import linked loop
                IDocumentInfo parentDoc = null;
				// -1 means no parent document. Otherwise the parent object itself is passed to
				// ImportLinked.
				if (!(toParentDocId == -1))
				{
					parentDoc = GetDocument(toParentDocId);
				}
				// The final argument and comment make ImportLinked store the archived file as a
				// new document and record where it was copied from.
				ImportLinked(ref newDoc, parentDoc, context2, string.Format("Created from a Copy of document '{0}:{1}'", docInfo.ID, docInfo.Name), true);
                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug("Copied document '" + copiedDocumentName + "' to " + filename);
                    CMSLogger.Logger.Debug("DocumentMgmtSession::Copy() executed in " + TimeSpan.FromTicks(DateTime.Now.Ticks - startTime));
                }

                //copy referenced documents if required
                var copiedDocuments = new List<IDocumentInfo>();
                copiedDocuments.Add(newDoc);
                if (includeChildDocs)
                {
                    var childDocs = GetChildDocuments(docInfo.ID, false);
                    foreach (var childDoc in childDocs)
                    {
                        // Each child is copied recursively under the new document, keeping its own
                        // name, which may still be made unique in the folder. Grandchildren are
                        // copied too, because includeChildDocs defaults to true.
                        copiedDocuments.AddRange(Copy(childDoc, toFsId, toInfoId, toFolder, newDoc.ID, childDoc.Name));
                    }
                }

                return copiedDocuments;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                var msg = string.Format("Failed to copy document to '{0}'", copiedDocumentName);
                CMSLogger.Logger.Error(msg, ex);
                throw new CMSException(msg);
            }
        }

        public IFolderInfo Copy(IFolderInfo folderToCopy, IFolderInfo parentFolderToCopyTo, int toFsId, int toInfoId, IProgressServerUpdater progressUpdater)
        {
            if (folderToCopy == null || parentFolderToCopyTo == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new string[] { AccessType.CREATE });

                var sourceFolderInfo = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(folderToCopy.ID);
                var destinationFolderInfo = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(parentFolderToCopyTo.ID);
                var pathToParent = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(destinationFolderInfo.ID);

                //do not allow copying of a parent into its child folder
                foreach (var f in pathToParent.Path)
                {
                    // As with the folder move, a destination inside the source would make the copy
                    // recurse into its own output.
                    if (f.ID == sourceFolderInfo.ID)
                    {
                        throw new DestinationFolderException("The destination folder is a subfolder of the source folder.");
                    }
                }

                return CopyFolderRecursive(sourceFolderInfo, destinationFolderInfo, toFsId, toInfoId, progressUpdater);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (DestinationFolderException)
            {
                throw;
            }
            catch (Exception e)
            {
                var msg = string.Format("Failed to copy folder '{0}' to folder '{1}'.", folderToCopy, parentFolderToCopyTo);
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        public Audit.DocumentHistoryInfo Log(IDocumentInfo docInfo, string action, string comment, DateTime? dateTime = null)
        {
            if (docInfo == null || string.IsNullOrEmpty(action))
            {
                throw new ArgumentNullException();
            }

            // Timestamps are always stored in UTC. With no value the current UTC time is used. A
            // supplied value of unspecified kind is treated as local time by ToUniversalTime
            // before conversion.
            if (!dateTime.HasValue)
            {
                dateTime = DateTimeUtil.CurrentUtcTime;
            }
            else
            {
                dateTime = dateTime.Value.ToUniversalTime();
            }

            try
            {
                // A shortcut records its own Version, while a normal document records the id of
                // its latest stored version.
                var auditInfo = new Audit.DocumentHistoryInfo()
                {
                    Action = action,
                    DocumentId = docInfo.ID,
                    UserId = UserLogonContextHelper.LogonContext.UserId,
                    Timestamp = dateTime.Value,
                    Comment = comment,
                    Version = docInfo.VersionTag,
                    VersionId = (docInfo is IDocumentShortcutInfo)? docInfo.Version : GetLatestVersionId(docInfo.ID)
                };

                DocumentAuditDataTier.Instance.Create(auditInfo);
                // Logging reindexes the document so the new history entry becomes searchable.
                if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docInfo, NotificationType.UPDATE))
                    CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docInfo.ID, "oe.doc", docInfo.Name, Business.Notification.NotificationType.UPDATE.ToString(), docInfo);

                return auditInfo;
            }
            catch (Exception e)
            {
                string msg = "Failed to log an audit entry for document " + docInfo;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        public int GetPageCount(int docId)
        {
            return GetPageCount(GetDocument(docId));
        }

        public int GetPageCount(IDocumentInfo documentInfo)
        {
            //get archived location
            var absPath = DocumentArchiveAccessManager.Instance.Fetch(documentInfo);
            // A missing archive is logged and reported as 0 pages instead of throwing.
            if (!FileSystemLayer.FileExists(absPath))
            {
                CMSLogger.Logger.Error(string.Format("Get page count failed: {0} [{1}] not found at {2}.", documentInfo.ID, documentInfo.Name, absPath));
                return 0;
            }

            //create temp file
            var globalTempFile = FileSystemLayer.GetTempFileName(Path.GetExtension(documentInfo.Name));
            // The archive may be encrypted, so a plain copy is made for the counter.
            FileSystemLayer.FileCopyOrDecrypt(absPath, globalTempFile);
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + globalTempFile + "'");

            //defer to filename version
            int result = GetPageCount(globalTempFile, documentInfo.Name);

            //delete temp file  
            FileSystemLayer.TryDeleteIfExists(globalTempFile);

            return result;
        }

        public int GetPageCount(string filename, string docname = "")
        {
            // When no document name is given, the file name from the path is used instead, for
            // example "a.pdf" from "C:\tmp\a.pdf".
            return LuceneHelper.GetSearchPageCount(filename, 
                string.IsNullOrEmpty(docname) ? Path.GetFileName(filename) : docname
                , extIndexerDict);
        }
    }
}
