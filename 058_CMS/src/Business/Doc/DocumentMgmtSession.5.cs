using CMS.Shared;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CMS.Business.Util;
using CMS.Business.Search;
using System.Transactions;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Audit;
using CMS.Business.Security.Shared;
using CMS.Business.Archive;
using CMS.Business.DataDriven;
using CMS.Ui.DataDriven.Hooks;
using CMS.Business.User;
using CMS.Data;
using CMS.Data.Doc;
using CMS.Data.User;
using CMS.Config;
using CMS.Business.Notification;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Exceptions;
using CMS.Business.FollowUp;
using CMS.Business.Exceptions;
using CMS.Business.Configuration;
using System.Collections.Concurrent;

namespace CMS.Business.Doc
{
	/// <summary>
	/// Session class that manages all the document information in the system.
	/// </summary>
	/// <remarks>
	/// The Document Session is used for all document related activites like
	/// checkin, checkout, creating versions, getting versions, ...
	/// </remarks>
	public partial class DocumentMgmtSession : AMgmtSession, IDeleteDocumentMgmtSession, IDocumentMgmtSession, IFollowUpMgmtSession, IActivityMgmtSession, IDocumentMgmtSessionContentIndexer, IConfigurableSession, IDocumentCache, ICustomDMS
	{
		#region Public Methods

		#region Find Operations

		/// <summary>
		/// Finds all shortcuts for the given document.
		/// </summary>
		/// <param name="documentId">The id of the document to find shortcuts for.</param>
		/// <returns>A list of document shortcuts for the given document.</returns>
		public List<IDocumentShortcutInfo> FindShortcuts(int documentId)
		{
			// Any failure below, including the type check on the returned rows, is logged once and
			// rethrown as a CMSException that carries the document id.
			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;

				// This checks READ against the shortcut model, not the document model. A user with
				// document rights but no shortcut rights fails here.
				RoleController.Instance.Check(ShortcutModel.ModelName, new List<string>(new string[] { "READ" }), logonContext.UserId);

				List<IDocumentShortcutInfo> shortcuts = new List<IDocumentShortcutInfo>();
				List<IDocumentInfo> docs = DocumentDataTierManager.Instance.FindShortcuts(documentId);

				foreach (IDocumentInfo docInfo in docs)
				{
					// One row that is not a shortcut aborts the whole call. No partial list is
					// returned.
					if (!(docInfo is IDocumentShortcutInfo))
					{
						throw new CMSException("FindShortcuts returned a document that was not an IDocumentShortcutInfo ");
					}

					shortcuts.Add(docInfo as IDocumentShortcutInfo);
				}

				return shortcuts;
			}
			catch (Exception ex)
			{
				string msg = string.Format("Failed to find shortcuts for document {0}", documentId);

				CMSLogger.Logger.Error(msg, ex);

				throw new CMSException(msg, ex);
			}
		}

		#endregion

		#region Utility Methods

		/// <summary>
		/// Permanently deletes (aka purge) the documents.
		/// </summary>
		/// <param name="docInfos">A list of IDocumentInfo objects.</param>
		/// <returns>True if the document was deleted otherwise false.</returns>
		public bool PermanentlyDeleteDocuments(List<IDocumentInfo> docInfos)
		{
			// This stays true unless a purge throws. A failure throws straight out, so the method
			// never returns false.
			bool success = true;

			// An empty list is a successful no-op. A null list throws a NullReferenceException
			// here.
			if (docInfos.Count == 0)
				return success;

			// Documents are purged one at a time, with no shared transaction. If the third of five
			// fails, the first two stay purged and the last two are never attempted.
			foreach (IDocumentInfo info in docInfos)
			{
				try
				{
				    PermanentlyDeleteDocument(info);
				}
				catch (Exception ex)
				{
					success = false;
					throw new CMSException(string.Format("Failed to permanently delete document {0}", info.ID), ex);
				}
			}

			return success;
		}

