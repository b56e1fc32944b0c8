using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

using CMS.Business.Configuration;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Audit;
using CMS.Business.Doc.Folder;
using CMS.Business.Exceptions;
using CMS.Business.Feature;
using CMS.Business.Feature.Shared;
using CMS.Business.FollowUp;
using CMS.Business.Notification;
using CMS.Business.Search;
using CMS.Business.Security;
using CMS.Business.Security.Shared;
using CMS.Business.Userlist;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Cache;
using CMS.Config;
using CMS.Data;
using CMS.Data.Doc;
using CMS.Data.User;
using CMS.Ui.DataDriven.Hooks;

using log4net;

namespace CMS.Business.Doc
{
    /// <summary>
    /// Represents an implementation of an IDocumentMgmtSession object.
    /// </summary>
    public partial class DocumentMgmtSession : AMgmtSession, IDeleteDocumentMgmtSession, IDocumentMgmtSession, IFollowUpMgmtSession, IActivityMgmtSession, IDocumentMgmtSessionContentIndexer, IConfigurableSession, IDocumentCache, ICustomDMS
    {
        #region Relationships

        /// <summary>
        /// Adds a child document to document
        /// </summary>
        /// <param name="parentDocId">Parent documentId to add to.</param>
        /// <param name="childDocId">Child documentId to be added.</param>
        public void AddChildDocument(int parentDocId, int childDocId)
        {
            if (parentDocId == -1 || childDocId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "UPDATE" });

                DocumentDataTierManager.Instance.AddChildDocument(parentDocId, childDocId);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to add document to document relationship";
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }

        /// <summary>
        /// Removes a child document to document
        /// </summary>
        /// <param name="parentDocId">Parent documentId to remove from.</param>
        /// <param name="childDocId">Child documentId to be removed.</param>
        public void RemoveChildDocument(int parentDocId, int childDocId)
        {
            if (parentDocId == -1 || childDocId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "DELETE" });