		/// <summary>
		/// Permanently deletes (aka purge) the document.
		/// </summary>
		/// <param name="docInfo">IDocumentInfo object.</param>
		public void PermanentlyDeleteDocument(IDocumentInfo docInfo)
		{
			if (docInfo == null)
			{
				throw new ArgumentNullException("docInfo");
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;

				CheckFeaturePermissions(DocumentModel.ModelName, logonContext, new string[] { "DELETE" });

				// The type is captured before the purge so the audit row below can choose its
				// version id.
				bool docIsShortcut = docInfo is IDocumentShortcutInfo;

				// History is written only when the archive reports a purge. A false result leaves
				// no audit row and no log entry.
				if (DocumentArchiveAccessManager.Instance.Purge(docInfo))
				{
					DocumentHistoryInfo docHistoryInfo = new DocumentHistoryInfo();
					docHistoryInfo.DocumentId = docInfo.ID;
					docHistoryInfo.UserId = logonContext.UserId;
					docHistoryInfo.Action = DocumentHistoryInfo.Operations.PERMANENTLY_DELETED;

					// The document may be a shortcut so check type
					docHistoryInfo.VersionId = docIsShortcut ? (docInfo as IDocumentShortcutInfo).VersionId : GetLatestVersionId(docInfo.ID);

					DocumentAuditDataTier.Instance.Create(docHistoryInfo);

					CMSLogger.Logger.Info(string.Format("User {0} permanently deleted document {1}", logonContext.UserId, docInfo.ID));
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException(string.Format("Failed to permanently delete document {0}", docInfo.ID), ex);
			}
		}

		/// <summary>
		/// Gets a previously deleted document.
		/// </summary>
		/// <param name="documentId">The id of the document.</param>
		/// <returns>The regenerated document. If no deleted document is available null is returned. 
		/// This can happen if the document was permanently deleted through a purge or the document does not exist.</returns>
		public IDocumentInfo GetDeletedDocumentById(int documentId)
		{
			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;

				// Viewing deleted documents needs only READ on the document model, not DELETE.
				CheckFeaturePermissions(DocumentModel.ModelName, logonContext, new string[] { "READ" });

				List<IDocumentInfo> docInfos = DocumentDataTierManager.Instance.GetDeletedDocumentById(documentId);

				// No rows means the document was purged or never existed. The caller gets null,
				// not an exception.
				if (docInfos.Count == 0)
				{
					return null;
				}

				// More than one row for an id is treated as an error. The catch below rethrows it
				// wrapped a second time.
				if (docInfos.Count > 1)
				{
					throw new CMSException(string.Format("More than one deleted document found for id", documentId));
				}

				return docInfos[0];
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException(string.Format("Failed to retrieve deleted document for id", documentId), ex);
			}
		}

		/// <summary>
		/// Gets a list of previously deleted documents without their binary form. 
		/// </summary>
		/// <param name="infoIds">A list of document ids.</param>
		/// <returns>A list of IDocumentInfo containing the deleted documents without their binary form.</returns>
		/// <remarks>If a document id does not exist or there is no deleted document for that id the database marker will
		/// be ignored.</remarks>
		public List<IDocumentInfo> GetDeleted(List<int> infoIds)
		{
			// Only null is rejected. An empty id list is passed through to the data tier.
			if (infoIds == null)
			{
				throw new ArgumentNullException("infoIds");
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;

				CheckFeaturePermissions(DocumentModel.ModelName, logonContext, new string[] { "READ" });

				List<IDocumentInfo> infos = DocumentDataTierManager.Instance.GetDeleted(infoIds);
				List<IDocumentInfo> deletedDocs = new List<IDocumentInfo>();

				// The data tier can return markers with no archived copy. Only ids that the
				// archive still holds are returned, so the result can be shorter than the input.
				foreach (IDocumentInfo docInfo in infos)
				{
					// Determine if the document has a deleted version
					if (DocumentArchiveAccessManager.Instance.Exists(docInfo))
					{
						deletedDocs.Add(docInfo);
					}
				}

				return deletedDocs;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException(string.Format("Failed to retrieve deleted documents for info ids"), ex);
			}
		}

		/// <summary>
		/// Gets deleted documents between a range.
		/// </summary>
		/// <param name="from">The start of the range.</param>
		/// <param name="to">The end of the range.</param>
		/// <returns>All deleted documents without their binary form between the given range.</returns>
		public BatchCollection<IDocumentInfo> GetDeleted(int from, int to)
		{
			// Equal bounds are allowed. Only a reversed range is rejected.
			if (to < from)
			{
				throw new ArgumentException("To query position cannot be less than query from position");
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;

				CheckFeaturePermissions(DocumentModel.ModelName, logonContext, new string[] { "READ" });

				BatchCollection<IDocumentInfo> infos = DocumentDataTierManager.Instance.GetDeleted(to, from);
				List<IDocumentInfo> deletedDocs = new List<IDocumentInfo>();

				// The same archive filter applies to each batch, so a batch can return fewer items
				// than the range asked for.
				foreach (IDocumentInfo docInfo in infos.Items)
				{
					// Determine if the document has a deleted version
					if (DocumentArchiveAccessManager.Instance.Exists(docInfo))
					{
						deletedDocs.Add(docInfo);
					}
				}

				// Total is the count after filtering this batch, not the overall number of deleted
				// documents. Paging by Total alone can stop early.
				BatchCollection<IDocumentInfo> deleted = new BatchCollection<IDocumentInfo>();
				deleted.Items = deletedDocs;
				deleted.Total = deletedDocs.Count;
				return deleted;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException(string.Format("Failed to retrieve deleted documents between {0} and {1}", from, to), ex);
			}
		}

		/// <summary>
		/// Gets a mapping of the document id to the respective access control for all specified documents
		/// </summary>
		/// <param name="documentIds">The list of document ids to get the access control lists for.</param>
		/// <returns>A map of the document id to the associated access control object, or an emtpy dictionary if issue occurs.</returns>
		public Dictionary<int, AccessControlList>  GetAccessControlLists(List<int> documentIds)
		{
			// An empty list returns an empty map without a data-tier call. A null list throws a
			// NullReferenceException.
			if (documentIds.Count == 0)
				return new Dictionary<int, AccessControlList>();
			return DocumentDataTierManager.Instance.GetAccessControlLists(documentIds);
		}

		#endregion

		#endregion