                DocumentDataTierManager.Instance.RemoveChildDocument(parentDocId, childDocId);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to remove document to document relationship";
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }

        /// <summary>
        /// Gets child documents of a document.
        /// </summary>
        /// <param name="documentId">DocumentId.</param>
        /// <returns>Document info list.</returns>
        public List<IDocumentInfo> GetChildDocuments(int documentId, bool recursive)
        {
            if (documentId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "READ" });

                List<IDocumentInfo> docs = DocumentDataTierManager.Instance.GetChildDocuments(documentId, recursive);

                if (enableCaching)
                {
                    foreach (IDocumentInfo doc in docs)
                    {
                        idToDocDict[doc.ID] = doc;
                    }
                }

                return docs;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get child documents";
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }

        /// <summary>
        /// Adds the given document to a document folder.
        /// </summary>
        /// <param name="parentFolderId">The parent folder ID.</param>
        /// <param name="documentId">The document ID to be added to parent folder.</param>
        public void AddDocument(int parentFolderId, int documentId)
        {
            if (parentFolderId == -1 || documentId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "UPDATE" });

                DocumentDataTierManager.Instance.AddDocument(parentFolderId, documentId);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get add document";
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }

        /// <summary>
        /// Removes the given document from a document folder.
        /// </summary>
        /// <remarks>
        /// Handles relationships between the Folder and one or more documents.
        /// </remarks>
        /// <param name="parentFolderId">The parent folder ID.</param>
        /// <param name="documentId">The document ID to be removed from the parent folder.</param>
        public void RemoveDocument(int parentFolderId, int documentId)
        {
            if (parentFolderId == -1 || documentId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "DELETE" });

                DocumentDataTierManager.Instance.RemoveDocument(parentFolderId, documentId);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get remove document";
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }
        #endregion

        #region Document presentation operations, no auditing here really.

        /// <summary>
        /// Gets the count of checked out documents.
        /// </summary>
        /// <param name="infoId">.</param>
        /// <returns>Count of checked out documents.</returns>
        public int GetCheckedOutDocumentCount(int infoId)
        {
            UserLogonContext lc = UserLogonContextHelper.LogonContext;

            CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "READ" });

            return DocumentDataTierManager.Instance.GetCheckedOutCount(infoId);
        }

        /// <summary>
        /// Gets a list of documents that reside in this document folder.
        /// </summary>
        /// <param name="folderId">The document folder Id.</param>
        /// <returns>List of documents that reside in thsi document folder.</returns>
        public List<IDocumentInfo> GetDocuments(int folderId)
        {
            return GetDocuments(folderId, null, null, false, false).Values;
        }

        /// <summary>
        /// Get the documents matching the given query parameters by wrapping around the CMS wrapper
        /// </summary>
        /// <param name="parameters">The query parameters</param>
        /// <param name="attributes">The set of attributes to fetch</param>
        /// <param name="pageDetail">Page detail</param>
        /// <param name="includeDeleted">Flag to determine whether or not to include deleted documents.</param>
        /// <returns>The matching documents</returns>
        /// <exception cref="ArgumentNullException">if <paramref name="parameters">parameters</paramref> is null</exception>
        public DataDrivenPagedCollection<IDocumentInfo> GetDocuments(List<DDQueryParameter> parameters, List<string> attributes, DataDrivenPageDetail pageDetail, bool includeDeleted, bool includeLinked)
        {
            if (parameters == null || parameters.Count == 0)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "READ" });

                DataDrivenPagedCollection<IDocumentInfo> paging = DocumentDataTierManager.Instance.GetDocuments(parameters, attributes, pageDetail, includeDeleted, includeLinked);

                int size = paging.Values.Count;

                paging.Values = GetAllowedDocuments(paging.Values, lc, new[] { "READ" });

                paging.TotalRows -= size - paging.Values.Count;

                return paging;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get parameterised documents";
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }

        /// <summary>
        /// Gets a paged list of documents that reside in this folder.
        /// </summary>
        /// <param name="folderId">The document folder id.</param>
        /// <param name="attributes">The list of attributes to return.</param>
        /// <param name="pageDetail">Paging information to include or not.</param>
        /// <param name="includeDeleted">Flag to determine whether or not to include deleted documents.</param>
        /// <returns>The desired documents.</returns>
        public DataDrivenPagedCollection<IDocumentInfo> GetDocuments(int folderId, List<string> attributes, DataDrivenPageDetail pageDetail, bool includeDeleted, bool includeLinked)
        {
            if (folderId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                // Check document permission
                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "READ" });

                DataDrivenPagedCollection<IDocumentInfo> paging = DocumentDataTierManager.Instance.GetDocuments(folderId, attributes, pageDetail, includeDeleted, includeLinked);

                int size = paging.Values.Count;

                paging.Values = GetAllowedDocuments(paging.Values, lc, new[] { "READ" });

                paging.TotalRows -= size - paging.Values.Count;

                return paging;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get documents for folder " + folderId.ToString();
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }

        /// <summary>
        /// Gets a list of documents that match the data driven info
        /// </summary>
        /// <param name="infoDes">Data driven info</param>
        /// <returns>List of documents that match the given identifier.</returns>
        public List<IDocumentInfo> GetDocuments(IDDInfoDescriptor infoDes)
        {
            if (infoDes == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "READ" });

                return DocumentDataTierManager.Instance.GetDocuments(infoDes);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get documents for info " + infoDes.Name;
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }


        /// <summary>
        /// Gets a list of documents that match the given name.
        /// </summary>
        /// <remarks>If the given name is empty or null, an <see cref="ArgumentException"/> will be thrown.</remarks>
        /// <param name="documentName">The document name.</param>
        /// <returns>List of documents that match the given name.</returns>
        public List<IDocumentInfo> GetDocuments(string documentName)
        {
            if (string.IsNullOrEmpty(documentName))
            {
                throw new ArgumentException("documentName cannot be null or empty");
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "READ" });

                return GetAllowedDocuments(DocumentDataTierManager.Instance.GetDocuments(documentName), UserLogonContextHelper.LogonContext, new[] { "READ" });
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get documents by name " + documentName;
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }

        /// <summary>
        /// Gets a list of documents that reside in this document folder.
        /// </summary>
        /// <param name="fromDateTime">The from date time range.</param>
        /// <param name="toDateTime">The to date time range.</param>
        /// <param name="docTime">The document time, whether it is the Stored, Issued or Received time.</param>
        /// <returns>List of documents that reside in thsi document folder.</returns>
        public List<IDocumentInfo> GetDocuments(DateTime fromDateTime, DateTime toDateTime, DocumentTime docTime)
        {
            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "READ" });

                return GetAllowedDocuments(DocumentDataTierManager.Instance.GetDocuments(fromDateTime, toDateTime, docTime), UserLogonContextHelper.LogonContext, new[] { "READ" });
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get documents for date time range";
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }
        #endregion // Document Presentation

        #region Document Workflow

        public bool ChangeStatus(int docId, int newStatus)
        {
            UserLogonContext lc = UserLogonContextHelper.LogonContext;

            if (!docStatuses.ContainsKey(newStatus))
            {
                throw new ArgumentException(string.Format("Status number {0} is not a valid document status number", newStatus));
            }

            try
            {
                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "UPDATE" });

                IDocumentInfo docInfo = GetDocument(docId);

                if (docInfo == null)
                {
                    CMSLogger.Logger.Error("A valid document info must be supplied.");
                    return false;
                }

                if (!(docInfo.Owner == -1) && !(docInfo.Owner == lc.UserId))
                {
                    CMSLogger.Logger.Error("An update was attempted where the user was not the owner");
                    return false;
                }

                int oldStatus = docInfo.Status;

                if (oldStatus == newStatus)
                {
                    return false;
                }
                else
                {
                    docInfo.Status = newStatus;
                    InternalUpdate(ref docInfo, lc.UserId);

                    DocumentHistoryInfo history = new DocumentHistoryInfo();
                    history.DocumentId = docId;
                    history.UserId = lc.UserId;
                    history.Action = DocumentHistoryInfo.Operations.STATECHANGED;
                    history.Timestamp = DateTimeUtil.CurrentUtcTime;
                    history.VersionId = GetLatestVersionId(docId);

                    string oldStatusStr = "Not Set";
                    if (!(oldStatus == DefaultDocumentStatus.DOCUMENT_STATUS_NOT_SET))
                    {
                        oldStatusStr = docStatuses[oldStatus];
                    }
                    history.Comment = string.Format("Document status changed from '{0}' to '{1}'.", oldStatusStr, docStatuses[newStatus]);

                    DocumentAuditDataTier.Instance.Create(history);

                    return true;
                }
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to change document status", ex);
                return false;
            }
        }

        #region Document Status

        /// <summary>
        /// Gets a list of all document statuses from cache if not get it from db.
        /// </summary>
        /// <returns>List of all document statuses.</returns>
        public Dictionary<int, string> GetDocumentStatuses()
        {
            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "READ" });

                if (docStatuses.Count == 0)
                {
                    IUserListSession userListSession = SessionResolver.Resolve(typeof(IUserListSession), "UserListMgmtSession") as IUserListSession;

                    if (userListSession == null)
                    {
                        throw new CMSException("Failed to lookup UserListMgmtSession");
                    }

                    List<IUserListEntry> statuses = userListSession.GetUserListEntries("Document Status");

                    foreach (IUserListEntry status in statuses)
                    {
                        docStatuses.Add(status.ID, status.Name);
                    }
                }
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to retrieve document statuses", ex);
                return docStatuses;
            }

            return docStatuses;
        }
        #endregion // Document status

        #endregion

        /// <summary>
        /// Undelete a document and restore it to the given folder.
        /// Audit is updated accordingly.
        /// </summary>
        /// <param name="documentId">DocumentId to restore</param>
        public void Undelete(int documentId, int folderId)
        {
            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "UPDATE" });

                IDocumentInfo deletedDoc = GetDeletedDocumentById(documentId);

                if (deletedDoc == null)
                {
                    throw new CMSException(string.Format("Failed to find deleted document for {0}", documentId));
                }

                bool isShortcut = deletedDoc is IDocumentShortcutInfo;

                IFolderInfo folder = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(folderId);

                if (folder == null)
                {
                    throw new CMSException(string.Format("Cannot undelete document {0} as the folder {1} does not exist", documentId, folderId));
                }

                // undelete the document first
                DocumentDataTierManager.Instance.Undelete(documentId, folderId, isShortcut);

                // then record history
                DocumentHistoryInfo history = new DocumentHistoryInfo();
                history.DocumentId = documentId;
                history.UserId = lc.UserId;
                history.Action = DocumentHistoryInfo.Operations.RESTORED;
                history.VersionId = isShortcut ? (deletedDoc as IDocumentShortcutInfo).VersionId : GetLatestVersionId(documentId);
                DocumentAuditDataTier.Instance.Create(history);

                // make it re-indexable.
                if (!isShortcut)
                {
                    if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(documentId, folderId, NotificationType.UPDATE))
                    {
                        CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(documentId, "oe.doc", documentId.ToString(), NotificationType.UPDATE.ToString(), null);
                    }
                }

                CMSLogger.Logger.Info(string.Format("User {0} restored document {1} set folder to {2}", lc.UserId, documentId, folderId));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = string.Format("Failed to undelete document {0}", documentId);
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error, ex);
            }
        }

        #region Folder Presentation

        /// <summary>
        /// Gets the checked out documents within this folder.
        /// </summary>
        /// <param name="folderInfo">The folder to search.</param>
        /// <returns>The list of returned checked out documents.</returns>
        public List<IDocumentInfo> GetCheckedOutDocuments(IFolderInfo folderInfo, bool recursive)
        {
            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;
                int executingUserId = lc.UserId;

                // Get a list of all documents
                List<IDocumentInfo> folders = GetAllDocuments(folderInfo, recursive, false);

                List<IDocumentInfo> checkedOutDocuments = new List<IDocumentInfo>();

                foreach (var document in folders)
                {
                    if (document.Owner == -1)
                    {
                        continue;
                    }

                    checkedOutDocuments.Add(document);
                }

                return checkedOutDocuments;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get checked out documents";
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }
        #endregion // Folder Presentation

        #region Remote Document Management Methods

        /// <summary>
        /// Returns the appropriate document info given a UniqueID
        /// </summary>
        /// <param name="uniqueId">The UniqueID of the DocumentInfo</param>
        /// <returns>The DocumentInfo that has that UniqueID</returns>
        public IDocumentInfo GetDocumentByUniqueId(Guid uniqueId)
        {
            return DocumentDataTierManager.Instance.GetDocumentByUniqueID(uniqueId);
        }

        public bool IntegrationModeEnabled()
        {
            return ((DocumentDataTierManager.Instance as DocumentDataTier) != null);
        }

        #endregion

        #region DocumentShortcut

        private void CopySourceDocumentProperties(IDocumentShortcutInfo documentShortcutInfo, int userId)
        {
            var retainName = CMSConfigurationSettings.GetConfigBoolean("cms.doc.shortcut.docname.retain", false);
            if (!retainName)
            {
                return;
            }

            IDataDrivenInfo shortcutInfo = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(DDMdlCache.Instance.GetModel("oe.docshortcut"), documentShortcutInfo.ID, null, false);
            IDataDrivenInfo originalInfo = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(DDMdlCache.Instance.GetModel("oe.doc"), documentShortcutInfo.TargetDocumentId, null, false);

            bool update = DocumentShortcutHelper.CopyProperties(shortcutInfo, originalInfo);

            if (update)
            {
                DataDrivenEntityPersistence.Instance.Update(shortcutInfo.Model, ref shortcutInfo, null);
            }

            NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(shortcutInfo.Model.ModelName, NotificationType.UPDATE, shortcutInfo, userId));
        }

        /// <summary>
        /// Creates a document shortcut within the specified folder.
        /// </summary>
        /// <param name="documentShortcutInfo">The document shortcut information.</param>
        /// <param name="parentDocInfo"> The parent document info.</param>
        /// <returns>The created document shortcut.</returns>
        public IDocumentShortcutInfo CreateShortcut(IDocumentShortcutInfo documentShortcutInfo, IDocumentInfo parentDocInfo)
        {
            if (documentShortcutInfo == null)
            {
                throw new ArgumentNullException("documentShortcutInfo");
            }

            if (documentShortcutInfo.ID != -1)
            {
                throw new ArgumentException("Cannot create documentShortcutInfo as ID has already been set");
            }

            UserLogonContext lc = UserLogonContextHelper.LogonContext;

            RoleController.Instance.Check(ShortcutModel.ModelName, new[] { "READ" }, lc.UserId);

            string reason = string.Empty;
            if (!DocumentHelper.IsValidDocumentName(documentShortcutInfo, documentShortcutInfo.Name, documentShortcutInfo.FolderID, ref reason))
            {
                throw new ValidationException(reason);
            }

            try
            {
                IDataDrivenModel ddModel = ShortcutModel;

                #region Set Security
                // Set the security from the roles assigned to the shortcut feature
                // If this is not set the info gets the default security
                if (ddModel != null)
                {
                    IFeature feature = FeatureCache.Instance.GetFeature(ddModel.ModelName);
                    if (feature == null)
                    {
                        throw new Exception(string.Format("Cannot find feature for model with name {0}", ddModel.ModelName));
                    }

                    if (!(documentShortcutInfo is IMutableAccessControlList))
                    {
                        throw new Exception("This object does not support the ability to edit Access Control Lists");
                    }

                    List<IRoleToFeature> roleToFeatures = securityMgmtSession.GetRolesToFeatures(feature.Id);

                    List<AccessControlEntry> aceList = new List<AccessControlEntry>();

                    foreach (IRoleToFeature roleToFeature in roleToFeatures)
                    {
                        aceList.Add(new AccessControlEntry(roleToFeature.RoleId, roleToFeature.Permissions));
                    }

                    (documentShortcutInfo as IDocumentInfo).AccessControlList = new AccessControlList(aceList);
                }
#endregion // Security

                // Create a new unique ID
                documentShortcutInfo.ID = UidGenerater.GetInstance("doc").Next;

                // Get the users info
                IUserInfo userInfo = UserDataSession.Instance.FindByPrimaryKey(lc.UserId);
                if (userInfo == null)
                {
                    CMSLogger.Logger.ErrorFormat("CreateShortcut:Failed to get user for id {0}", lc.UserId);
                    return null;
                }

                // Run pre-create hooks
                if (!DDHooksHelper.RunPreCreateHooks(documentShortcutInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("CreateShortcut: pre create hook for {0}", documentShortcutInfo.ID));
                }

                // Create the shortcut
                DocumentDataTierManager.Instance.CreateShortcut(documentShortcutInfo, parentDocInfo);

                // Run post create hooks
                if (!DDHooksHelper.RunPostCreateHooks(documentShortcutInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("CreateShortcut: post create hook for {0}", documentShortcutInfo.ID));
                }

                // cache the result
                if (enableCaching)
                {
                    idToDocDict[documentShortcutInfo.ID] = documentShortcutInfo;
                }

                // Retain document name copy logic
                CopySourceDocumentProperties(documentShortcutInfo, lc.UserId);

                // Run workflow post-hooks
                DocumentHooksHelper.RunPostCreateHooks(documentShortcutInfo, lc.UserId);

                // Add to Notification framework.
                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.WORKFLOW, NotificationType.CreatedOrUpdated, documentShortcutInfo, lc.UserId));

                var history = new DocumentHistoryInfo();
                history.DocumentId = documentShortcutInfo.ID;
                history.UserId = lc.UserId;
                history.Timestamp = DateTimeUtil.CurrentUtcTime;
                history.Action = DocumentHistoryInfo.Operations.IMPORTED;
                history.Version = documentShortcutInfo.VersionTag;
                history.VersionId = documentShortcutInfo.VersionId;
                history.Comment = string.Empty;
                DocumentAuditDataTier.Instance.Create(history);

                // Add this new info to the queue
                CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(documentShortcutInfo.ID, "oe.docshortcut", documentShortcutInfo.Name, NotificationType.UPDATE.ToString(), documentShortcutInfo);

                if (parentDocInfo != null)
                {
                    documentShortcutInfo.ParentDocumentId = parentDocInfo.ID;
                }

                return documentShortcutInfo;
            }
            catch (Exception e)
            {
                string error = "Failed to create document shortcut";
                CMSLogger.Logger.Error(error, e);
                throw new CMSException(error, e);
            }
        }