		/// <summary>
		/// Move the document shortcut from the current folder to a given target
		/// folder and target infotype.  Also sets the parent document id.
		/// </summary>
		/// <param name="docInfo">the document to move.</param>
		/// <param name="toFsid">folder/search service of the destination folder.</param>
		/// <param name="toInfoId">infotype id of the destination folder.</param>
		/// <param name="toFolderId">id of the destination folder.</param>
		/// <param name="toParentDocumentId">id of the parent of the document to move.</param>
		/// <returns>The moved document and its child documents.</returns>
		/// <exception cref="CMSException">
		/// on error.
		/// </exception>
		private List<IDocumentInfo> MoveShortcutDocument(IDocumentInfo docInfo,
			int toFsid, int toInfoId,
			int toFolderId,
			int toParentDocumentId)
		{
			// -1 is the "unset" id for the destination values. The parent document id is not
			// checked, so -1 there is passed through.
			if (docInfo == null ||
				toFsid == -1 ||
				toInfoId == -1 ||
				toFolderId == -1)
			{
				throw new ArgumentNullException();
			}

			// Refresh the document info to make sure it has not been 
			// removed during the checkout.
			// If it has thrown an exception and optimisitically release the lock
			int docId = docInfo.ID;

			// The caller's copy may be stale. Moving the re-read copy keeps the name check and the
			// folder id given to PerformMove current.
			docInfo = GetDocument(docId);

			if (docInfo == null)
			{
				String message = string.Format("Failed to move document as document was not found - {0}", docId);

				CMSLogger.Logger.Error(message);

				throw new CMSException(message);
			}

			string errorMessage = string.Empty;

			// The name is checked against the destination folder before anything is moved. A clash
			// fails with no change made.
			if (!DocumentHelper.IsValidDocumentName(docInfo, docInfo.Name, toFolderId, ref errorMessage))
			{
				throw new ValidationException(errorMessage);
			}

			try
			{
				// Before the move get the child documents
				List<IDocumentInfo> childDocs = this.GetChildDocuments(docInfo.ID, true);
				List<IDocumentInfo> moved = new List<IDocumentInfo>();

				// The parent moves first. Each child below is then pointed at the parent's id in
				// its new location.
				PerformMove(docInfo, toFsid, toInfoId, toFolderId, toParentDocumentId);
				moved.Add(docInfo);

				// Set the new parent document the document
				docInfo.ParentDocumentId = toParentDocumentId;

				// Update any child documents to point to new parent folder. This work in conjuction with the updates from the stored procedure.
				foreach (IDocumentInfo childInfo in childDocs)
				{
					// Children keep the parent document's id as their parent but take the
					// destination folder, infotype and folder service.
					PerformChildMove(childInfo, toFsid, toInfoId, toFolderId, docInfo.ID);
					moved.Add(childInfo);
				}

				int userId = UserLogonContextHelper.LogonContext.UserId;

				NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationMgmtSession.DocumentUpdatedEvent, docInfo, userId));