#endregion // DocumentShortcut

        /// <summary>
        /// Cancel purge document version task
        /// </summary>
        public void CancelDocumentVersionPurgeTask()
        {
            if (_tokenSource != null)
                _tokenSource.Cancel();
        }

        /// <summary>
        /// Purge multiple document seperately using tasks
        /// </summary>
        /// <param name="from">from date</param>
        /// <param name="to">to date</param>
        /// <param name="versionsToKeep">versions to keep</param>
        /// <param name="comment">comment</param>
        public void PurgeAction(DateTime from, DateTime to, int versionsToKeep, string comment)
        {
            // Get Context
            UserLogonContext lc = UserLogonContextHelper.LogonContext;
            IUserInfo userInfo = UserMgmtSingleton.Session.GetUserByID(lc.UserId);
            List<IDocumentVersionInfo> versions = DocumentDataTierManager.Instance.GetAllDocumentVersionsByDateRange(from, to);
            // keeps X amount of versions of a document with current document as highest version
            int versionsToObliviate = versionsToKeep;

            var sb = new StringBuilder();

            foreach (var docVersion in versions)
            {
                // if task cancel is true
                if (_tokenSource.Token.IsCancellationRequested)
                {
                    CMSLogger.Logger.Info("Purge Storage was cancelled during processing.");
                    _purgeCompleted = true;
                    _tokenSource.Token.ThrowIfCancellationRequested();
                }

                if (docVersion == null)
                {
                    continue;
                }

                // skip shortcuts
                if (docVersion is IDocumentShortcutInfo)
                {
                    continue;
                }

                // if current version is 1
                if (docVersion.Version == 1)
                {
                    continue;
                }

                // If a custom number of Versions to be kept is given
                if (docVersion.Version > versionsToObliviate)
                {
                    int latestVersionId = DocumentDataTierManager.Instance.GetLatestVersionId(docVersion.ID);

                    var document = DocumentDataTierManager.Instance.GetDocumentVersions(docVersion);

                    var docId = document?.Where(x => x.VersionId == latestVersionId)
                        .FirstOrDefault()?.Version;

                    int latestVersion = (int)docId;

                    // Skip if current version is top version
                    if (latestVersion == docVersion.Version)
                    {
                        continue;
                    }

                    string path = ServerDocumentHelper.MakeArchiveLocation(docVersion.FSID, docVersion.InfoID, docVersion.ID, docVersion.Version);

                    if (FileSystemLayer.FileExists(path))
                    {
                        FileSystemLayer.DeleteIfExists(path);

                        sb.Clear();
                        sb.Append(string.Format("Version {0} permanently deleted by User {1}.", docVersion.Version, userInfo.FriendlyName));

                        if (!string.IsNullOrEmpty(comment))
                        {
                            sb.Append(comment);
                        }

                        var history = new DocumentHistoryInfo();
                        history.DocumentId = docVersion.ID;
                        history.UserId = lc.UserId;
                        history.Action = DocumentHistoryInfo.Operations.DELETED;
                        history.Timestamp = DateTimeUtil.CurrentUtcTime;
                        history.VersionId = docVersion.VersionId;
                        history.Comment = sb.ToString();

                        DocumentAuditDataTier.Instance.Create(history);
                    }
                }
            }
            _purgeCompleted = true;
        }

        /// <summary>
        /// Purges Document Version
        /// </summary>
        /// <remarks> Implementation of the Purge Document Version Task.</remarks>
        /// <param name="from">from date</param>
        /// <param name="to">to date</param>
        /// <param name="comment">comment</param>
        public void PurgeDocumentVersions(DateTime from, DateTime to, int versionsToKeep, string comment)
        {
            _tokenSource = new CancellationTokenSource();
            CancellationToken token = _tokenSource.Token;

            ConcurrentBag<Task> tasks = new ConcurrentBag<Task>();

            Task docPurgeVersionTask = Task.Run(() => { PurgeAction(from, to, versionsToKeep, comment); }, token);

            tasks.Add(docPurgeVersionTask);

            try
            {
                Task.WhenAll(tasks.ToArray()).Wait();
            }
            catch (AggregateException)
            {
                CMSLogger.Logger.Info("\nAggregateException thrown\n Purge Storage was cancelled\n");
                _tokenSource.Dispose();
            }
        }
    }
}