				// Child notifications fire only after every move has succeeded, so listeners never
				// see a half-moved set. PerformMove also fires its own update per document.
				foreach (var childDoc in childDocs)
				{
					NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationMgmtSession.DocumentUpdatedEvent, childDoc, userId));
				}

				return moved;
			}
			catch (Exception e)
			{
				string msg = string.Format("Failed to move shortcut document {0} for user [{1}]", docInfo, UserLogonContextHelper.LogonContext.UserId);

				CMSLogger.Logger.Error(msg, e);

				// The original exception is logged here but not attached to the thrown one.
				throw new CMSException(msg);
			}
		}

        /// <summary>
        /// Copy the folder object to a new parent folder object in the same DMS.
        /// </summary>
        /// <param name="folderToCopy">IFolderInfo folder to copy</param>
        /// <param name="parentFolderToCopyTo">IFolderInfo target folder to copy the folder into</param>
        /// <param name="toFsId">int for folder system id for the current dms</param>
        /// <param name="toInfoId">int for folder info id for the current dms</param>
        /// <param name="progressUpdater">IProgressServerUpdater for Progress notification  </param>
        /// <returns>new copy of the folder to copy.</returns>
        private IFolderInfo CopyFolderRecursive(IFolderInfo folderToCopy, IFolderInfo parentFolderToCopyTo, int toFsId, int toInfoId, IProgressServerUpdater progressUpdater)
		{
			// The target subfolder is created first so the copied documents have a folder id to go
			// into.
			IParentFolderInfo fc  = DocumentFolderMgmtSessionSingleton.Instance.CreateSubFolder(parentFolderToCopyTo.ID, folderToCopy.Name) as IParentFolderInfo;

            //copy the documents in the current folder
			List<IDocumentInfo> docs = GetDocuments(folderToCopy.ID);

			foreach (IDocumentInfo docInfo in docs)
			{
                //update progress bar if described
				try { progressUpdater.Update(1, 1, string.Format("Copying '{0}'", docInfo.Name)); } catch(Exception) {  }

                // -1 means no parent document. Each copy keeps its source name.
                Copy(docInfo, toFsId, toInfoId, fc.ID,  -1, docInfo.Name, true);
			}

            //find the sub folders and copy them after the documents in the current folder
			List<IFolderInfo> subFolders = DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folderToCopy.ID);

			// Subfolders are copied depth-first after the current folder's documents. Tree depth
			// bounds the recursion depth.
			foreach (IFolderInfo subFolder in subFolders)
			{
				CopyFolderRecursive(subFolder, fc, toFsId, toInfoId, progressUpdater);
			}

			return fc;
		}

		/// <summary>
		/// Gets all documents from the folder using an iterative approach.
		/// </summary>
		/// <param name="folderInfo"></param>
		/// <param name="recursive"></param>
		/// <param name="applySecurity"></param>
		/// <returns></returns>
		private List<IDocumentInfo> GetAllDocuments(IFolderInfo folderInfo, bool recursive, bool applySecurity)
		{
			List<IDocumentInfo> allDocuments = null;
			if (applySecurity)
			{
				// This path filters by the caller's rights. The branch below reads the raw folder
				// contents with no security applied.
				allDocuments = GetDocuments(folderInfo.ID);
			}
			else
			{
				allDocuments = DocumentDataTierManager.Instance.GetDocuments(folderInfo.ID, null, null, false, false).Values;
			}
			if (recursive)
			{
				List<IFolderInfo> subFolders = DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folderInfo.ID);
				foreach (IFolderInfo subFolder in subFolders)
				{
					// Results are appended into the list returned for the top folder, in
					// depth-first order.
					allDocuments.AddRange(GetAllDocuments(subFolder, recursive, applySecurity));
				}
			}
			return allDocuments;
		}

		/// <summary>
		/// Moves the current folder from either the root folder or from any folder and moves it to the specified folder.
		/// Documents/sub-folders get the info type/folder system id of the new parent folder.
		/// </summary>
		/// <param name="folderToMove">The folder to move</param>
		/// <param name="parentFolderToMoveTo">The folder to move to (cannout be null).</param>
		/// <param name="toFsId"></param>
		/// <param name="toInfoId"></param>
		/// <returns>The moved folder</returns>
		private IFolderInfo MoveFolderRecursive(IFolderInfo folderToMove, IFolderInfo parentFolderToMoveTo, int toFsId, int toInfoId, ProgressWrapper progress)
		{
			// The folder row is moved first. The documents are then moved within the same folder
			// id only to take the new folder service and infotype.
			DocumentFolderMgmtSessionSingleton.Instance.Move(folderToMove, parentFolderToMoveTo);

			List<IDocumentInfo> docs = GetDocuments(folderToMove.ID);

			foreach (IDocumentInfo documentInfo in docs)
			{
				// The progress count advances once per document, not per folder.
				progress.UpdateNext(string.Format("Moving '{0}'", documentInfo.Name));

				Move(documentInfo, toFsId, toInfoId, folderToMove.ID, -1);
			}

			List<IFolderInfo> subFolders = DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folderToMove.ID);

			foreach (IFolderInfo subFolder in subFolders)
			{
				// Subfolders stay under this folder, which keeps its id, so only their service and
				// infotype change.
				MoveFolderRecursive(subFolder, folderToMove, toFsId, toInfoId, progress);
			}
			return folderToMove;
		}

		private List<IDocumentInfo> GetAllowedDocuments(List<IDocumentInfo> documents, UserLogonContext context, IList<string> operations)
		{
			// An empty input list is returned as is, not as a copy.
			if (documents.Count == 0)
				return documents;
			List<IDocumentInfo> ret = new List<IDocumentInfo>();
			
			IUserInfo user = UserDataSession.Instance.FindByPrimaryKey(context.UserId);
						
			foreach (IDocumentInfo doc in documents)
			{
				// Documents whose infotype has no cached library skip the library rules and go
				// straight to the ACL check at the end.
				if (DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(doc.InfoID))
				{
					var library = DocumentLibraryUtil.Instance.LibraryCache[doc.InfoID];

					// check if priv. library of the user
					int userId = InfoBase.INVALID_ID;
					// A library named by a user id marks a personal library. When the name is not
					// numeric, TryParse leaves 0, so only a user with id 0 could match.
					int.TryParse(library.Name, out userId);

					// In the user's own private tagged feature library, only the ACL decides. The
					// owner-role check below is skipped.
					if (userId == user.ID && library.IsFeature && library.IsPublic == false && library.HasTags)
					{
						if (AccessControlListController.HasPermission(user, doc.ModelId, doc.AccessControlList, operations))
						{
							ret.Add(doc);
						}
						continue;
					}

					// The following logic has been placed here since the Document Name is used for permission instead to
					// the Portal field.
					if (library.IsPublic == false)
					{
						// Private library so check if user is in one of the library owners
						bool userIsOwner = false;

						foreach (IUserRoleInfo roleInfo in library.Owners)
						{
							if (user.HasRole(roleInfo.Name))
							{
								userIsOwner = true;
								break;
							}
						}

						if (!userIsOwner)
						{
                            // Continue to next document
							continue;
						}
					}
				}
				if (AccessControlListController.HasPermission(user, doc.ModelId, doc.AccessControlList, operations))
				{
					ret.Add(doc);
				}
			}

			return ret;
		}

		#region Mgmt session Helper methods.
		/// <summary>
		///	Check business rules for document CRUDT operations
		/// </summary>
		/// <param name="featureName">the name of the feature as in the Feature table.</param>
		/// <param name="logonContext">the logon context.</param>
		/// <param name="operations">a list of operations that the current user will be checked 
		/// to see if they can perform the operation.</param>
		private void CheckFeaturePermissions(string featureName,
			UserLogonContext logonContext,
			IList<String> operations)
		{
            // The check is made against the document model's name, whichever feature name is
            // passed. If that model is not loaded, no role check happens.
            var model = DocumentModel;
            if (model == null)
            {
                return;
            }
            RoleController.Instance.Check(model.ModelName, operations, logonContext.UserId);
		}

		private void CheckAclPermissions(string featureName, AccessControlList accessControlList, UserLogonContext logonContext, IList<string> operations)
		{
			// If the named model is not loaded, the ACL check is skipped. Any other feature name
			// is always checked.
			if (featureName == ShortcutModel.ModelName)
			{
				if (ShortcutModel == null)
					return;
			}
			else if (featureName == DocumentModel.ModelName)
			{
				if (DocumentModel == null)
					return;
			}

			IUserInfo user = UserDataSession.Instance.FindByPrimaryKey(logonContext.UserId);

			AccessControlListController.Check(user, featureName, accessControlList, operations);
		}

		private DataDriven.IDataDrivenModel ShortcutModel
		{
			get
			{
				return DDMdlCache.Instance.GetModel("oe.docshortcut");
			}
		}

		private DataDriven.IDataDrivenModel DocumentModel
		{
			get
			{
				return DDMdlCache.Instance.GetModel("oe.doc");
			}
		}

		private List<IDocumentInfo> GetRootDocumentsRecursive(IFolderInfo folderInfo, List<IDocumentInfo> documents)
		{
			List<IDocumentInfo> rootDocuments = new List<IDocumentInfo>();
			List<IFolderInfo> subFolders = DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folderInfo.ID);

			foreach (IFolderInfo subFolder in subFolders)
			{
				rootDocuments.AddRange(GetDocuments(subFolder.ID));

				GetRootDocumentsRecursive(subFolder, documents);
			}

			return rootDocuments;
		}

		private int AddDocument(ref IDocumentInfo documentInfo, IDocumentInfo parentDocInfo, int userId)
		{
			if (CMSLogger.Logger.IsDebugEnabled)
				CMSLogger.Logger.Debug(string.Format("Adding the document [{0}] to {1} for User {2}.", documentInfo.Name, documentInfo.InfoID, userId));
			
			// When enabled (off by default), the supplied modified date is replaced with the
			// current UTC time.
			if (CMSConfigurationSettings.GetConfigBoolean("cms.document.overwrite.dates", false))
			{
				documentInfo.Modified = DateTimeUtil.CurrentUtcTime;
			}
			
			// Setup a User Info object for hook processing
			IUserInfo userInfo = UserDataSession.Instance.FindByPrimaryKey(userId);

			// Check that we found the user
			if (userInfo == null)
			{
				CMSLogger.Logger.ErrorFormat("AddDocument:Could not lookup user {0}", userId);

				// Failures here return -1 instead of throwing, so callers must test the id.
				return -1;
			}

			// Run the Pre Hooks
			if (!DDHooksHelper.RunPreCreateHooks(documentInfo, userInfo, typeof(IDDServerCrudHook)))
			{
				CMSLogger.Logger.ErrorFormat("AddDocument: pre hooks failed for document {0}", documentInfo.ID);

				return -1;
			}

			// Set to invalid id for comparison later
			int id = -1;

			// A parent document creates a linked record. Otherwise a standalone document is
			// created.
			if (parentDocInfo == null)
				id = DocumentDataTierManager.Instance.Create(ref documentInfo);
			else
				id = DocumentDataTierManager.Instance.CreateLinked(ref documentInfo, parentDocInfo);

			// Run the Post Hooks
			if (!DDHooksHelper.RunPostCreateHooks(documentInfo, userInfo, typeof(IDDServerCrudHook)))
			{
				CMSLogger.Logger.Warn(string.Format("AddDocument: post hooks failed for document {0}", documentInfo.ID));

				return -1;
			}

			// Only a fully successful add raises the created event.
			NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationMgmtSession.DocumentCreatedEvent, documentInfo, userId));

			return id;
		}

		private void InternalUpdate(ref IDocumentInfo docInfo, int userId)
		{
			// Set the user in document info
			docInfo.LastModifiedBy = userId;

			if (docInfo is IDocumentShortcutInfo)
			{
				DocumentDataTierManager.Instance.UpdateShortcut(ref docInfo);
			}
			else
			{
				DocumentDataTierManager.Instance.Update(ref docInfo);
			}

			// The cache is refreshed after the write so later reads see the updated document.
			if (enableCaching)
				idToDocDict[docInfo.ID] = docInfo;

			// Trigger notification
			NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationMgmtSession.DocumentUpdatedEvent, docInfo, userId));

			// Workflow documents are queued by that helper. Only when it declines is the plain
			// index queue used, keyed by model name.
			if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docInfo, NotificationMgmtSession.DocumentUpdatedEvent))
			{
				CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docInfo.ID, (docInfo is IDocumentShortcutInfo) ? "oe.docshortcut" :
				"oe.doc", docInfo.Name, NotificationMgmtSession.DocumentUpdatedEvent.ToString(), docInfo);
			}
		}

		private Dictionary<int, IDocumentInfo> InternalCheckoutForMove(List<IDocumentInfo> allDocs)
		{
			UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
			List<IDocumentInfo> checkedOut = new List<IDocumentInfo>();
			Dictionary<int, IDocumentInfo> alreadyCheckedOut = new Dictionary<int, IDocumentInfo>();

			foreach (IDocumentInfo doc in allDocs)
			{
				// An owner of -1 means the document is not checked out and is free to take.
				if (doc.Owner == -1)
					continue;
				if (doc.Owner == logonContext.UserId)
					alreadyCheckedOut[doc.ID] = doc;
				else
					checkedOut.Add(doc);
			}

			// All documents are checked before any checkout, so a conflict leaves nothing checked
			// out by this call.
			if (checkedOut.Count > 0)
			{
				string message = string.Format("Cannot move folder. {0} document(s) are not available for checkout as they are checked out to other users.", checkedOut.Count);

				throw new CMSException(message);
			}

			for (int i = 0; i < allDocs.Count; i++)
			{
				IDocumentInfo doc = allDocs[i];
				if (alreadyCheckedOut.ContainsKey(doc.ID))
					continue;
				DocumentDataTierManager.Instance.Checkout(ref doc, logonContext.UserId, string.Empty);
				// Checked-out documents are dropped from the cache so the next read reflects the
				// new owner.
				if (idToDocDict.Contains(doc.ID))
				{
					idToDocDict.Remove(doc);
				}
			}

			// The caller gets the ones this user already held, so it can tell them apart from
			// those checked out here.
			return alreadyCheckedOut;
		}

		private void ThrowDocNotCheckedOutException(IDocumentInfo docInfo)
		{
			string message = string.Format("Document '{0}' not checked out", docInfo.Name);

			CMS.Business.Doc.Exceptions.DocumentNotCheckedOutException ex = new DocumentNotCheckedOutException(message);
			ex.DocumentName = docInfo.Name;

			CMSLogger.Logger.Error(message);

			throw ex;
		}

		private void PerformMove(IDocumentInfo docInfo, int toFsid, int toInfoId, int toFolderId, int toParentDocId)
		{
			UserLogonContext logonContext = UserLogonContextHelper.LogonContext;

			docInfo.LastModifiedBy = logonContext.UserId;

			bool isShortcutMove = docInfo is IDocumentShortcutInfo;

			// Get the user - needed for move hooks
			IUserInfo movingUser = UserDataSession.Instance.FindByPrimaryKey(logonContext.UserId);
			// With no user found, nothing is moved, no hooks run and nothing is logged beyond this
			// error. The caller is not told.
			if (movingUser == null)
			{
				CMSLogger.Logger.ErrorFormat("PerformMove:Failed to get user for id {0}", logonContext.UserId);

				return;
			}
			//Run the pre update hooks
			if (!DDHooksHelper.RunPreUpdateHooks(docInfo, movingUser, typeof(IDDServerCrudHook)))
			{
					CMSLogger.Logger.Warn(string.Format("PerformMove: pre update hook for {0}", docInfo.ID));
			}

			// The source folder id is read before it is overwritten below.
			DocumentDataTierManager.Instance.Move(docInfo.ID, toFsid, toInfoId, docInfo.FolderID, toFolderId, toParentDocId, isShortcutMove);

			if (!DDHooksHelper.RunPreUpdateHooks(docInfo, movingUser, typeof(IDDServerCrudHook)))
			{
				CMSLogger.Logger.Warn(string.Format("PerformMove: pre update hook for {0}", docInfo.ID));
			}

			// The in-memory copy is updated only after the data tier move succeeds.
			docInfo.FolderID = toFolderId;
			docInfo.FSID = toFsid;
			docInfo.InfoID = toInfoId;

			if (enableCaching)
				idToDocDict[docInfo.ID] = docInfo;

			NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationMgmtSession.DocumentUpdatedEvent, docInfo, logonContext.UserId));

			if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docInfo, NotificationMgmtSession.DocumentUpdatedEvent))
			{
				CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docInfo.ID, (docInfo is IDocumentShortcutInfo) ? "oe.docshortcut" :
				"oe.doc", docInfo.Name, NotificationMgmtSession.DocumentUpdatedEvent.ToString(), docInfo);
			}

			DocumentHistoryInfo docHistory = new DocumentHistoryInfo();
			docHistory.DocumentId = docInfo.ID;
			docHistory.UserId = logonContext.UserId;
			docHistory.Action = DocumentHistoryInfo.Operations.MOVED;
			docHistory.Timestamp = DateTimeUtil.CurrentUtcTime;

			// Shortcut may not have a version id so call different method.
			if (!(docInfo is IDocumentShortcutInfo))
			{
				docHistory.VersionId = GetLatestVersionId(docInfo.ID);
			}

			DocumentAuditDataTier.Instance.Create(docHistory);
			}
		#endregion
	}
}
